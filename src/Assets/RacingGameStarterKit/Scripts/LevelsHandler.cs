/*
 * Applies the Level entry for the chosen level to the race and its cars. Awake reads
 * "current_level" from PlayerPrefs and configures the RaceManager straight away; Start waits
 * startDelay seconds, finds the player and opponent cars by tag, and writes torque, top speed and
 * boost into their controllers. currentLevel is 1-based and is used as currentLevel - 1 into
 * levels, so it must be between 1 and levels.Count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.RacingGameStarterKit.Scripts
{
	public class LevelsHandler : MonoBehaviour
	{
		[Space(5f)]
		public RaceManager raceManager;
		[Space(5f)]
		public Car_Controller playerController;
		public Car_Controller[] aiControllers;
		
		[Header("BOILING SHIT")]
		[Space(5f)]
		public int currentLevel = 1;
		[Space(5f)]
		[SerializeField]
		public List<Level> levels = new List<Level>();
		[Header("MISC")]
		[Space(5f)]
		public float startDelay = 0.5f;

		public void Awake()
		{
			// GetInt gives 0 when the key is absent, which makes the index in setRace -1.
			currentLevel = PlayerPrefs.GetInt("current_level");
			setRace();
		}

		private IEnumerator Start()
		{
			// The cars are looked up only after this delay, so they must carry their tags by then;
			// anything tagged later is not adjusted.
			yield return new WaitForSeconds(startDelay);
			aiControllers = getAIOpponents();
			playerController = getPlayerController();
			setPlayerStrength();
			setOpponentsStrength();
		}

		private Car_Controller[] getAIOpponents()
		{
			GameObject[] opponents = GameObject.FindGameObjectsWithTag("Opponent");
			Car_Controller[] opponentControllers = new Car_Controller[opponents.Length];
			if (opponents.Length > 0)
			{
				for (int i = 0; i < opponents.Length; i++)
				{
					opponentControllers[i] = opponents[i].GetComponent<Car_Controller>();
				}
				return opponentControllers;
			}
			Debug.Log("Kill John Lenon");
			// With no "Opponent" objects an empty array is returned, and setOpponentsStrength then
			// skips its loop.
			return new Car_Controller[0];
		}

		private Car_Controller getPlayerController()
		{
			// Needs exactly one object tagged "Player" that has a Car_Controller.
			return GameObject.FindGameObjectWithTag("Player").GetComponent<Car_Controller>();
		}

		private void setRace()
		{
			// Example: level 3 reads levels[2].
			int levelIndex = this.currentLevel - 1;
			this.raceManager._raceType = this.levels[levelIndex].setLevelRaceSettings().raceType;
			this.raceManager.totalLaps = this.levels[levelIndex].setLevelRaceSettings().totalLaps;
			this.raceManager.totalRacers = this.levels[levelIndex].setLevelRaceSettings().totalRacers;
			Debug.Log("Loaded Race data for level " + this.currentLevel);
		}

		private void setOpponentsStrength()
		{
			int levelIndex = this.currentLevel - 1;
			if (this.aiControllers.Length > 0)
			{
				foreach (Car_Controller opponentController in this.aiControllers)
				{
					// Each assignment builds a new settings struct from the same Level, so all
					// three values come from one entry.
					opponentController.engineTorque = this.levels[levelIndex].setLevelOpponentsSettings().opponentCarTorque;
					opponentController.topSpeed = this.levels[levelIndex].setLevelOpponentsSettings().opponentCarTopSpeed;
					opponentController.boost = this.levels[levelIndex].setLevelOpponentsSettings().opponentCarBoost;
				}
			}
		}

		private void setPlayerStrength()
		{
			int levelIndex = this.currentLevel - 1;
			this.playerController.engineTorque = this.levels[levelIndex].setLevelPlayerSettings().playerCarTorque;
			this.playerController.topSpeed = this.levels[levelIndex].setLevelPlayerSettings().playerCarTopSpeed;
			this.playerController.boost = this.levels[levelIndex].setLevelPlayerSettings().playerCarBoost;
		}

		/// <summary>
		/// Resets every Level in the list to its defaults; an empty list leaves nothing to do.
		/// </summary>
		public void setDefaultValeus()
		{
			if (this.levels.Count > 0)
			{
				foreach (Level level in this.levels)
				{
					level.setDefaultValues();
				}
			}
		}
	}
}
