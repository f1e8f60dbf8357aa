using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Assets.RacingGameStarterKit.Scripts
{
	/// <summary>
	/// Applies the chosen level's car strengths to the player and to every car tagged "Opponent".
	/// </summary>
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
			// currentLevel must be between 1 and levels.Count, because it indexes
			// levels[currentLevel - 1]; level 1 uses levels[0].
			currentLevel = PlayerPrefs.GetInt("current_level");
			setRace();
		}

		private IEnumerator Start()
		{
			// Cars are looked up by tag after startDelay, so only cars present by then are
			// affected.
			yield return new WaitForSeconds(startDelay);
			// The player is set before the opponents; both read the same Level entry.
			aiControllers = getAIOpponents();
			playerController = getPlayerController();
			setPlayerStrength();
			setOpponentsStrength();
			yield break;
		}

		/// <summary>
		/// Returns an empty array when nothing is tagged, so setOpponentsStrength changes nothing.
		/// </summary>
		private Car_Controller[] getAIOpponents()
		{
			GameObject[] array = GameObject.FindGameObjectsWithTag("Opponent");
			Car_Controller[] array2 = new Car_Controller[array.Length];
			if (array.Length > 0)
			{
				for (int i = 0; i < array.Length; i++)
				{
					array2[i] = array[i].GetComponent<Car_Controller>();
				}
				return array2;
			}
			Debug.Log("Kill John Lenon");
			return new Car_Controller[0];
		}

		private Car_Controller getPlayerController()
		{
			// Needs an object tagged "Player" that has a Car_Controller.
			GameObject gameObject = GameObject.FindGameObjectWithTag("Player");
			Car_Controller component = gameObject.GetComponent<Car_Controller>();
			return component;
		}

		private void setRace()
		{
			int num = this.currentLevel - 1;
			this.raceManager._raceType = this.levels[num].setLevelRaceSettings().raceType;
			this.raceManager.totalLaps = this.levels[num].setLevelRaceSettings().totalLaps;
			this.raceManager.totalRacers = this.levels[num].setLevelRaceSettings().totalRacers;
			UnityEngine.Debug.Log("Loaded Race data for level " + this.currentLevel);
		}

		private void setOpponentsStrength()
		{
			int num = this.currentLevel - 1;
			if (this.aiControllers.Length > 0)
			{
				Car_Controller[] array = this.aiControllers;
				for (int i = 0; i < array.Length; i++)
				{
					Car_Controller car_Controller = array[i];
					car_Controller.engineTorque = this.levels[num].setLevelOpponentsSettings().opponentCarTorque;
					car_Controller.topSpeed = this.levels[num].setLevelOpponentsSettings().opponentCarTopSpeed;
					car_Controller.boost = this.levels[num].setLevelOpponentsSettings().opponentCarBoost;
				}
			}
		}

		private void setPlayerStrength()
		{
			int num = this.currentLevel - 1;
			this.playerController.engineTorque = this.levels[num].setLevelPlayerSettings().playerCarTorque;
			this.playerController.topSpeed = this.levels[num].setLevelPlayerSettings().playerCarTopSpeed;
			this.playerController.boost = this.levels[num].setLevelPlayerSettings().playerCarBoost;
		}

		/// <summary>
		/// Resets every Level to a circuit race with 3 laps and 4 racers, plus the stock car
		/// values.
		/// </summary>
		public void setDefaultValeus()
		{
			if (this.levels.Count > 0)
			{
				foreach (Level current in this.levels)
				{
					current.setDefaultValues();
				}
			}
		}
	}
}
