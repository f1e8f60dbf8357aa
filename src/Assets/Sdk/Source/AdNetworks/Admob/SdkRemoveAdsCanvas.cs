/*
 * Keeps a single remove-ads canvas. The first instance to wake becomes Instance and any later one
 * is destroyed at once, and the buy button passes its product alias on to the IAP manager.
 */
using UnityEngine;

namespace Assets.Sdk.Source.AdNetworks.Admob
{
    public class SdkRemoveAdsCanvas : MonoBehaviour
    {
        public static SdkRemoveAdsCanvas Instance;

        public void Awake()
        {
            if (Instance == null)
            {
                Instance = this;
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        public void BuyRemoveAds(string alias)
        {
            SdkManager.Instance.UnityIAPManager.Buy(alias);
        }
    }
}
