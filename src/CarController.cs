using UnityEngine;

/// <summary>
/// Drives the truck's Rigidbody from the held steering and throttle, or from the device's tilt
/// under the tilt scheme ("controls" 1).
/// </summary>
public class CarController : MonoBehaviour
{
	// Units a second (squared for the forces); turnRate is degrees a second at speed 10 and above.
	float topSpeed = 30;
	float reverseSpeed = 8;
	float acceleration = 8;
	float brakeForce = 20;
	float turnRate = 40;

	float steerInput;
	float throttleInput;
	Rigidbody body;

	void Awake ()
	{
		body = GetComponent<Rigidbody> ();
	}

	public void steerInputDown (float steerValue)
	{
		steerInput = steerValue;
	}

	public void steerInputUp (float steerValue)
	{
		steerInput = 0;
	}

	public void accelerationDown (float acc)
	{
		throttleInput = acc;
	}

	public void accelerationUp (float acc)
	{
		throttleInput = 0;
	}

	void Update ()
	{
		if (body.isKinematic)
			return;
		float steer = PlayerPrefs.GetInt ("controls") == 1 ? Input.acceleration.x : steerInput;
		float speed = Vector3.Dot (body.velocity, transform.forward);
		if (throttleInput > 0)
			speed = Mathf.Min (speed + acceleration * Time.deltaTime, topSpeed);
		else if (throttleInput < 0 && speed > 0)
			speed = Mathf.Max (speed - brakeForce * Time.deltaTime, 0);
		else if (throttleInput < 0)
			speed = Mathf.Max (speed - acceleration * Time.deltaTime, -reverseSpeed);
		// Turns only while moving, the way wheels do, and the other way round in reverse.
		float turn = Mathf.Clamp (steer, -1, 1) * turnRate * Time.deltaTime * Mathf.Clamp (speed / 10, -1, 1);
		transform.rotation = transform.rotation * Quaternion.Euler (0, turn, 0);
		body.velocity = transform.forward * speed;
	}
}
