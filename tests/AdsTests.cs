/*
 * Checks the ad SDK by reading the log text that the scripts write to the console, which Play
 * captures. Some tests load scenes and step frames with Run, then reach the AdmobManager through
 * SdkManager.Instance. Others build a banner, interstitial or reward video directly and call
 * Create, Load, Show, Hide and Reset in that order. Assertions either count exact log lines with
 * Logged or check that a fragment appears anywhere in the log. xUnit builds a new instance for
 * each test, so Play's constructor gives each one a fresh log, prefs and purchase list.
 */
using Assets.FreewayRacingGTR.Source.Menu;
using Assets.Sdk.Source;
using Assets.Sdk.Source.AdNetworks.Admob;
using Assets.Sdk.Source.Analytics.GoogleAnalytics;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class AdsTests : Play
	{
		/// <summary>
		/// Read anew on each use, so after a scene load it reaches whatever AdmobManager the
		/// SdkManager instance holds at that moment.
		/// </summary>
		private static AdmobManager Manager
		{
			get { return SdkManager.Instance.AdmobManager; }
		}

		[Fact]
		public void LoadingSceneShowsTheInterstitialThenSwitchesToTheRace()
		{
			SceneManager.LoadScene("Menu");
			Run(1);
			// Stores level 1 as current_level, as MenuTests checks, before the Loading scene
			// starts.
			Find<MenuManager>().LoadLevel(1);
			// Zeroed before loading so that the next assertion shows the Loading scene sets the
			// time scale back to 1.
			Time.timeScale = 0f;
			SceneManager.LoadScene("Loading");

			// Half-second frames: after 2 s the interstitial is still not shown and at 2.5 s it
			// is. At 4.5 s the Loading scene is still active, and at 5 s it has switched to Race.
			Run(4, 0.5f);
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain("Interstitial is shown", Log);
			Run(1, 0.5f);
			Assert.Contains("Interstitial is shown", Log);
			Run(4, 0.5f);
			Assert.Equal("Loading", SceneManager.GetActiveScene().name);
			Run(1, 0.5f);
			Assert.Equal("Race", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void EverySceneLoadPrewarmsTheAdsThatTheManagerThenReaches()
		{
			SceneManager.LoadScene("Menu");

			Assert.Contains("Banner is loaded", Log);
			Assert.Contains("Interstitial is loaded", Log);
			Assert.Contains("Reward video is created", Log);
			SceneManager.LoadScene("Loading");
			// Menu and Loading were each loaded once, and each load is expected to log the line
			// once, hence 2.
			Assert.Equal(2, Logged("Preloading ads"));
			Manager.Hide<AdmobBanner>();
			Assert.Contains("BannerView is set hidden", Log);
			// After Reset the interstitial is created and loaded again before Show, the same order
			// the single-ad tests use.
			Manager.Reset<AdmobInterstitial>();
			Assert.Contains("Interstitial is reset", Log);
			Manager.Create<AdmobInterstitial>();
			Manager.Load<AdmobInterstitial>();
			Manager.Show<AdmobInterstitial>();
			Assert.Contains("Interstitial is shown", Log);
		}

		[Fact]
		public void RemovedAdsStayOffOnSceneLoadAndManagerCallsDoNothing()
		{
			GlobalAppSettings.Instance.DisableAds();
			SceneManager.LoadScene("Menu");

			Assert.Contains("Ads are disabled", Log);
			Assert.DoesNotContain("Banner is created", Log);
			// The length is taken before the calls, so any output at all from Create or Show, even
			// a warning, fails the test.
			int before = Log.Length;
			Manager.Create<AdmobBanner>();
			Manager.Show<AdmobBanner>();
			Assert.Equal(before, Log.Length);
		}

		[Fact]
		public void BannerRunsItsViewOnlyWhileEnabledAndLosesItOnAFailedLoad()
		{
			AdmobBanner banner = new AdmobBanner { BannerId = "banner-unit" };
			// IsEnabled is still false here, so Create is expected only to log that the banner is
			// disabled.
			banner.Create();
			Assert.Contains("Banner is disabled", Log);

			banner.IsEnabled = true;
			banner.Create();
			banner.Load();
			banner.Show();
			banner.Hide();
			banner.Reset();
			// With a valid id and IsEnabled on, each step must log its line exactly once.
			foreach (string line in new[] { "Banner is created", "Banner is loaded", "BannerView is set visible", "BannerView is set hidden", "Banner is reset" })
			{
				Assert.Equal(1, Logged(line));
			}

			// With an empty id, Load warns and the failed load resets the banner. That makes two
			// resets in all, counting the explicit one above, and Show then finds no view.
			banner.BannerId = "";
			banner.Create();
			banner.Load();
			Assert.Contains("Warning: No ad unit id", Log);
			Assert.Equal(2, Logged("Banner is reset"));
			banner.Show();
			Assert.Contains("BannerView is not created, aborted", Log);
		}

		[Fact]
		public void InterstitialRebuildsAfterClosingOnlyWhenAsked()
		{
			AdmobInterstitial interstitial = new AdmobInterstitial { InterstitialId = "interstitial-unit", IsEnabled = true };
			interstitial.Create();
			interstitial.Load();
			interstitial.Show();
			// One Load plus the reload after the first Show gives 2 loads, which shows that
			// reloading on close is on by default.
			Assert.Equal(2, Logged("Interstitial is loaded"));
			interstitial.Hide();
			Assert.Contains("Interstitial cannot be hidden, aborted", Log);

			interstitial.ReloadOnClose = false;
			interstitial.Show();
			interstitial.Show();
			// Two shown in all: this Show uses the ad reloaded after the first close, and the next
			// one finds nothing loaded.
			Assert.Equal(2, Logged("Interstitial is shown"));
			Assert.Contains("Interstitial is not loaded, aborted", Log);

			interstitial.InterstitialId = "";
			interstitial.Create();
			interstitial.Load();
			Assert.Contains("Warning: No ad unit id", Log);
		}

		[Fact]
		public void RewardVideoRunsCodeAndInspectorListenersAndReloadsOnlyWhenAsked()
		{
			// Built first so that CustomRewardHandler1 is bound to a sample whose Awake and
			// OnEnable have already run.
			AdmobSample sample = Demo();
			int codeListenerCalls = 0;
			AdmobRewardVideo video = new AdmobRewardVideo { RewardVideoId = "reward-unit", IsEnabled = true, ReloadOnClose = true };
			video.OnRewardedEvent.AddListener(() => codeListenerCalls++);
			video.Create();
			video.Load();
			video.Show();
			Assert.Equal(1, codeListenerCalls);

			UnityEventTools.AddPersistentListener(video.OnRewardedEvent, sample.CustomRewardHandler1);
			video.Show();
			Assert.Equal(1, Logged("Custom reward 1"));
			Assert.Equal(2, codeListenerCalls);

			video.ReloadOnClose = false;
			video.Show();
			video.Show();
			// Only the first of these two Shows rewards, since the video is not reloaded after it
			// closes.
			Assert.Equal(2, Logged("Custom reward 1"));
			Assert.Contains("Reward video is not loaded, aborted", Log);
		}

		private static AdmobSample Demo()
		{
			GameObject demo = new GameObject("Demo");
			// Deactivated before the components are added, so AdmobSample's Awake and OnEnable
			// wait until LevelNameText is assigned and the object is activated again.
			demo.SetActive(false);
			AdmobSample sample = demo.AddComponent<AdmobSample>();
			sample.LevelNameText = demo.AddComponent<Text>();
			demo.SetActive(true);
			return sample;
		}

		[Fact]
		public void AdsDemoStepsThroughTheBuildScenesAndReachesTheManager()
		{
			SceneManager.LoadScene("Menu");
			AdmobSample sample = Demo();
			Assert.Equal("Menu", sample.LevelNameText.text);

			sample.Toggle_Banner();
			sample.Toggle_Banner();
			// The first toggle hides the banner and the second shows it again, so the hidden line
			// must come first.
			Assert.True(Log.IndexOf("BannerView is set hidden") < Log.IndexOf("BannerView is set visible"));
			sample.Reset_Interstitial();
			sample.Create_Interstitial();
			sample.Load_Interstitial();
			sample.Show_Interstitial();
			Assert.Contains("Interstitial is shown", Log);
			sample.Reset_RewardVideo();
			Assert.Contains("Reward video is reset", Log);

			// PrevScene leaves Menu active, while NextScene moves on to Loading.
			sample.PrevScene();
			Assert.Equal("Menu", SceneManager.GetActiveScene().name);
			sample.NextScene();
			Assert.Equal("Loading", SceneManager.GetActiveScene().name);
			// A level is stored so that Race can load; NextScene from a fresh demo in Race then
			// keeps Race active.
			PlayerPrefs.SetInt("current_level", 1);
			SceneManager.LoadScene("Race");
			Demo().NextScene();
			Assert.Equal("Race", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void ScreenTrackerLogsOneViewWhenItHasATrackerAndAName()
		{
			SceneManager.LoadScene("Menu");
			GameObject unnamed = new GameObject("Unnamed");
			// This tracker is given an analytics component but nothing else, so the single screen
			// view expected must come from the Menu scene's own tracker.
			unnamed.AddComponent<ScreenTracker>().Analytics = unnamed.AddComponent<GoogleAnalyticsV4>();
			// Two frames let the trackers' frame-driven setup run before the hits are dispatched.
			Run(2);

			Find<GoogleAnalyticsV4>().DispatchHits();
			unnamed.GetComponent<GoogleAnalyticsV4>().DispatchHits();

			Assert.Equal(1, Logged("Analytics hit sent, screen view: Menu"));
			// Checked across all log lines, so a screen view from the added tracker, under any
			// name, would fail here.
			Assert.Single(Log.Split('\n'), l => l.Contains("screen view"));
		}

		[Fact]
		public void TrackedObjectSendsItsHitsInOrder()
		{
			GameObject tracked = new GameObject("Tracked");
			TrackedObject hooks = tracked.AddComponent<TrackedObject>();
			hooks.AnalyticsObject = tracked.AddComponent<GoogleAnalyticsV4>();

			hooks.StartSession();
			hooks.LogEvent();
			hooks.EndSession();
			hooks.DispatchHits();

			// The hits must come in call order: session start, then the event with its category,
			// action, label and a numeric value, then session end.
			Assert.Matches("hit sent, session start\\s+.*hit sent, event: TestCategory, TestAction, TestLabel, \\d+\\s+.*hit sent, session end", Log);
		}
	}
}
