/*
 * Runs the truck selection screen. One truck and its specs are shown at a time, chosen by
 * truck_counter, and Next and Prev wrap over indexes 0 to 3. The saved unlockTrucks value decides
 * whether the shown truck offers select or buy, and buying spends the saved Score. Selecting
 * stores the index in the static selected_truck and loads the next scene. A rewarded video can add
 * 3000 to Score through a handler that is subscribed while the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TruckSelection : MonoBehaviour
{
	
	public GameObject[] trucks;
	public GameObject[] truck_specs;
	/// <summary>
	/// This is static, so the index can still be read after selectButton loads the next scene.
	/// </summary>
	public static int selected_truck;
	private int truck_counter;
	private int total_trucks;
	public GameObject buyButton;
	public GameObject lockButton;
	public GameObject selectNextButton;
	public Text current_cash;
	public Text truckPrice;
	public GameObject locks;
	private int lock_length;
	private int[] truck_price;

	public AudioClip button_sound;
	private AudioSource[] audio_source;

	void Awake(){
		if (PluginsInitialization.isPluginInitialized) {
			// Rewarded slot 2 is preloaded only when the plugin reports it is initialized, and
			// Watch shows the same slot.
			ConsoliAds.Instance.LoadRewarded (2);

		}
	}
	void Start ()
	{
		total_trucks = trucks.Length;
		truck_counter = 0;
		lock_length = locks.transform.childCount;
		if(PlayerPrefs.HasKey("unlockTrucks")){
			Debug.Log("its ok already exits");
		}else{
			// A first run stores 0, so only truck 0 starts as owned.
			PlayerPrefs.SetInt("unlockTrucks",0);
		}
		current_cash.text = PlayerPrefs.GetInt ("Score").ToString ();
		// Prices use the same indexes as trucks, so truck 1 costs 50000 and truck 3 costs 150000.
		truck_price = new int[]{ 0, 50000, 100000, 150000 };
		// Every AudioSource found at Start is collected, so sound_control can pause or resume them
		// together.
		audio_source = FindObjectsOfType<AudioSource> ();
		sound_control ();
		TruckPricing ();
	}
	void OnEnable ()
	{
		// Subscribing in OnEnable and removing in OnDisable keeps OnSuccess from running while
		// this object is disabled.
		ConsoliAds.onRewardedVideoAdCompletedEvent += OnSuccess;
	
	}
	void OnDisable ()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= OnSuccess;
	
	}
	// Update is called once per frame
	void Update ()
	{
	}
	public void TruckPricing ()
	{
		// This only switches the current truck on. NextBtn and PrevBtn call DisableSpecs first, so
		// the truck shown before is hidden.
		for (int i = 0; i < trucks.Length; i++) {
			if (i == truck_counter) {
				// "unlockTrucks" is the highest owned index, so every truck up to it shows the
				// select button. Every truck above it shows buy and lock.
				if(i <= PlayerPrefs.GetInt("unlockTrucks")){
					selectNextButton.SetActive(true);
						buyButton.SetActive(false);
						lockButton.SetActive(false);
				}else{
					selectNextButton.SetActive(false);
						buyButton.SetActive(true);
						lockButton.SetActive(true);
				}
				trucks [i].SetActive (true);
				truck_specs [i].SetActive (true);
				truckPrice.text = truck_price [i].ToString ();
			} 
		}		
	}

	public void DisableSpecs ()
	{
		for (int i = 0; i < truck_specs.Length; i++) {
			trucks [i].SetActive (false);
			truck_specs [i].SetActive (false);
		}		
	}

	public void NextBtn ()
	{
		// Next goes from 3 back to 0, and PrevBtn goes from 0 to 3.
		if (truck_counter == 3) {
			truck_counter = 0;
		} else {
			truck_counter += 1;
		}
		DisableSpecs ();
		TruckPricing ();
		// A saved sound value of 0 plays button sounds, while sound_control pauses every source
		// when the value is 1.
		if (PlayerPrefs.GetInt ("sound") == 0) {
			GetComponent<AudioSource> ().PlayOneShot (button_sound);
		}
	}

	public void PrevBtn ()
	{
		if (truck_counter == 0) {
			truck_counter = 3;
		} else {
			truck_counter -= 1;
		}
		DisableSpecs ();
		TruckPricing ();
		if (PlayerPrefs.GetInt ("sound") == 0) {
			GetComponent<AudioSource> ().PlayOneShot (button_sound);
		}
	}
	public void BuyTruck(){
		int price = truck_price [truck_counter];
		int score = PlayerPrefs.GetInt ("Score");
		// Buying makes the shown truck the highest owned one, and deducts its price, only if the
		// score covers it.
		if(score>=price){
			PlayerPrefs.SetInt("unlockTrucks",truck_counter);
			// For example, with a score of 120000 and truck 2 at 100000, unlockTrucks becomes 2,
			// Score becomes 20000, and the refresh shows select for trucks 0 to 2.
			PlayerPrefs.SetInt("Score",score-price);
			current_cash.text = PlayerPrefs.GetInt ("Score").ToString ();
			TruckPricing ();
		}
	}
	public void selectButton ()
	{
		selected_truck = truck_counter;
		if (PlayerPrefs.GetInt ("sound") == 0) {
			GetComponent<AudioSource> ().PlayOneShot (button_sound);
		}
		// This depends on build order: selection loads the next build index, and backButton loads
		// the previous one.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex + 1);
	}
	public void backButton ()
	{
		if (PlayerPrefs.GetInt ("sound") == 0) {
			GetComponent<AudioSource> ().PlayOneShot (button_sound);
		}
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex - 1);
	}

	public void sound_control ()
	{
		if (PlayerPrefs.GetInt ("sound") == 1) {
			for (int i = 0; i < audio_source.Length; i++) {
				audio_source [i].Pause ();
			}
		} else {
			for (int i = 0; i < audio_source.Length; i++) {
				audio_source [i].UnPause ();
			}

		}
	}
	public void Watch ()
	{
		if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.ShowRewardedVideo (2);
			// Clearing isRewarded lets OnSuccess pay out once.
			PluginsInitialization.isRewarded = false;
		}
	}
	public void OnSuccess ()
	{
		// Setting isRewarded back to true means later completion events before the next Watch add
		// nothing, so a score of 1000 becomes 4000 only once.
		if (!PluginsInitialization.isRewarded) {
			PlayerPrefs.SetInt ("Score", PlayerPrefs.GetInt ("Score") + 3000);
			current_cash.text = PlayerPrefs.GetInt ("Score").ToString ();
			PluginsInitialization.isRewarded = true;
		}
	}
}
