/*
 * After this object enters a trigger tagged "rain", each frame tilts the sun down from 50 degrees
 * and raises the rain intensity. A "rainEnd" trigger zeroes the rain but leaves the sun where it
 * stopped.
 */
using UnityEngine;

public class RainController : MonoBehaviour {

	// Use this for initialization
	public DigitalRuby.RainMaker.RainScript rain_fall;
	public GameObject sun;
	bool isRaining;
	void Start () {

		isRaining = false;
		sunAxis = 50;
	}
	float sunAxis;
	// Update is called once per frame
	void Update () {

		if(isRaining)
		{
			if(sunAxis > 0)
			{
				sun.transform.localRotation = Quaternion.Euler(sunAxis,330,0);
				// Counted per frame, not per second: starting from 50, it takes 63 frames to reach
				// zero or below.
				sunAxis -= 0.8f;
			}
			if(rain_fall.RainIntensity <0.5f)
				rain_fall.RainIntensity += 0.05f;
		}
	
	}
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "rain")
		{
			isRaining = true;
		}
		if(col.gameObject.tag == "rainEnd")
		{
			isRaining = false;
			rain_fall.RainIntensity = 0;
			Debug.Log("rain stoop");
		}
	}

}
