/*
 * Loads the Race scene at a chosen level and checks how level data reaches the cars, and how the
 * cameras and scene helpers behave. Race stores current_level before loading and returns the
 * object tagged Player. Strength reads the torque, top speed and boost held by Car_Controller. The
 * cars are expected to stay at zero for a start delay longer than 0.5 s and no longer than 0.75 s,
 * so tests step quarter-second frames before reading them.
 */
using System.Linq;
using Assets.RacingGameStarterKit.Scripts;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class RaceTests : Play
	{
		private static GameObject Race(int level = 1)
		{
			PlayerPrefs.SetInt("current_level", level);
			SceneManager.LoadScene("Race");
			return GameObject.FindGameObjectWithTag("Player");
		}

		private static (float, float, float) Strength(GameObject car)
		{
			Car_Controller controller = car.GetComponent<Car_Controller>();
			return (controller.engineTorque, controller.topSpeed, controller.boost);
		}

		[Fact]
		public void TheChosenLevelSetsTheRaceAndAfterTheDelayTheCars()
		{
			GameObject player = Race(2);
			RaceManager race = Find<RaceManager>();
			// Level 2 is a circuit race of 3 laps with 3 racers.
			Assert.Equal((RaceManager.RaceType.Circuit, 3, 3), (race._raceType, race.totalLaps, race.totalRacers));

			Run(2, 0.25f);
			// 0.5 s in, the player's values are still zero; one more frame, at 0.75 s, applies
			// level 2's values.
			Assert.Equal((0f, 0f, 0f), Strength(player));
			Run(1, 0.25f);
			Assert.Equal((1700f, 140f, 250f), Strength(player));
			GameObject[] opponents = GameObject.FindGameObjectsWithTag("Opponent");
			Assert.Equal(2, opponents.Length);
			// Three racers minus the player leaves two opponents, each given the level's opponent
			// values.
			Assert.All(opponents, o => Assert.Equal((1650f, 135f, 200f), Strength(o)));
		}

		[Fact]
		public void WithNoOpponentsOnlyThePlayerIsSet()
		{
			GameObject player = Race(3);
			// The opponents are destroyed before the start delay ends, so only the player's values
			// (level 3's) can be applied.
			GameObject.FindGameObjectsWithTag("Opponent").ToList().ForEach(Object.Destroy);

			Run(3, 0.25f);

			Assert.Equal((1900f, 160f, 300f), Strength(player));
		}

		[Fact]
		public void DefaultsResetEveryLevelAndSettingsComeAsCopies()
		{
			Race();
			LevelsHandler handler = Find<LevelsHandler>();
			Level level = handler.levels[1];
			// These settings are read before the defaults are reset, and the final assertion shows
			// they are kept as copies.
			Level.LevelRaceSettings race = level.setLevelRaceSettings();
			Level.LevelPlayerSettings player = level.setLevelPlayerSettings();
			Level.LevelOpponentsSettings opponents = level.setLevelOpponentsSettings();
			Assert.Equal((3, 3), (race.totalLaps, race.totalRacers));
			Assert.Equal((1700f, 140f, 250f), (player.playerCarTorque, player.playerCarTopSpeed, player.playerCarBoost));
			Assert.Equal((1650f, 135f, 200f), (opponents.opponentCarTorque, opponents.opponentCarTopSpeed, opponents.opponentCarBoost));

			// Every level is then expected to hold the same defaults, including 4 racers where
			// level 2 had 3.
			handler.setDefaultValeus();

			Assert.All(handler.levels, l => Assert.Equal(
				(RaceManager.RaceType.Circuit, 3, 4, 1500f, 120f, 250f, 1500f, 120f, 250f),
				(l.raceType, l.totalLaps, l.totalRacers, l.playerCarTorque, l.playerCarTopSpeed, l.playerCarBoost, l.opponentCarTorque, l.opponentCarTopSpeed, l.opponentCarBoost)));
			// The copy taken earlier still holds level 2's 1700, not the reset 1500.
			Assert.Equal(1700f, player.playerCarTorque);
		}

		[Theory]
		[InlineData(40f, false, -6f)]
		[InlineData(-2f, false, -5.05f)]
		[InlineData(-10f, false, 5.25f)]
		[InlineData(0f, true, 5f)]
		public void ChaseCameraFollowsThePlayerAndLooksBackWhenReversingFastOrOnC(float speed, bool holdC, float expectedZ)
		{
			GameObject player = Race();
			player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, speed);
			if (holdC)
			{
				Input.PressKey(KeyCode.C);
			}

			// 300 frames of 0.1 s, 30 s in all, so the camera has settled. Forward at 40 gives z
			// -6, slow reverse at -2 gives -5.05, fast reverse at -10 gives 5.25, and standing
			// with C held gives 5.
			Run(300);

			Transform camera = Find<PlayerCamera>().transform;
			Assert.Equal(0f, camera.position.x, 2);
			Assert.Equal(1.5f, camera.position.y, 2);
			Assert.Equal(expectedZ, camera.position.z, 2);
			Vector3 toCar = player.transform.position - camera.position;
			// The camera's forward must match the unit vector from the camera to the car, to 3
			// decimals.
			Assert.Equal(0f, (camera.forward - (1f / toCar.magnitude) * toCar).magnitude, 3);
		}

		[Fact]
		public void CameraSwitcherCyclesOnVWithOneCameraAndListenerOn()
		{
			Race();
			Run(1);
			Camera player = Find<PlayerCamera>().GetComponent<Camera>();
			Camera top = Find<CameraSwitcher>().GetComponentInChildren<Camera>();

			foreach (Camera expected in new[] { player, top, player })
			{
				// Before each V press, the expected camera must have both itself and its listener
				// on. The other must not, and only one listener may be on.
				Assert.All(new[] { player, top }, c => Assert.Equal(c == expected, c.enabled && c.GetComponent<AudioListener>().enabled));
				Assert.Single(new[] { player, top }, c => c.GetComponent<AudioListener>().enabled);
				Input.PressKey(KeyCode.V);
				Run(1);
			}
		}

		[Fact]
		public void RacerPointerFollowsItsTargetAboveItsStartHeight()
		{
			GameObject player = Race();
			Run(1);
			player.transform.position = new Vector3(10f, 3f, 20f);
			Run(1);

			Vector3 pointer = Find<RacerPointer>().transform.position;
			// The pointer takes the car's x and z but stays at height 25, not the car's new height
			// of 3.
			Assert.Equal((10f, 25f, 20f), (pointer.x, pointer.y, pointer.z));
		}

		[Fact]
		public void PathAndSpawnpointsNameTheirChildrenAndDrawThem()
		{
			Race();
			Run(1);
			PathCreator path = Find<PathCreator>();
			SpawnpointContainer spawnpoints = Find<SpawnpointContainer>();

			// GetComponentsInChildren puts the path's own transform first, so the nodes proper
			// start at index 1.
			Assert.Equal(path.transform, path.nodes[0]);
			Assert.Equal(new[] { "000", "001", "002", "003" }, path.nodes.Skip(1).Select(n => n.name));
			Assert.Equal(new[] { "01", "02", "03" }, spawnpoints.spawnpoints.Skip(1).Select(n => n.name));
			// The line from the last node back to the first shows the path is drawn closed.
			Assert.Contains("DrawLine (60.00, 1.00, 0.00) (0.00, 1.00, 0.00)", Log);

			Engine.DrawGizmos();
			string[] spheres = Log.Split('\n').Where(l => l.StartsWith("DrawSphere")).Select(l => l.Trim()).ToArray();
			// The four path nodes are drawn as yellow spheres of radius 0.75, and the three
			// spawnpoints as half-transparent red ones of radius 0.5.
			Assert.Equal(new[]
			{
				"DrawSphere (0.00, 1.00, 0.00) 0.75 RGBA(1.000, 0.922, 0.016, 1.000)",
				"DrawSphere (0.00, 1.00, 100.00) 0.75 RGBA(1.000, 0.922, 0.016, 1.000)",
				"DrawSphere (60.00, 1.00, 100.00) 0.75 RGBA(1.000, 0.922, 0.016, 1.000)",
				"DrawSphere (60.00, 1.00, 0.00) 0.75 RGBA(1.000, 0.922, 0.016, 1.000)",
				"DrawSphere (-3.00, 0.00, -6.00) 0.5 RGBA(1.000, 0.000, 0.000, 0.500)",
				"DrawSphere (0.00, 0.00, -6.00) 0.5 RGBA(1.000, 0.000, 0.000, 0.500)",
				"DrawSphere (3.00, 0.00, -6.00) 0.5 RGBA(1.000, 0.000, 0.000, 0.500)"
			}, spheres);
		}

		[Fact]
		public void PersistentDataLoadsAsSmartAssets()
		{
			// Resources.Load is expected to give null for a path with no asset.
			Assert.IsType<SmartAssets>(Resources.Load("SmartAssets/PersistentData"));
			Assert.Null(Resources.Load("SmartAssets/Missing"));

			Race();
			Run(1);
			Assert.NotNull(Find<DataHolder>());
		}
	}
}
