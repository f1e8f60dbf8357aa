/*
 * Serializable per-level settings, edited in the Inspector, covering race rules, player car
 * strength and opponent car strength. The three set methods each return a fresh struct copy of one
 * group of fields, which LevelsHandler reads to configure the race and the cars. setDefaultValues
 * resets every field to a circuit race with 3 laps and 4 racers and to the same car values used by
 * the field initializers.
 */
using System;
using UnityEngine;

namespace Assets.RacingGameStarterKit.Scripts
{
	[Serializable]
	public class Level
	{
		[Header("RACE SETTINGS")]
		public RaceManager.RaceType raceType;

		public int totalLaps;

		public int totalRacers;
		[Header("PLAYER CAR SETTINGS"), Space(10f)]
		public float playerCarTorque = 1500f;

		public float playerCarTopSpeed = 120f;

		public float playerCarBoost = 250f;
		[Header("OPPONENTS CARS SETTINGS"), Space(10f)]
		public float opponentCarTorque = 1500f;

		public float opponentCarTopSpeed = 120f;

		public float opponentCarBoost = 250f;

		/// <summary>
		/// Returns a value-type copy, so changing the returned struct does not change this Level.
		/// </summary>
		public Level.LevelRaceSettings setLevelRaceSettings()
		{
			return new Level.LevelRaceSettings
			{
				raceType = this.raceType,
				totalLaps = this.totalLaps,
				totalRacers = this.totalRacers
			};
		}

		public Level.LevelOpponentsSettings setLevelOpponentsSettings()
		{
			return new Level.LevelOpponentsSettings
			{
				opponentCarTorque = this.opponentCarTorque,
				opponentCarTopSpeed = this.opponentCarTopSpeed,
				opponentCarBoost = this.opponentCarBoost
			};
		}

		public Level.LevelPlayerSettings setLevelPlayerSettings()
		{
			return new Level.LevelPlayerSettings
			{
				playerCarTorque = this.playerCarTorque,
				playerCarTopSpeed = this.playerCarTopSpeed,
				playerCarBoost = this.playerCarBoost
			};
		}

		/// <summary>
		/// The car values here repeat the field initializers, so a reset level matches a newly
		/// created one.
		/// </summary>
		public void setDefaultValues()
		{
			this.raceType = RaceManager.RaceType.Circuit;
			this.totalLaps = 3;
			this.totalRacers = 4;
			this.playerCarTorque = 1500f;
			this.playerCarTopSpeed = 120f;
			this.playerCarBoost = 250f;
			this.opponentCarTorque = 1500f;
			this.opponentCarTopSpeed = 120f;
			this.opponentCarBoost = 250f;
		}

		public struct LevelRaceSettings
		{
			public RaceManager.RaceType raceType;
			public int totalLaps;
			public int totalRacers;
		}

		public struct LevelOpponentsSettings
		{
			public float opponentCarTorque;
			public float opponentCarTopSpeed;
			public float opponentCarBoost;
		}

		public struct LevelPlayerSettings
		{
			public float playerCarTorque;
			public float playerCarTopSpeed;
			public float playerCarBoost;
		}
	}
}
