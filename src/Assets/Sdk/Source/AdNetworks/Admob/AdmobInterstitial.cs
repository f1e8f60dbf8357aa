/*
 * Wraps one AdMob interstitial with the same Create, Load, Show, Hide and Reset steps, each gated
 * by IsEnabled except Reset. Create builds the ad and hooks its load, close and failure events,
 * and Load requests content only when none is waiting. Show runs only once the ad reports it is
 * loaded. Closing destroys the ad and, with ReloadOnClose set, builds and loads a replacement. A
 * failed load destroys it without replacement.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace Assets.Sdk.Source.AdNetworks.Admob
{
    [Serializable]
    public class AdmobInterstitial : Source.AdNetworks.Common.IAd
    {
        public string InterstitialId;

        private bool isEnabled;

        private InterstitialAd InterstitialAd;

        [SerializeField]
        private bool prewarmOnAwake = true;

        public bool IsDebug = true;

        /// <summary>
        /// When true, a closed ad is replaced straight away, so a later Show can succeed without
        /// the caller reloading.
        /// </summary>
        public bool ReloadOnClose = true;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public bool PrewarmOnAwake
        {
            get { return prewarmOnAwake; }
        }

        /// <summary>
        /// A second call while an ad exists is ignored, so a new InterstitialId needs a Reset
        /// first.
        /// </summary>
        public void Create()
        {
            if (!IsEnabled)
            {
                Debug.Log("Interstitial is disabled");
                return;
            }

            if (InterstitialAd != null)
            {
                Debug.Log("Interstitial is already created, aborted create request");
                return;
            }
            // Initialize an InterstitialAd.
            string adUnitId = InterstitialId;

            InterstitialAd = new InterstitialAd(adUnitId);
            InterstitialAd.OnAdLoaded += OnLoaded;
            InterstitialAd.OnAdClosed += OnClosed;
            InterstitialAd.OnAdFailedToLoad += OnFailedToLoad;

            Debug.Log("Interstitial is created");
        }

        public void Load()
        {
            if (!IsEnabled)
            {
                Debug.Log("Interstitial is disabled");
                return;
            }

            if (InterstitialAd == null)
            {
                Debug.Log("Interstitial is not created, aborted load request");
                return;
            }

            // Skips the request when an ad is already waiting to be shown, so repeated preloads
            // send nothing extra.
            if (InterstitialAd.IsLoaded())
            {
                Debug.Log("Interstitial is already loaded, aborted load request");
                return;
            }

            AdRequest request;
            if (IsDebug)
            {
                request = new AdRequest.Builder()
                    .AddTestDevice(AdRequest.TestDeviceSimulator)
                    .AddTestDevice("TEST_DEVICE_ID")
                    .Build();
            }
            else
            {
                request = new AdRequest.Builder()
                    .Build();
            }

            InterstitialAd.LoadAd(request);
        }

        public void Show()
        {
            if (!IsEnabled)
            {
                Debug.Log("Interstitial is disabled");
                return;
            }

            // A created ad that is still loading, or whose load failed, is not shown.
            if (InterstitialAd == null || InterstitialAd.IsLoaded() == false)
            {
                Debug.Log("Interstitial is not loaded, aborted");
                return;
            }

            InterstitialAd.Show();
            Debug.Log("Interstitial is shown");
        }

        /// <summary>
        /// The wrapper offers no way to dismiss an interstitial, so this only logs.
        /// </summary>
        public void Hide()
        {
            if (!IsEnabled)
            {
                Debug.Log("Interstitial is disabled");
                return;
            }

            Debug.Log("Interstitial cannot be hidden, aborted");
        }

        public void Reset()
        {
            if (InterstitialAd != null)
            {
                InterstitialAd.Destroy();
                InterstitialAd = null;
                Debug.Log("Interstitial is reset");
            }
            else
            {
                Debug.Log("Interstitial is not created, abort reset request");
            }
        }

        private void OnLoaded(object sender, EventArgs args)
        {
            Debug.Log("Interstitial is loaded");
        }

        /// <summary>
        /// Order matters: Reset nulls the field, so Create builds a new InterstitialAd instead of
        /// returning early on the old one. If IsEnabled was turned off meanwhile, Create and Load
        /// both return without building anything.
        /// </summary>
        private void OnClosed(object sender, EventArgs args)
        {
            Debug.Log("Interstitial is closed");
            Reset();

            if (ReloadOnClose)
            {
                Create();
                Load();
            }
        }

        /// <summary>
        /// After this, Load and Show abort until Create runs again.
        /// </summary>
        private void OnFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            Debug.LogWarning(adFailedToLoadEventArgs.Message);
            Reset();
        }
    }
}
