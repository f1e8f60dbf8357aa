/*
 * Forwards test event logging, session start and stop, and hit dispatch to the assigned analytics
 * object, which every method needs to be set.
 */
using UnityEngine;

namespace Assets.Sdk.Source.Analytics.GoogleAnalytics
{
    public class TrackedObject : MonoBehaviour
    {
        public GoogleAnalyticsV4 AnalyticsObject;

        public void LogEvent()
        {
            // Fixed test strings, with the current time as a UTC file time for the event value.
            AnalyticsObject.LogEvent("TestCategory", "TestAction", "TestLabel",
                System.DateTime.Now.ToFileTimeUtc());
        }

        public void StartSession()
        {
            AnalyticsObject.StartSession();
        }

        public void EndSession()
        {
            AnalyticsObject.StopSession();
        }

        public void DispatchHits()
        {
            AnalyticsObject.DispatchHits();
        }
    }
}
