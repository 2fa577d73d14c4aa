/*
 * Runs the main menu. On start it shows the sound button's state from the "sound" preference,
 * shows ads when enabled, and counts visits for the rate-us dialog. It then polls every frame to
 * hide the remove-ads button and to pause or resume every audio source the scene had at start.
 * Buttons open dialogs and links, open the control picker, or load the next scene. sound_control
 * only writes the preference and the sprite; Update applies the change on the following frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuScene : MonoBehaviour 
{
	public AudioClip Click;
	AndroidJavaClass exitClass;
	AndroidJavaObject exitClassObject; 
	public GameObject rateUsDialoge;
	public GameObject exitDialogue;
	public GameObject logo;
	public GameObject sound_button;
	public Sprite sound_sprite,mute_sprite;
	bool isDisable = false , isMute = false;
	/// <summary>
	/// Static flags that outlive this scene; nothing in this class sets them.
	/// </summary>
	public static bool isBeginnerMode = false,isAdvanceMode = false;
	public GameObject remove_button , control_setting;
	AudioSource[] audio_source;
	// Use this for initialization
	void Start () 
	{
		// Restores normal time flow, whatever value an earlier scene left it at.
		Time.timeScale=1;
		audio_source = FindObjectsOfType< AudioSource>() ;
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			sound_button.GetComponent<Image>().sprite = mute_sprite;
			isMute = true;
		}
		else
		{
			sound_button.GetComponent<Image>().sprite = sound_sprite;
		}
		if (PluginsInitialization.isPluginInitialized && (!PluginsInitialization.isRemoveAds)) {
			ConsoliAds.Instance.ShowInterstitial (0);
			ConsoliAds.Instance.ShowBanner (0);
		}
		isDisable = false;
		// Incremented before ShowDailoge reads it, so a first visit stores 1 and shows nothing.
		PlayerPrefs.SetInt("rateus", PlayerPrefs.GetInt("rateus") + 1);
		ShowDailoge();
	}

	void ShowDailoge()
	{
		// Start counts each visit in "rateus". Only a stored value of 2 passes this range, so every
		// second visit shows the dialog; the counter is reset to 0 when it is shown.
		if(PlayerPrefs.GetInt("rateus") > 1 && PlayerPrefs.GetInt("rateus") < 3)
		{
			rateUsDialoge.SetActive(true);
			PlayerPrefs.SetInt("rateus",0);
			isDisable  = true;
			logo.SetActive(false);
		}
		else if(PlayerPrefs.GetInt("rateus") == 2)
			PlayerPrefs.SetInt("rateus",0);
	}

	// Update is called once per frame
	void Update () 
	{
		// Checked every frame, so a purchase made while the menu is open hides the button without
		// a reload.
		if(PlayerPrefs.GetInt("RemoveAds") == 1)
			remove_button.SetActive(false);
		// Applies the mute preference each frame; this is how a toggle in sound_control takes
		// effect.
		if(PlayerPrefs.GetInt("sound") == 1)
		{
			for (int i = 0; i < audio_source.Length; i++)
			{
				audio_source[i].Pause();
			}
		}
		else
		{
			for (int i = 0; i < audio_source.Length; i++)
			{
				audio_source[i].UnPause();
			}
		}
	}
	public void ExitPanelActive()
	{
		Debug.Log("Exit Panel");
		exitDialogue.SetActive(true);
		if (PluginsInitialization.isPluginInitialized && (!PluginsInitialization.isRemoveAds)) {
			ConsoliAds.Instance.ShowInterstitial (5);
		} 
	}
	public void exitYes()
	{
		Application.Quit();
	}
	
	public void exitNo()
	{
		exitDialogue.SetActive(false);
	}

	public void moreApps()
	{
		GetComponent<AudioSource>().PlayOneShot(Click);
		Application.OpenURL(ConsoliAds.Instance.MoreFunURL());
	}
	
	public void feedBack()
	{
		GetComponent<AudioSource>().PlayOneShot(Click);
	}
	
	public void playButton()
	{

		GetComponent<AudioSource>().PlayOneShot(Click);

		Application.LoadLevel(Application.loadedLevel + 1);
	}
	
	public void dismissButton()
	{
		rateUsDialoge.SetActive(false);
		GetComponent<AudioSource>().PlayOneShot(Click);
		logo.SetActive(true);
		GetComponent<AudioSource>().PlayOneShot(Click);
	}
	
	public void ratusButton()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		GetComponent<AudioSource>().PlayOneShot(Click);
		Application.OpenURL(ConsoliAds.Instance.RateUsURL());
		
	}

	public void controlSettings()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		GetComponent<AudioSource>().PlayOneShot(Click);
		control_setting.SetActive(true);
	}

	public void crossButton()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		GetComponent<AudioSource>().PlayOneShot(Click);
		control_setting.SetActive(false);
	}

	public void changingContols(int controlNo)
	{
		Debug.Log("Changing Controls "+controlNo);
		// Read back by TruckInputController.GetControls: 1 selects tilt, 2 selects buttons, and
		// any other value selects steering.
		PlayerPrefs.SetInt("controls",controlNo);
		control_setting.SetActive(false);
	}

	/// <summary>
	/// Flips the stored value between 0 (sound on) and 1 (muted). From Start onward, isMute mirrors
	/// the stored value.
	/// </summary>
	public void sound_control()
	{
		if(isMute == true)
		{
			PlayerPrefs.SetInt("sound",0);
			sound_button.GetComponent<Image>().sprite = sound_sprite;
			isMute = false;
		}
		else
		{
			PlayerPrefs.SetInt("sound",1);
			sound_button.GetComponent<Image>().sprite = mute_sprite;
			isMute = true;

		}

	}
	public void OpenGameLinks(string _gamelink)
	{
		Application.OpenURL(_gamelink);
		
	}

}
