/*
 * Builds the scenes in code. Install registers Menu, Loading and Race in that order, so their
 * build indices are 0, 1 and 2, and LoadScene runs the matching builder after destroying the old
 * scene's unkept roots. Each builder makes inactive roots with Create, hangs children and
 * components under them, and fills the fields the scripts read. Only then does it activate each
 * root. Menu wires purchase events to the menu and the ad manager; Race lays out cars, cameras,
 * path and spawnpoints.
 */
using System.Collections.Generic;
using Assets.FreewayRacingGTR.Source.Menu;
using Assets.RacingGameStarterKit.Scripts;
using Assets.Sdk.Source;
using Assets.Sdk.Source.AdNetworks.Admob;
using Assets.Sdk.Source.Analytics.GoogleAnalytics;
using Assets.TurboRaceFury.Source.Menu;
using Assets.TurboRaceFury.Source.Tools;
using GoogleMobileAds.Api;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Example
{
	/// <summary>
	/// The game's scenes as the editor would hold them, built from the real classes. Each object is
	/// filled while its root is inactive, as the inspector fills it, and woken when the root is
	/// activated.
	/// </summary>
	public static class Scenes
	{
		public const string UnlockLevelsProduct = "com.example.racing.unlocklevels";
		public const string RemoveAdsProduct = "com.example.racing.removeads";

		public static void Install()
		{
			// This also clears the active scene and any pending asynchronous load, so it must run
			// before the first LoadScene. LoadScene fails on a name missing from this list.
			SceneManager.SetBuildScenes(("Menu", Menu), ("Loading", Loading), ("Race", Race));
		}

		/// <summary>
		/// An object under parent, or an inactive root when there is none.
		/// </summary>
		public static GameObject Create(string name, GameObject parent = null)
		{
			GameObject gameObject = new GameObject(name);
			if (parent == null)
			{
				gameObject.SetActive(false);
			}
			else
			{
				// A child is left active: it stays asleep while its root is inactive and wakes
				// with it.
				gameObject.transform.SetParent(parent.transform);
			}
			return gameObject;
		}

		/// <summary>
		/// The SDK object, kept across scenes, and the menu, whose purchases it runs.
		/// </summary>
		private static void Menu()
		{
			GameObject sdk = Create("Sdk");
			AdmobManager admob = sdk.AddComponent<AdmobManager>();
			admob.SceneNameForAdsButton = "Menu";
			// The ids are not empty, because GoogleMobileAds.Api as loaded here fails any load
			// with an empty ad unit id.
			admob.Banner = new AdmobBanner { BannerId = "banner-test-unit", BannerPosition = AdPosition.Bottom };
			admob.Interstitial = new AdmobInterstitial { InterstitialId = "interstitial-test-unit" };
			admob.RewardVideo = new AdmobRewardVideo { RewardVideoId = "reward-test-unit" };
			UnityIAPManager iap = sdk.AddComponent<UnityIAPManager>();
			UnityIAPManager.IAPProduct unlockLevels = new UnityIAPManager.IAPProduct { Alias = "unlockLevels", ProductId = UnlockLevelsProduct };
			UnityIAPManager.IAPProduct removeAds = new UnityIAPManager.IAPProduct { Alias = "removeAds", ProductId = RemoveAdsProduct };
			// Buy finds a product by Alias and ProcessPurchase finds it by ProductId, both taking
			// the first match, so a duplicate leaves later entries unreachable.
			iap.Products = new List<UnityIAPManager.IAPProduct> { unlockLevels, removeAds };
			SdkPopups popups = sdk.AddComponent<SdkPopups>();
			popups.InfoPopup = Create("InfoPopup", sdk);
			// Hidden until SdkPopups.ShowInfo activates it.
			popups.InfoPopup.SetActive(false);
			popups.InfoText = popups.InfoPopup.AddComponent<Text>();
			// SdkManager.Awake reads the three components above from this object when the root
			// wakes. Loading Menu again builds a second Sdk, which that Awake destroys at once,
			// because the kept first one still holds Instance.
			sdk.AddComponent<SdkManager>();

			GameObject canvas = Create("MenuCanvas");
			MenuManager menu = canvas.AddComponent<MenuManager>();
			menu.MainMenu = Create("MainMenu", canvas);
			menu.LevelsSelection = Create("LevelsSelection", canvas);
			menu.CarSelectionMenu = Create("CarSelectionMenu", canvas);
			menu.UnlockLevelsButton = Create("UnlockLevelsButton", menu.LevelsSelection);
			menu.LevelsButtons = new List<LevelButton>();
			// Twelve buttons, Level_1 to Level_12, so LevelsButtons[0] is Level_1.
			for (int i = 1; i <= 12; i++)
			{
				LevelButton button = Create("Level_" + i, menu.LevelsSelection).AddComponent<LevelButton>();
				button.LevelText = Create("Text", button.gameObject).AddComponent<Text>();
				button.LockImage = Create("Lock", button.gameObject).AddComponent<Image>();
				menu.LevelsButtons.Add(button);
			}
			ScreenTracker tracker = canvas.AddComponent<ScreenTracker>();
			tracker.ScreenName = "Menu";
			tracker.Analytics = canvas.AddComponent<GoogleAnalyticsV4>();
			// Only a completed purchase runs OnPurchased: unlockLevels then calls UnlockAllLevels
			// and removeAds calls DisableAds. A failed purchase calls neither.
			UnityEventTools.AddPersistentListener(unlockLevels.OnPurchased, menu.UnlockAllLevels);
			UnityEventTools.AddPersistentListener(removeAds.OnPurchased, admob.DisableAds);

			GameObject removeAdsCanvas = Create("RemoveAdsCanvas");
			removeAdsCanvas.AddComponent<SdkRemoveAdsCanvas>();
			// The Sdk root is activated first, so its components are awake before the menu's.
			sdk.SetActive(true);
			canvas.SetActive(true);
			removeAdsCanvas.SetActive(true);
		}

		private static void Loading()
		{
			GameObject canvas = Create("LoadingCanvas");
			// Must match the name that Install registers for the Race scene.
			canvas.AddComponent<LoadingScene>().SceneToLoad = "Race";
			LoadingSpinner spinner = canvas.AddComponent<LoadingSpinner>();
			spinner.LoadingSpinnerImage = Create("Spinner", canvas).AddComponent<Image>();
			canvas.SetActive(true);
		}

		private static void Race()
		{
			GameObject race = Create("Race");
			LevelsHandler levels = race.AddComponent<LevelsHandler>();
			levels.raceManager = race.AddComponent<RaceManager>();
			levels.levels = new List<Level>
			{
				new Level { totalLaps = 2, totalRacers = 3 },
				new Level { totalLaps = 3, totalRacers = 3, playerCarTorque = 1700f, playerCarTopSpeed = 140f, opponentCarTorque = 1650f, opponentCarTopSpeed = 135f, opponentCarBoost = 200f },
				new Level { totalLaps = 4, totalRacers = 3, playerCarTorque = 1900f, playerCarTopSpeed = 160f, playerCarBoost = 300f, opponentCarTorque = 1900f, opponentCarTopSpeed = 160f, opponentCarBoost = 300f }
			};
			race.AddComponent<DataHolder>();
			// Program finds the cars by these tags. The two opponents start 6 units ahead of the
			// player, 3 to each side.
			GameObject player = Car("Player", race, new Vector3(0f, 0f, 0f));
			Car("Opponent", race, new Vector3(-3f, 0f, 6f));
			Car("Opponent", race, new Vector3(3f, 0f, 6f));

			GameObject playerCamera = Create("PlayerCamera", race);
			playerCamera.AddComponent<Camera>();
			playerCamera.AddComponent<AudioListener>();
			playerCamera.AddComponent<PlayerCamera>();
			GameObject cameras = Create("Cameras", race);
			cameras.AddComponent<CameraSwitcher>();
			GameObject topCamera = Create("TopCamera", cameras);
			topCamera.transform.position = new Vector3(30f, 80f, 50f);
			topCamera.AddComponent<Camera>();
			topCamera.AddComponent<AudioListener>();
			Create("RacerPointer", race).AddComponent<RacerPointer>().target = player.transform;

			GameObject path = Create("Path", race);
			path.AddComponent<PathCreator>();
			// The corners run in order round a 60 by 100 rectangle on the ground plane, starting
			// at the origin.
			foreach (Vector3 corner in new[] { new Vector3(0f, 0f, 0f), new Vector3(0f, 0f, 100f), new Vector3(60f, 0f, 100f), new Vector3(60f, 0f, 0f) })
			{
				Create("Node", path).transform.position = corner;
			}
			GameObject spawnpoints = Create("Spawnpoints", race);
			spawnpoints.AddComponent<SpawnpointContainer>();
			for (int i = 0; i < 3; i++)
			{
				// For i = 0, 1, 2 this gives x = -3, 0 and 3, a row 6 units behind the player's
				// start.
				Create("Spawnpoint", spawnpoints).transform.position = new Vector3(3f * i - 3f, 0f, -6f);
			}
			race.SetActive(true);
		}

		/// <summary>
		/// Names the object after its tag, such as "Player car", and adds the Rigidbody that
		/// Car_Controller.Update reads.
		/// </summary>
		private static GameObject Car(string tag, GameObject race, Vector3 position)
		{
			GameObject car = Create(tag + " car", race);
			car.tag = tag;
			car.transform.position = position;
			car.AddComponent<Rigidbody>();
			car.AddComponent<Car_Controller>();
			return car;
		}
	}
}
