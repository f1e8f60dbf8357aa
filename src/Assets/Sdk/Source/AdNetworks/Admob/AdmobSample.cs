/*
 * Handles the buttons of a demo scene. It shows the active scene's name, steps through scenes by
 * build index, and forwards create, load, show, hide and reset requests for each ad type to the
 * Admob manager reached through SdkManager.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Sdk.Source.AdNetworks.Admob
{
    public class AdmobSample : MonoBehaviour
    {
        public Text LevelNameText;
        /// <summary>
        /// Starts true, so the first toggle hides the banner.
        /// </summary>
        private bool isBannerVisible = true;

        public void OnEnable()
        {

            LevelNameText.text = SceneManager.GetActiveScene().name;
        }

        /// <summary>
        /// Index 0 has no earlier scene, so nothing loads there.
        /// </summary>
        public void PrevScene()
        {
            int prevSceneIndex = SceneManager.GetActiveScene().buildIndex;
            if (prevSceneIndex > 0)
            {
                prevSceneIndex--;
                SceneManager.LoadScene(prevSceneIndex);
            }
        }

        public void NextScene()
        {
            int nextSceneIndex = SceneManager.GetActiveScene().buildIndex;
            // With three scenes in build settings the last index is 2; from index 2 the test 2 < 2
            // fails and no scene loads.
            if (nextSceneIndex < SceneManager.sceneCountInBuildSettings - 1)
            {
                nextSceneIndex++;
                SceneManager.LoadScene(nextSceneIndex);
            }
        }

        public void Create_Banner()
        {
            SdkManager.Instance.AdmobManager.Create<AdmobBanner>();
        }

        public void Load_Banner()
        {
            SdkManager.Instance.AdmobManager.Load<AdmobBanner>();
        }

        public void Toggle_Banner()
        {
            if (isBannerVisible)
            {
                SdkManager.Instance.AdmobManager.Hide<AdmobBanner>();
            }
            else
            {
                SdkManager.Instance.AdmobManager.Show<AdmobBanner>();
            }

            // Flips even when the manager ignores the call, for example with ads disabled, so it
            // follows button presses rather than the banner's real state.
            isBannerVisible = !isBannerVisible;
        }

        public void Create_Interstitial()
        {
            SdkManager.Instance.AdmobManager.Create<AdmobInterstitial>();
        }

        public void Load_Interstitial()
        {
            SdkManager.Instance.AdmobManager.Load<AdmobInterstitial>();
        }

        public void Show_Interstitial()
        {
            SdkManager.Instance.AdmobManager.Show<AdmobInterstitial>();
        }

        public void Reset_Interstitial()
        {
            SdkManager.Instance.AdmobManager.Reset<AdmobInterstitial>();
        }

        public void Create_RewardVideo()
        {
            SdkManager.Instance.AdmobManager.Create<AdmobRewardVideo>();
        }

        public void Load_RewardVideo()
        {
            SdkManager.Instance.AdmobManager.Load<AdmobRewardVideo>();
        }

        public void Show_RewardVideo()
        {
            SdkManager.Instance.AdmobManager.Show<AdmobRewardVideo>();
        }

        public void Reset_RewardVideo()
        {
            SdkManager.Instance.AdmobManager.Reset<AdmobRewardVideo>();
        }

        /// <summary>
        /// Public and parameterless, so these can be chosen as UnityEvent listeners in the
        /// inspector.
        /// </summary>
        public void CustomRewardHandler1()
        {
            Debug.Log("Custom reward 1");
        }

        public void CustomRewardHandler2()
        {
            Debug.Log("Custom reward 2");
        }
    }
}
