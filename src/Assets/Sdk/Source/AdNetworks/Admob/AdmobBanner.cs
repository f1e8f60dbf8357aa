/*
 * Wraps one AdMob banner view so a manager can drive it through Create, Load, Show, Hide and
 * Reset. Create builds the view and hooks its load events, Load sends an ad request, and Show and
 * Hide change visibility; every call after Create needs the view to exist and only logs otherwise.
 * IsEnabled gates every step except Reset. A failed load destroys the view, so Create must run
 * again before the next Load.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

namespace Assets.Sdk.Source.AdNetworks.Admob
{
    [Serializable]
    public class AdmobBanner : Source.AdNetworks.Common.IAd
    {
        /// <summary>
        /// Ad unit id, passed unchanged to the banner view when it is built.
        /// </summary>
        public string BannerId;

        private bool isEnabled;

        public AdPosition BannerPosition;

        private BannerView BannerView;

        [SerializeField]
        private bool prewarmOnAwake = true;

        public bool IsDebug = true;

        /// <summary>
        /// Width and height are read only in Create, so a change takes effect on the next view
        /// built after a Reset.
        /// </summary>
        public int BannerWidth = 460;

        public int BannerHeight = 50;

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
        /// A second call while a view exists is ignored, so edits to id, size or position need a
        /// Reset first.
        /// </summary>
        public void Create()
        {
            if (!IsEnabled)
            {
                Debug.Log("Banner is disabled");
                return;
            }

            if (BannerView != null)
            {
                Debug.Log("BannerView is already created, aborted create request");
                return;
            }

            string adUnitId = BannerId;

            BannerView = new BannerView(adUnitId, new AdSize(BannerWidth, BannerHeight), BannerPosition);
            BannerView.OnAdLoaded += OnLoaded;
            BannerView.OnAdFailedToLoad += OnFailedToLoad;

            Debug.Log("Banner is created");
        }

        public void Load()
        {
            if (!IsEnabled)
            {
                Debug.Log("Banner is disabled");
                return;
            }

            if (BannerView == null)
            {
                Debug.Log("BannerView is not created, aborted load request");
                return;
            }

            // Debug requests register the simulator and one more test device id; release requests
            // carry no extra settings.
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

            // There is no loaded check here, so each call sends a fresh request on the existing
            // view.
            BannerView.LoadAd(request);
        }

        public void Show()
        {
            if (!IsEnabled)
            {
                Debug.Log("Banner is disabled");
                return;
            }

            if (BannerView == null)
            {
                Debug.Log("BannerView is not created, aborted");
                return;
            }

            BannerView.Show();
            Debug.Log("BannerView is set visible");
        }

        public void Hide()
        {
            if (!IsEnabled)
            {
                Debug.Log("Banner is disabled");
                return;
            }

            if (BannerView == null)
            {
                Debug.Log("BannerView is not created, aborted");
                return;
            }

            BannerView.Hide();
            Debug.Log("BannerView is set hidden");
        }

        /// <summary>
        /// Runs whatever IsEnabled says, which lets the manager tear a banner down right after
        /// disabling it.
        /// </summary>
        public void Reset()
        {
            if (BannerView != null)
            {
                BannerView.Destroy();
                BannerView = null;
                Debug.Log("Banner is reset");
            }
            else
            {
                Debug.Log("Banner is not created, abort reset request");
            }
        }

        private void OnLoaded(object sender, EventArgs eventArgs)
        {
            Debug.Log("Banner is loaded");
        }

        /// <summary>
        /// Destroying on failure leaves BannerView null, so Load, Show and Hide abort until Create
        /// is called again.
        /// </summary>
        private void OnFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            Debug.LogWarning(adFailedToLoadEventArgs.Message);
            Reset();
        }
    }
}
