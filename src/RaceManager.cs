using UnityEngine;

/// <summary>
/// Holds the race's settings, which LevelsHandler fills from the chosen level.
/// </summary>
public class RaceManager : MonoBehaviour
{
	public enum RaceType
	{
		Circuit
	}

	public RaceType _raceType;
	public int totalLaps;
	public int totalRacers;
}
