/*
 * Switches between the PlayerCamera and any cameras under this object when V is pressed, keeping
 * exactly one camera and its AudioListener enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class CameraSwitcher : MonoBehaviour
{
	private int index;
	private List<Camera> cameras = new List<Camera>();

	private void Start()
	{
		PlayerCamera playerCamera = FindObjectOfType<PlayerCamera>();
		// The player camera is always index 0, so EnableCamera(0) starts on it.
		cameras.Add(playerCamera.GetComponent<Camera>());
		if (base.transform.GetComponentInChildren<Camera>())
		{
			foreach (Camera camera in base.transform.GetComponentsInChildren<Camera>())
			{
				cameras.Add(camera);
				// Child cameras get depth -1, the same depth PlayerCamera sets on itself.
				camera.depth = -1f;
			}
		}
		EnableCamera(0);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.V))
		{
			index++;
			// Wraps around: with 3 cameras, index 2 goes to 3 and then back to 0.
			if (index >= cameras.Count)
			{
				index = 0;
			}
			EnableCamera(index);
		}
	}

	private void EnableCamera(int cameraIndex)
	{
		for (int i = 0; i < cameras.Count; i++)
		{
			if (i == cameraIndex)
			{
				cameras[i].enabled = true;
				// Every listed camera must have an AudioListener; only the active camera's
				// listener stays on.
				cameras[i].GetComponent<AudioListener>().enabled = true;
			}
			else
			{
				cameras[i].enabled = false;
				cameras[i].GetComponent<AudioListener>().enabled = false;
			}
		}
	}
}
