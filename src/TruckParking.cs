/*
 * Runs the truck's parking objective. Each trigger tagged as a parking spot that the truck enters
 * below speed 10 adds 0.1 to a bar, and leaving the spot takes it back. A full bar at the civilian
 * stop freezes the truck, walks two civilians toward it and swaps in the final parking area. Once
 * both civilians touch the truck, level 0 ends and any other level gives control back. A full bar
 * at the final area ends the game, and isPark lets each full bar act only once until a civilian is
 * picked up.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TruckParking : MonoBehaviour
{
	public GameObject civilian_parking;

	public GameObject parking_health;
	public GameObject final_parking;
	public GameObject civilian1;
	public GameObject civilian2;
	public GameController gc;
	private GameObject ui_controls;
	private int total_parking_colliders;
	private int parking_counter;
	private Image parking;
	public float truck_speed;
	private int civilians_counter;

	private bool isWalk;
	private bool isPark;
	private GameObject parkings;
	private GameObject civilians;

	void Start ()
	{
		if (!ModeSelection.isFreeMode) {
			total_parking_colliders = civilian_parking.transform.childCount;
		}
		parking = parking_health.transform.GetChild (0).gameObject.GetComponent<Image> ();
		ui_controls = GameObject.Find ("controls");
		civilians_counter = 0;
		isWalk = false;
		isPark = true;
		if (!ModeSelection.isFreeMode) {
			// Outside free mode, the scene's parking and civilian objects are looked up half a
			// second after Start and replace the inspector values. In free mode they are never
			// looked up.
			Invoke ("basicInitializations", 0.5f);
		}
	}

	void basicInitializations ()
	{
		parkings = GameObject.Find ("parkings");
		civilians = GameObject.Find ("civilians");
		civilian_parking = parkings.transform.GetChild (0).gameObject;
		final_parking = parkings.transform.GetChild (1).gameObject;
		
		civilian1 = civilians.transform.GetChild (0).gameObject;
		civilian2 = civilians.transform.GetChild (1).gameObject;
	}

	void Update ()
	{
		if (isWalk) {
			// Translate scaled by Time.deltaTime moves each civilian about one unit per second
			// along its own forward axis.
			civilian1.transform.Translate (0, 0, Time.deltaTime);
			civilian2.transform.Translate (0, 0, Time.deltaTime);
			Debug.Log ("parkingsdf");
		}
		truck_speed = gameObject.GetComponent<Rigidbody> ().velocity.magnitude;
		
	}

	void OnTriggerEnter (Collider col)
	{
		if (col.gameObject.tag == "parking" && truck_speed < 10) {
			// Retagging to done stops the same spot from counting twice while the truck stays in
			// it, and OnTriggerExit restores the tag and takes the 0.1 back. Ten counted spots
			// fill the bar from 0 to 1.
			col.gameObject.tag = "done";
			parking_counter++;
			parking.fillAmount += 0.1f;
			if (parking.fillAmount == 1 && isPark) {
				transform.GetComponent<Rigidbody> ().isKinematic = true;
				Debug.Log ("in fill amount");
				// Both civilians turn toward the truck's first child. The controls are hidden and
				// the bar is reset before the final parking area replaces the civilian one.
				civilian1.transform.LookAt (transform.GetChild (0));
				civilian2.transform.LookAt (transform.GetChild (0));
				civilian1.GetComponent<Animation> ().Play ("walk");
				civilian2.GetComponent<Animation> ().Play ("walk");		
				ui_controls.SetActive (false);		
				isWalk = true;
				isPark = false;
				parking.fillAmount = 0;
				final_parking.SetActive (true);
				civilian_parking.SetActive (false);
				parking_health.SetActive (false);
			}
		}
		if (col.gameObject.tag == "Finish" && truck_speed < 10) {
			col.gameObject.tag = "done1";
			parking_counter++;
			parking.fillAmount += 0.1f;
			if (parking.fillAmount == 1 && isPark) {
				transform.GetComponent<Rigidbody> ().isKinematic = true;
				Debug.Log ("Game OVer");
				gc.GameOverMessage (2);
				ui_controls.SetActive (false);	
				isPark = false;	
				final_parking.SetActive (false);
				parking_health.SetActive (false);
			}
			
		}
		if (col.gameObject.tag == "mainParking" || col.gameObject.tag == "civilianEnd") {
			parking_health.SetActive (true);
		}
		if (col.gameObject.tag == "civilians") {
			Debug.Log ("civilans touch");
			// Each civilian touched sets isPark again. The second one ends level 0 through
			// gc.GameOverMessage(2); on any other level it unfreezes the truck and restores the
			// controls.
			isPark = true;
			col.gameObject.SetActive (false);
			civilians_counter++;
			if (civilians_counter == 2) {
				Debug.Log (PlayerPrefs.GetInt ("currentLevel"));
				if (PlayerPrefs.GetInt ("currentLevel") == 0) {
					gc.GameOverMessage (2);
				} else {
					ui_controls.SetActive (true);	
					transform.GetComponent<Rigidbody> ().isKinematic = false;
				}
				// The luggage object's first child is shown after both pickups, on every level.
				GameObject.Find ("luggage").transform.GetChild (0).gameObject.SetActive (true);
			}
		}
	}
	void OnTriggerExit (Collider col)
	{
		if (col.gameObject.tag == "done") {
			col.gameObject.tag = "parking";
			parking.fillAmount -= 0.1f;
			parking_counter--;
		}
		if (col.gameObject.tag == "mainParking") {
			// Leaving the main parking area or the final area empties the bar and hides it, so
			// filling starts again from 0.
			parking.fillAmount = 0;
			parking_health.SetActive (false);
		}
		if (col.gameObject.tag == "Finish") {
			
			parking.fillAmount = 0;
			parking_health.SetActive (false);
		}
		if (col.gameObject.tag == "done1") {
			col.gameObject.tag = "Finish";
			parking.fillAmount -= 0.1f;
			parking_counter--;
		}
	}
}
