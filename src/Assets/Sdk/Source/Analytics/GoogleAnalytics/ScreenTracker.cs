/*
 * Reports ScreenName to the assigned analytics object once at Start, skipping it when either one
 * is missing.
 */
using UnityEngine;

namespace Assets.Sdk.Source.Analytics.GoogleAnalytics
{
    public class ScreenTracker : MonoBehaviour
    {
        public string ScreenName;
        public GoogleAnalyticsV4 Analytics;

        public void Start()
        {
            if (Analytics != null && !string.IsNullOrEmpty(ScreenName))
            {
                Analytics.LogScreen(ScreenName);
            }
        }
    }
}
