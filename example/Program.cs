/*
 * After Scenes.Install gives SceneManager its build scenes, the script loads Menu and steps the
 * player loop in fixed 0.1 second frames, through Run or Engine.Frame. It picks the first level,
 * then enters Loading. Once Race is active it pushes the player car, runs 30 frames and prints the
 * race, car and camera values. Last it taps V for one frame and prints which cameras are on.
 */
using System.Linq;
using Assets.FreewayRacingGTR.Source.Menu;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;

// Plays the Unity player's part: loads the build's first scene, runs frames and clicks through the
// menu to the race as a player would. What the scripts log is printed as they run.
Scenes.Install();
SceneManager.LoadScene("Menu");
Run(10);

MenuManager menu = UnityEngine.Object.FindObjectOfType<MenuManager>();
menu.OpenLevelsSelection();
Run(1);
menu.TriggerUnlockLevels();
menu.LoadLevel(menu.LevelsButtons[0]);

SceneManager.LoadScene("Loading");
// Stops once the active scene is no longer Loading, or after 100 frames, which is 10 seconds at a
// time scale of 1.
for (int i = 0; i < 100 && SceneManager.GetActiveScene().name == "Loading"; i++)
{
	Engine.Frame(0.1f);
}

GameObject player = GameObject.FindGameObjectWithTag("Player");
player.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
Run(30);
RaceManager race = UnityEngine.Object.FindObjectOfType<RaceManager>();
System.Console.WriteLine("Race: {0}, {1} laps, {2} racers", race._raceType, race.totalLaps, race.totalRacers);
foreach (GameObject car in new[] { player }.Concat(GameObject.FindGameObjectsWithTag("Opponent")))
{
	Car_Controller controller = car.GetComponent<Car_Controller>();
	System.Console.WriteLine("{0}: torque {1}, top speed {2}, boost {3}, speed {4}", car.name, controller.engineTorque, controller.topSpeed, controller.boost, controller.currentSpeed);
}
System.Console.WriteLine("PlayerCamera at {0}, the Player car at {1}", UnityEngine.Object.FindObjectOfType<PlayerCamera>().transform.position, player.transform.position);

// GetKeyDown sees V only in the next frame, because Frame clears pressed keys after LateUpdate;
// ReleaseKey then ends GetKey too.
Input.PressKey(KeyCode.V);
Run(1);
Input.ReleaseKey(KeyCode.V);
foreach (Camera camera in UnityEngine.Object.FindObjectOfType<CameraSwitcher>().GetComponentsInChildren<Camera>())
{
	System.Console.WriteLine("After V, {0} is {1}", camera.name, camera.enabled ? "on" : "off");
}
System.Console.WriteLine("PlayerCamera is {0}", UnityEngine.Object.FindObjectOfType<PlayerCamera>().GetComponent<Camera>().enabled ? "on" : "off");

static void Run(int frames)
{
	for (int i = 0; i < frames; i++)
	{
		Engine.Frame(0.1f);
	}
}
