/*
 * Wraps the AdMob reward-based video with the same Create, Load, Show, Hide and Reset gating as
 * the other wrappers. Unlike them it does not own an ad object: Create takes the SDK's shared
 * RewardBasedVideoAd.Instance and subscribes handlers, and Reset only unsubscribes and drops the
 * reference. A granted reward invokes OnRewardedEvent. Closing the video detaches it and, with
 * ReloadOnClose set, attaches and loads it again.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Sdk.Source.AdNetworks.Admob
{
    [Serializable]
    public class AdmobRewardVideo : Source.AdNetworks.Common.IAd
    {
        public string RewardVideoId;

        private bool isEnabled;

        /// <summary>
        /// Defaults to false here, unlike the banner and interstitial, where debug requests are on
        /// by default.
        /// </summary>
        public bool IsDebug;

        /// <summary>
        /// Also false by default, so a closed video stays detached unless this is set.
        /// </summary>
        public bool ReloadOnClose;

        /// <summary>
        /// Listeners added here run each time the SDK reports a reward.
        /// </summary>
        public UnityEvent OnRewardedEvent = new UnityEvent();

        private RewardBasedVideoAd rewardBasedVideo;

        [SerializeField]
        private bool prewarmOnAwake = true;

        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; }
        }

        public bool PrewarmOnAwake
        {
            get { return prewarmOnAwake; }
        }

        public void Create()
        {
            if (!IsEnabled)
            {
                Debug.Log("Reward video is disabled");
                return;
            }

            if (rewardBasedVideo != null)
            {
                Debug.Log("Reward video is already created, aborted create request");
                return;
            }

            // Instance is one shared object, so each Create adds handlers to it. Without the
            // removals in Reset, a re-create would attach them twice and fire OnRewardedEvent
            // twice per reward.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += OnLoaded;
            rewardBasedVideo.OnAdRewarded += OnRewarded;
            rewardBasedVideo.OnAdClosed += OnClosed;
            rewardBasedVideo.OnAdFailedToLoad += OnFailedToLoad;

            Debug.Log("Reward video is created");
        }

        public void Load()
        {
            if (!IsEnabled)
            {
                Debug.Log("Reward video is disabled");
                return;
            }

            if (rewardBasedVideo == null)
            {
                Debug.Log("Reward video is not created, aborted load request");
                return;
            }

            if (rewardBasedVideo.IsLoaded())
            {
                Debug.Log("Reward video is already loaded, aborted load request");
                return;
            }

            string adUnitId = RewardVideoId;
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

            // The ad unit id goes with each request, not with creation, so a changed RewardVideoId
            // applies at the next Load.
            rewardBasedVideo.LoadAd(request, adUnitId);
        }

        public void Show()
        {
            if (!IsEnabled)
            {
                Debug.Log("Reward video is disabled");
                return;
            }

            if (rewardBasedVideo == null || rewardBasedVideo.IsLoaded() == false)
            {
                Debug.Log("Reward video is not loaded, aborted");
                return;
            }

            rewardBasedVideo.Show();
            Debug.Log("Reward video is shown");
        }

        public void Hide()
        {
            if (!IsEnabled)
            {
                Debug.Log("Reward video is disabled");
                return;
            }

            Debug.Log("Reward video cannot be hidden, aborted");
        }

        /// <summary>
        /// Does not destroy the shared instance, which stays available for the next Create.
        /// </summary>
        public void Reset()
        {
            if (rewardBasedVideo != null)
            {
                rewardBasedVideo.OnAdLoaded -= OnLoaded;
                rewardBasedVideo.OnAdRewarded -= OnRewarded;
                rewardBasedVideo.OnAdClosed -= OnClosed;
                rewardBasedVideo.OnAdFailedToLoad -= OnFailedToLoad;

                rewardBasedVideo = null;
                Debug.Log("Reward video is reset");
            }
            else
            {
                Debug.Log("Reward video is not created, abort reset request");
            }
        }

        private void OnLoaded(object sender, EventArgs args)
        {
            Debug.Log("Reward video is loaded");

        }

        private void OnRewarded(object sender, EventArgs args)
        {
            Debug.Log("Reward video is rewarded");
            if (OnRewardedEvent != null)
            {
                OnRewardedEvent.Invoke();
            }
        }

        /// <summary>
        /// Reset clears the reference so Create does not return early. Load then checks IsLoaded on
        /// the shared instance before requesting.
        /// </summary>
        private void OnClosed(object sender, EventArgs args)
        {
            Debug.Log("Reward video is closed");
            Reset();

            if (ReloadOnClose)
            {
                Create();
                Load();
            }
        }

        /// <summary>
        /// With handlers detached, Load and Show abort until Create runs again.
        /// </summary>
        private void OnFailedToLoad(object sender, AdFailedToLoadEventArgs adFailedToLoadEventArgs)
        {
            Debug.LogWarning(adFailedToLoadEventArgs.Message);
            Reset();
        }
    }
}
