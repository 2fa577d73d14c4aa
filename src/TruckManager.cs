/*
 * Drives a truck's per-frame effects and its reactions to the scene. Start finds the splash,
 * tyre-water and mud particle objects by name and hides them. Trigger enter and exit then set the
 * isWater and isMudArea flags, the rigidbody drag and the zone audio, and Update shows the
 * particles only while a flag is set and the speed is above 4. Update also sphere-casts ahead to
 * give hurdles and drums a rigidbody and retag them, and OnCollisionEnter takes truck power for
 * hitting those retagged objects outside free mode.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TruckManager : MonoBehaviour
{
	private RaycastHit hit;
	private GameObject water_splash;
	private GameController gc;
	private GameObject tyre_water;
	private GameObject mud_particles;
	private Image truckPower;
	public float truck_speed;

	private bool isWater;
	private bool isMudArea;
	public Text truckSpeed;

	public AudioClip collapse_sound;

	private void Start ()
	{
		RenderSettings.fog = false;
		water_splash = GameObject.Find ("SurfaceSplash");
		tyre_water = GameObject.Find ("Font");
		mud_particles = GameObject.Find ("mudParticles");
		gc = GameObject.Find ("GameController").GetComponent<GameController> ();
		if (!ModeSelection.isFreeMode) {
			truckPower = GameObject.Find ("truckPower").GetComponent<Image> ();
		}
		mud_particles.SetActive (false);
		tyre_water.SetActive (false);
		water_splash.SetActive (false);
		isWater = false;
	}


	private void Update ()
	{
		RaycastHit sphereHit;
		// A sphere of radius 80 is swept 80 units along the truck's forward axis, and only the
		// first object it hits is checked each frame.
		if (Physics.SphereCast (transform.position, 80, transform.forward, out sphereHit, 80)) {
			if (sphereHit.collider.tag == "hurdle") {
				Rigidbody rg = sphereHit.collider.gameObject.AddComponent<Rigidbody> ();
				rg.mass = 5500;
				// Retagging stops later casts from matching this object again, and the used tags
				// are what OnCollisionEnter counts as a damaging hit.
				sphereHit.collider.tag = "usedHurdle";
			}
			if (sphereHit.collider.tag == "drum") {
				Rigidbody rg = sphereHit.collider.gameObject.AddComponent<Rigidbody> ();
				rg.mass = 1500;
				sphereHit.collider.tag = "usedDrum";
			}
		}
		truck_speed = gameObject.GetComponent<Rigidbody> ().velocity.magnitude;
		// The cast to int truncates, so a speed of 12.7 shows as 12.
		truckSpeed.text = ((int)truck_speed).ToString ();
		if (isWater) {
			if (truck_speed > 4) {
				tyre_water.SetActive (true);
			} else {
				tyre_water.SetActive (false);
			}
		} else {
			tyre_water.SetActive (false);
		}
		if (isMudArea) {
			if (truck_speed > 4) {
				mud_particles.SetActive (true);
			} else {
				mud_particles.SetActive (false);

			}
		} else {
			mud_particles.SetActive (false);

		}

	}
	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "water") {
			// Water raises drag to 0.09 and mud to 0.06, and leaving either zone sets it back to
			// 0.01.
			gameObject.GetComponent<Rigidbody> ().drag = 0.09f;
			isWater = true;
			water_splash.SetActive (true);
			col.gameObject.GetComponent<AudioSource> ().mute = false;
			Debug.Log ("sound is on");
		}
		if (col.gameObject.tag == "mud") {
			gameObject.GetComponent<Rigidbody> ().drag = 0.06f;
			isMudArea = true;
			col.gameObject.GetComponent<AudioSource> ().mute = false;

		}
		if (col.gameObject.tag == "rightView") {

			Camera.main.GetComponent<CameraViews> ().customView (1);
			
		}
		if (col.gameObject.tag == "leftView") {

			Camera.main.GetComponent<CameraViews> ().customView (0);
			
		}
		if (col.gameObject.tag == "backView") {
			
			Camera.main.GetComponent<CameraViews> ().customView (3);
			
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.tag == "piece") {
			Debug.Log ("exiting");
			// A piece the truck leaves gets a Rigidbody, so physics moves it from then on.
			col.gameObject.AddComponent<Rigidbody> ();
			this.gameObject.GetComponent<AudioSource> ().PlayOneShot (collapse_sound);

		}
		if (col.gameObject.tag == "water") {
			gameObject.GetComponent<Rigidbody> ().drag = 0.01f;
			isWater = false;
			water_splash.SetActive (false);
			col.gameObject.GetComponent<AudioSource> ().mute = true;
		}
		if (col.gameObject.tag == "mud") {
			gameObject.GetComponent<Rigidbody> ().drag = 0.01f;
			isMudArea = false;
			col.gameObject.GetComponent<AudioSource> ().mute = true;
		}
	}
	void OnCollisionEnter (Collision col)
	{
		if (col.gameObject.tag == "usedHurdle" || col.gameObject.tag == "usedDrum") {
			Debug.Log ("inc ollision:");
			if (!ModeSelection.isFreeMode) {
				// Each hit takes 0.05 off the bar. Image.fillAmount is clamped to 0..1, so
				// repeated hits settle at exactly 0, and then the truck is frozen and
				// gc.GameOverMessage(3) is called.
				truckPower.fillAmount -= 0.05f;

				if (truckPower.fillAmount == 0) {
					GetComponent<Rigidbody> ().isKinematic = true;
					gc.GameOverMessage (3);
				}
			}
		}
		// truck_speed here is the value from the latest Update, and any collision above 20 plays
		// the sound, not only hurdle or drum hits.
		if (truck_speed > 20) {
			Camera.main.GetComponent<AudioSource> ().PlayOneShot (collapse_sound);
		}
	}
}
