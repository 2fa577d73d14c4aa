/*
 * Connects the on-screen controls to the object tagged "Vehicle". Awake finds it, points the
 * camera at it, and 0.1 seconds later moves it to the "truckPos" object. Start shows one of three
 * control panels based on the "controls" preference, and the input methods forward presses to
 * CarController. Each of the three switch methods stores a new choice, closes the pause dialog and
 * resumes through GameController.
 */
using UnityEngine;

public class TruckInputController : MonoBehaviour 
{
	public GameObject reset_truck_position,tilt_controls,steering_controls,button_controls,pauseDialogue;
	public AudioClip break_clip;
	public AudioSource audio_source;
	public CarController cc;
	EVP.VehicleCameraController vcc;
	TruckManager tm;
	GameController gc;
	void Awake () 
	{
		reset_truck_position = GameObject.FindGameObjectWithTag("Vehicle");
		cc= GameObject.FindGameObjectWithTag("Vehicle").GetComponent<CarController>();
		vcc = Camera.main.GetComponent<EVP.VehicleCameraController>();
		vcc.target = reset_truck_position.transform;
		gc = GameObject.Find("GameController").GetComponent<GameController>();
		Invoke("resetPosition",0.1f);
	}
	
	// Use this for initialization
	void Start () 
	{
		GetControls();
		// tm is set here in Start rather than in Awake; accelerationDown reads it for the brake
		// sound.
		tm = GameObject.FindGameObjectWithTag("Vehicle").GetComponent<TruckManager>();
	}
	void resetPosition()
	{
		reset_truck_position.transform.position = GameObject.Find("truckPos").transform.position;
		reset_truck_position.transform.rotation = GameObject.Find("truckPos").transform.rotation;
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public void steerInputDown( float steerValue )
	{
		cc.steerInputDown(steerValue);
	}
	public void steerInputUp( float steerValue )
	{
		cc.steerInputUp(steerValue);
	}
	public void accelerationDown( float acc)
	{
		cc.accelerationDown(acc);

		// A value of -1 means braking; the clip plays only when TruckManager reports a speed above
		// 15.
		if(acc == -1 && tm.truck_speed >15)
		{
			audio_source.PlayOneShot(break_clip);
			Debug.Log("pressed = "+tm.truck_speed);
		}
	
	}
	public void accelerationUp( float acc)
	{
		cc.accelerationUp(acc);
	}
	public void animDown(GameObject obj)
	{
		obj.GetComponent<Animation>().Play("accAnim");
	}
	public void animUp(GameObject obj)
	{
		obj.GetComponent<Animation>().Play("accUP");
	}
	public void resetTruckPosition()
	{
		// Lifts the vehicle by 3 units and clears its roll (z angle) while keeping its pitch and
		// heading.
		reset_truck_position.transform.localPosition = new Vector3(reset_truck_position.transform.position.x,reset_truck_position.transform.position.y+3,reset_truck_position.transform.position.z);
		reset_truck_position.transform.rotation = Quaternion.Euler(new Vector3(reset_truck_position.transform.rotation.eulerAngles.x ,reset_truck_position.transform.rotation.eulerAngles.y ,0));
	}

	public void GetControls()
	{
		Debug.Log("Controlls "+PlayerPrefs.GetInt("controls"));
		// 1 shows tilt and 2 shows buttons; 0 (the value when unset), 3 and any other value show
		// steering.
		if(PlayerPrefs.GetInt("controls") == 1)
		{
			tilt_controls.SetActive(true);
			steering_controls.SetActive(false);
			button_controls.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("controls") == 2)
		{
			tilt_controls.SetActive(false);
			steering_controls.SetActive(false);
			button_controls.SetActive(true);
		}
		else
		{
			tilt_controls.SetActive(false);
			steering_controls.SetActive(true);
			button_controls.SetActive(false);
		}
	}

	public void tiltControls(int num)
	{
		// Saved at once, so GetControls picks the same panel when the next level starts.
		PlayerPrefs.SetInt("controls",1);
		tilt_controls.SetActive(true);
		steering_controls.SetActive(false);
		button_controls.SetActive(false);
		pauseDialogue.SetActive(false);
		gc.resumeButton();
	}

	public void buttonControls(int num)
	{
		PlayerPrefs.SetInt("controls",2);
		tilt_controls.SetActive(false);
		steering_controls.SetActive(false);
		button_controls.SetActive(true);
		pauseDialogue.SetActive(false);
		gc.resumeButton();
	}

	public void steeringControls(int num)
	{
		PlayerPrefs.SetInt("controls",3);
		tilt_controls.SetActive(false);
		steering_controls.SetActive(true);
		button_controls.SetActive(false);
		pauseDialogue.SetActive(false);
		gc.resumeButton();
	}
}
