/*
 * Holds the banner, interstitial and reward video wrappers and routes enable state and calls to
 * them. Awake builds the list of included ads. On every scene load the global ad setting is copied
 * into each ad, and when ads are on, those marked for prewarm are created and loaded. The generic
 * Create, Load, Show, Hide and Reset find the first listed ad whose exact runtime type is T and
 * forward to it. They do nothing when ads are globally off or no such ad is listed, and any
 * exception is caught and only logged.
 */
using Assets.Sdk.Source.AdNetworks.Common;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Sdk.Source.AdNetworks.Admob
{
    public class AdmobManager : MonoBehaviour
    {
        /// <summary>
        /// Name of the scene in which the remove-ads button is destroyed when ads get disabled.
        /// </summary>
        [Header("Other")]
        public string SceneNameForAdsButton;

        public GameObject InfoCanvas;

        [Header("Available Ads")]

        public bool IncludeBanner = true;

        public bool IncludeInterstitial = true;

        public bool IncludeRewardVideo = true;

        [Header("Ads Settings")]
        [SerializeField]
        public AdmobBanner Banner;

        [SerializeField]
        public AdmobInterstitial Interstitial;

        [SerializeField]
        public AdmobRewardVideo RewardVideo;

        /// <summary>
        /// Holds only ads whose Include flag was set, so calls for an excluded type find nothing.
        /// </summary>
        private List<Common.IAd> ads;

        /// <summary>
        /// Pairing this with the removal in OnDisable keeps an inactive or destroyed manager from
        /// getting scene load callbacks.
        /// </summary>
        public void OnEnable()
        {
            SceneManager.sceneLoaded += SceneManager_sceneLoaded;
        }

        public void OnDisable()
        {
            SceneManager.sceneLoaded -= SceneManager_sceneLoaded;
        }

        /// <summary>
        /// The Include flags are read only here, so changing them later does not change the list.
        /// </summary>
        public void Awake()
        {
            ads = new List<Common.IAd>();

            if (IncludeBanner && !ads.Contains(Banner))
            {
                ads.Add(Banner);
            }

            if (IncludeInterstitial && !ads.Contains(Interstitial))
            {
                ads.Add(Interstitial);
            }

            if (IncludeRewardVideo && !ads.Contains(RewardVideo))
            {
                ads.Add(RewardVideo);
            }
        }

        private void PreloadAds()
        {
            Debug.Log("Preloading ads");

            try
            {
                // Iterates a copy of the list. Because the try wraps the whole loop, an exception
                // from one ad skips every ad after it.
                ads.ToList().ForEach(a =>
                {
                    if (a.PrewarmOnAwake)
                    {
                        a.Create();
                        a.Load();
                    }
                });
            }
            catch (System.Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        /// <summary>
        /// Runs for each scene load, including additive ones. Enable state is applied first so that
        /// Create and Load below see the current flag. Repeated preloads add nothing for
        /// interstitial and reward video, whose Create and Load return early when already created
        /// or loaded.
        /// </summary>
        private void SceneManager_sceneLoaded(Scene arg0, LoadSceneMode arg1)
        {
            SetAdsEnabled(GlobalAppSettings.Instance.AdsEnabled);

            if (!GlobalAppSettings.Instance.AdsEnabled)
            {
                return;
            }

            PreloadAds();
        }

        /// <summary>
        /// Disabling also resets each ad, which destroys banner and interstitial and detaches the
        /// reward video. Enabling only sets the flag and leaves creation to the next preload or an
        /// explicit Create.
        /// </summary>
        public void SetAdsEnabled(bool isEnabled)
        {
            // The button goes only when disabling and only in the configured scene; the lookup
            // runs twice, once to test and once to reach the object.
            if (SceneManager.GetActiveScene().name.Equals(SceneNameForAdsButton) && !isEnabled && FindObjectOfType<SdkRemoveAdsCanvas>() != null)
            {
                Destroy(FindObjectOfType<SdkRemoveAdsCanvas>().gameObject);
                Debug.Log("Destroyed Ads Button");
            }

            ads.ForEach(a =>
            {
                a.IsEnabled = isEnabled;
                if (!a.IsEnabled)
                {
                    a.Reset();
                }
            });

            Debug.LogFormat("Ads are {0}", isEnabled ? "enabled" : "disabled");
        }

        /// <summary>
        /// Returning early when ads are already off avoids repeating the popup. Local ads are
        /// switched off before the global setting changes.
        /// </summary>
        public void DisableAds()
        {
            if (GlobalAppSettings.Instance.AdsEnabled == false)
            {
                Debug.Log("Ads are already disabled");
                return;
            }

            SetAdsEnabled(false);
            GlobalAppSettings.Instance.DisableAds();
            SdkManager.Instance.SdkPopups.ShowInfo("Ads are disabled!");
            Debug.Log("Ads are disabled, purchased");
        }

        public void Create<T>() where T : Common.IAd
        {
            if (!GlobalAppSettings.Instance.AdsEnabled)
            {
                return;
            }

            try
            {
                // Compares exact types, so a subclass of T would not match; with one ad per type,
                // First is the only match.
                List<Common.IAd> adstoCheck = ads.Where(a => a.GetType() == typeof(T)).ToList();
                if (adstoCheck.Count > 0)
                {
                    T ad = (T)adstoCheck.First();
                    ad.Create();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }

        public void Load<T>() where T : Common.IAd
        {
            if (!GlobalAppSettings.Instance.AdsEnabled)
            {
                return;
            }

            try
            {
                List<Common.IAd> adstoCheck = ads.Where(a => a.GetType() == typeof(T)).ToList();
                if (adstoCheck.Count > 0)
                {
                    T ad = (T)adstoCheck.First();
                    ad.Load();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }

        public void Show<T>() where T : Common.IAd
        {
            if (!GlobalAppSettings.Instance.AdsEnabled)
            {
                return;
            }

            try
            {
                List<Common.IAd> adstoCheck = ads.Where(a => a.GetType() == typeof(T)).ToList();
                if (adstoCheck.Count > 0)
                {
                    T ad = (T)adstoCheck.First();
                    ad.Show();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }

        public void Hide<T>() where T : Common.IAd
        {
            if (!GlobalAppSettings.Instance.AdsEnabled)
            {
                return;
            }

            try
            {
                List<Common.IAd> adstoCheck = ads.Where(a => a.GetType() == typeof(T)).ToList();
                if (adstoCheck.Count > 0)
                {
                    T ad = (T)adstoCheck.First();
                    ad.Hide();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }

        public void Reset<T>() where T : Common.IAd
        {
            if (!GlobalAppSettings.Instance.AdsEnabled)
            {
                return;
            }

            try
            {
                List<Common.IAd> adstoCheck = ads.Where(a => a.GetType() == typeof(T)).ToList();
                if (adstoCheck.Count > 0)
                {
                    T ad = (T)adstoCheck.First();
                    ad.Reset();
                }
            }
            catch (System.Exception e)
            {
                Debug.Log(e);
            }
        }
    }
}
