/*
 * Tracks whether the player is submerged and drains a power bar while they are. Entering a trigger
 * tagged "underWater" turns on particles, fog, a warning image and a closer camera, and leaving it
 * undoes all four. Triggers tagged "Vehicle" only set or clear the flag. Each frame, Update reads
 * that flag and, when a power bar exists, lowers it until it hits zero and then shows game-over
 * message 3.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using EVP;

public class underWater : MonoBehaviour
{
    GameObject warning_message;
    GameObject waterParticles;
    Image truckPower;
    float time;
    bool under_water;
    GameController gc;

	// Use this for initialization
	void Start ()
    {
        waterParticles = GameObject.Find("waterParticles");
        waterParticles.SetActive(false);
        gc = GameObject.Find("GameController").GetComponent<GameController>();
        warning_message = GameObject.Find("warningImage");
        // Outside free mode the bar is looked up here; in free mode it stays null, so Update never
        // drains anything.
        if (!ModeSelection.isFreeMode)
        {
            truckPower = GameObject.Find("truckPower").GetComponent<Image>();
        }
        warning_message.SetActive(false);
        under_water = false;
	}
	
	// Update is called once per frame
	void Update ()
    {
		if (under_water)
        {
            // The time value counts down while submerged and is only written to the log on exit.
            time = time - Time.deltaTime;
            if (truckPower != null)
            {
                // The bar drops by a fixed amount each frame, so a full bar (1) reaches zero after
                // 2000 frames. Image clamps fillAmount at 0, so the equality test below is
                // reached.
                truckPower.fillAmount -= 0.0005f;
                if (truckPower.fillAmount == 0)
                {
                    // Clearing the flag stops further draining, so the game-over call runs only
                    // once.
                    under_water = false;
                    warning_message.SetActive(false);
                    gc.GameOverMessage(3);
                }
            }
        }
	}
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "underWater")
        {
            Debug.Log("Sinking");
            Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.height = 2;
            Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.distance = 9;
            waterParticles.SetActive(true);
            RenderSettings.fog = true;
            under_water = true;
            Debug.Log("fallen");
            warning_message.SetActive(true);
        }
        if (col.gameObject.tag == "Vehicle")
        {
            under_water = true;
            Debug.Log("fallen");
        }
        
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "underWater")
        {
            Debug.Log("saved");
            Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.height = 4;
            Camera.main.GetComponent<VehicleCameraController>().smoothFollowSettings.distance = 15;
            waterParticles.SetActive(false);
            RenderSettings.fog = false;
            under_water = false;
            warning_message.SetActive(false);
            Debug.Log("time = " + time);
        }
        if (col.gameObject.tag == "Vehicle")
        {
            under_water = false;
            Debug.Log("time = " + time);
        }
    }
}
