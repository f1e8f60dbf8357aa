/*
 * Loading screen that starts an asynchronous scene load while holding back its activation. The
 * scene is switched only after two LoadDelay waits, with an optional interstitial ad in between.
 */
using Assets.Sdk.Source;
using Assets.Sdk.Source.AdNetworks.Admob;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Assets.TurboRaceFury.Source.Tools
{
	public class LoadingScene : MonoBehaviour
	{
		public string SceneToLoad;
		private AsyncOperation asyncOperation;
		public float LoadDelay = 2f;
		public bool AdsAreAllowed = true;

		public IEnumerator Start()
		{
			// Resets the time scale, since WaitForSeconds counts scaled time and would never
			// finish if the game were still paused at 0.
			Time.timeScale = 1f;
			yield return Load();
		}

		public IEnumerator Load()
		{
			this.asyncOperation = SceneManager.LoadSceneAsync(this.SceneToLoad);
			// With activation off, the scene loads in the background but is not switched to until
			// the flag is set again.
			this.asyncOperation.allowSceneActivation = false;
			yield return new WaitForSeconds(this.LoadDelay);
			if (this.AdsAreAllowed)
			{
				yield return this.ShowAds();
			}
			// The activation therefore comes no sooner than 2 × LoadDelay, which is 4 seconds by
			// default.
			yield return new WaitForSeconds(this.LoadDelay);
			this.asyncOperation.allowSceneActivation = true;
		}

		public IEnumerator ShowAds()
		{
			SdkManager.Instance.AdmobManager.Show<AdmobInterstitial>();
			// Waits only one frame after the Show call and does not wait for the ad to close.
			yield return null;
		}
	}
}
