using UnityEngine;

/// <summary>
/// A car's engine values, set by LevelsHandler, and its speed and direction, read by PlayerCamera.
/// </summary>
public class Car_Controller : MonoBehaviour
{
	public float engineTorque;
	public float topSpeed;
	public float boost;
	public float currentSpeed;
	public bool reversing;

	private void Update()
	{
		// Reversing means moving against the car's forward direction.
		Vector3 velocity = GetComponent<Rigidbody>().velocity;
		currentSpeed = velocity.magnitude;
		reversing = Vector3.Dot(velocity, transform.forward) < 0f;
	}
}
