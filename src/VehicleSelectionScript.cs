/*
 * Steps through a row of vehicles and their matching specification panels, showing one pair at a
 * time. CurrentVehicle is the shared index: the arrow handlers move it by one, Update hides
 * whichever arrow would step past either end, and the select button saves the index under
 * "Vehicle" before loading the next scene.
 */
using UnityEngine;

public class VehicleSelectionScript : MonoBehaviour {

    int CurrentVehicle;
    public int TotalVehicles;
    public GameObject[] Vehicles;
    public GameObject[] Specifications;
    public GameObject LeftArrow;
    public GameObject RightArrow;
    public AudioClip ClickSound;

    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        if (CurrentVehicle == 0)
            LeftArrow.SetActive(false);
        else
            LeftArrow.SetActive(true);

        // With TotalVehicles 3, index 2 gives 3 >= 3, so the right arrow is hidden; TotalVehicles
        // needs to match the array lengths.
        if (CurrentVehicle + 1 >= TotalVehicles)
            RightArrow.SetActive(false);
        else
            RightArrow.SetActive(true);
    }

    public void sound_click()
    {
        this.GetComponent<AudioSource>().PlayOneShot(ClickSound);
    }

    public void RightArrowClick()
    {
        // Vehicles and Specifications are paired by index, so both arrays need at least
        // TotalVehicles entries.
        Vehicles[CurrentVehicle].SetActive(false);
        Vehicles[CurrentVehicle+1].SetActive(true);
        Specifications[CurrentVehicle].SetActive(false);
        Specifications[CurrentVehicle + 1].SetActive(true);
        CurrentVehicle++;
        sound_click();
    }

    public void LeftArrowClick()
    {
        Vehicles[CurrentVehicle].SetActive(false);
        Vehicles[CurrentVehicle - 1].SetActive(true);
        Specifications[CurrentVehicle].SetActive(false);
        Specifications[CurrentVehicle - 1].SetActive(true);
        CurrentVehicle--;
        sound_click();
    }

    public void SelectBtnClick()
    {
        // Saved before the scene change, so the next scene can read the chosen index.
        PlayerPrefs.SetInt("Vehicle", CurrentVehicle);
        PlayerPrefs.Save();
        Application.LoadLevel(Application.loadedLevel + 1);
        sound_click();
    }

    public void BackBtnClick()
    {
        Application.LoadLevel(Application.loadedLevel - 1);
        sound_click();
    }
}
