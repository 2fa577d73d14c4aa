/*
 * Lets the player choose free or carrier mode before moving on. The choice is held in the static
 * isFreeMode, and nextButton either jumps straight to build index 5 for free mode or steps to the
 * following scene. A rewarded-video placement is loaded on wake, and once it is watched its button
 * is hidden.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour 
{
	/// <summary>
	/// Static, so the last choice carries into later scenes and into the next visit here.
	/// </summary>
	public static bool isFreeMode = false;
	public AudioClip button_click;
	public GameObject loading,RVBtn ;
	public AudioSource audio_source; 
	// Use this for initialization
	void Awake () {
		if (PluginsInitialization.isPluginInitialized)
		{
			ConsoliAds.Instance.LoadRewarded(2);
		}
	}
	void Start () {
		// sound_control writes to this field on the next line, so it must be assigned first.
		audio_source = Camera.main.GetComponent<AudioSource>();
		sound_control();
		if (PluginsInitialization.isPluginInitialized && (!PluginsInitialization.isRemoveAds))
		{
			ConsoliAds.Instance.ShowInterstitial(2);
		}
	}
	void OnEnable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent += OnSuccess;
	}

	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= OnSuccess;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void buttonAnim(GameObject obj)
	{
		obj.GetComponent<Animation>().Play("imageRot");
	}
	public void freeModeButton()
	{
		isFreeMode = true;
		if(PlayerPrefs.GetInt("sound") == 0)
		Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
	}
	public void carrierModeButton()
	{
		isFreeMode = false;
		if(PlayerPrefs.GetInt("sound") == 0)
		Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
	}
	public void backButton()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
		Application.LoadLevel(Application.loadedLevel-1);
	}
	public void nextButton()
	{
		Camera.main.GetComponent<AudioSource>().PlayOneShot(button_click);
		// Free mode skips any scenes between this one and build index 5, and only this path shows
		// the loading panel.
		if(isFreeMode)
		{
			loading.SetActive(true);
			Application.LoadLevel(5);
		}
		else
		{
			Application.LoadLevel(Application.loadedLevel+1);
		}
	}


	public void sound_control()
	{
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			audio_source.mute = true;
			
		}
		else
		{
			audio_source.mute = false;
		}
	}

	public void Watch()
	{
		if (PluginsInitialization.isPluginInitialized)
		{
			// Cleared first, as TruckSelection.Watch does, so an earlier reward does not block this one.
			PluginsInitialization.isRewarded = false;
			ConsoliAds.Instance.ShowRewardedVideo(2);
		}
		else
		{
			ConsoliAds.Instance.LoadRewarded(2);
		}
	}

	public void OnSuccess()
	{
		// Acts only on the first completion after Watch clears the shared flag, so the button is
		// hidden once per viewing.
		if(!PluginsInitialization.isRewarded)
		{
			RVBtn.SetActive(false);
			PluginsInitialization.isRewarded = true;
		}
	}
}
