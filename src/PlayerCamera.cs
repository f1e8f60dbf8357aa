/*
 * Chase camera that follows the object tagged "Player" from behind. Update picks up the target
 * once it exists; LateUpdate then smooths the camera's height, yaw and distance toward the target
 * and places the camera, pointing it at a spot lookAtHeight above the target. The yaw flips 180°
 * while the car reverses faster than 3 or while C is held.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class PlayerCamera : MonoBehaviour
{
	public Transform target;
	public float distance = 5f;
	public float height = 1.5f;
	public float heightDamping = 2f;
	public float rotationSnapTime = 0.35f;
	public float distanceSnapTime = 1.5f;
	public float distanceMultiplier = 0.025f;
	public float lookAtHeight;
	private Vector3 lookAtVector;
	private float usedDistance;
	private float wantedRotationAngle;
	private float wantedHeight;
	private float currentRotationAngle;
	private float currentHeight;
	private Quaternion currentRotation;
	private Vector3 wantedPosition;
	private float yVelocity;
	private float zVelocity;

	private void Start()
	{
		lookAtVector = new Vector3(0f, lookAtHeight, 0f);
		// Depth -1 matches the child cameras set up by CameraSwitcher.
		base.GetComponent<Camera>().depth = -1f;
	}

	private void Update()
	{
		if (!target && GameObject.FindGameObjectWithTag("Player"))
		{
			target = GameObject.FindGameObjectWithTag("Player").transform;
		}
	}

	private void LateUpdate()
	{
		if (target != null)
		{
			wantedHeight = target.position.y + height;
			currentHeight = base.transform.position.y;
			// Smooths toward the angle chosen on the previous frame, because wantedRotationAngle
			// is only updated further down.
			currentRotationAngle = Mathf.SmoothDampAngle(currentRotationAngle, wantedRotationAngle, ref yVelocity, rotationSnapTime);
			// Moves a heightDamping × deltaTime fraction of the gap each frame, so the camera
			// eases toward the target height rather than snapping to it.
			currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
			wantedPosition = target.position;
			wantedPosition.y = currentHeight;
			// The distance grows with speed: at 40 units per second it aims for 5 + 40 × 0.025 =
			// 6. The target must have a Rigidbody.
			usedDistance = Mathf.SmoothDampAngle(usedDistance, distance + target.GetComponent<Rigidbody>().velocity.magnitude * distanceMultiplier, ref zVelocity, distanceSnapTime);
			// Rotating (0, 0, -distance) by the yaw puts the camera behind the target's heading.
			wantedPosition += Quaternion.Euler(0f, currentRotationAngle, 0f) * new Vector3(0f, 0f, -usedDistance);
			if (target.GetComponent<Car_Controller>())
			{
				// The speed check keeps slow reversing from flipping the view.
				if ((target.GetComponent<Car_Controller>().reversing && target.GetComponent<Car_Controller>().currentSpeed > 3f) || Input.GetKey(KeyCode.C))
				{
					wantedRotationAngle = target.eulerAngles.y + 180f;
				}
				else
				{
					wantedRotationAngle = target.eulerAngles.y;
				}
			}
			else if (target != null && !target.GetComponent<Car_Controller>())
			{
				if (Input.GetKey(KeyCode.C))
				{
					wantedRotationAngle = target.eulerAngles.y + 180f;
				}
				else
				{
					wantedRotationAngle = target.eulerAngles.y;
				}
			}
			base.transform.position = wantedPosition;
			base.transform.LookAt(target.position + lookAtVector);
		}
	}
}
