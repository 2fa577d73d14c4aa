/*
 * Runs the level picker. It reads the unlocked count from the "levels" preference, and each level
 * button press shows that level's picture and then does one of three things: enables the select
 * button, offers a rewarded video for the next locked level, or shows a lock. The chosen
 * zero-based index is kept in the static levelselected, and SelectBtnClick makes it one-based
 * before loading the next scene. A completed rewarded video arrives through the event subscribed
 * in OnEnable; it unlocks the offered level and raises the stored count. A "sound" preference of 1
 * means muted throughout.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelSelectionSceneScriptLatest : MonoBehaviour
{
	int totalLevels = 10;
	int selectedLevel = 1;
	public AudioClip sound_touch;
	RaycastHit hit;

	public GameObject[] LevelPictures;
	public GameObject levelLockedDialogue;
	public GameObject[] Locks, Videos;

	public GameObject Backbutton, selectButton, loading, levelObj;
	/// <summary>
	/// Static, so it outlives this scene. It holds a zero-based index until SelectBtnClick
	/// increments it.
	/// </summary>
	public static int levelselected = 1;
    public Sprite[] LevelRefrence;
	int unlockedLevels;
	bool IsShowLevelLockDialogue = false;
	AudioSource[] audio_source;
    public Text level_text;

    /// <summary>
    /// Zero-based index of the level currently offered behind a rewarded video; OnSuccess unlocks
    /// this one.
    /// </summary>
    int WatchNum;
    void Awake()
    {
        WatchNum = 0;
        if (PluginsInitialization.isPluginInitialized) {
			ConsoliAds.Instance.LoadRewarded(1);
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

    // Use this for initialization
    void Start () 
	{
		unlockedLevels = PlayerPrefs.GetInt("levels");
        // Must come after unlockedLevels is read, because this first press compares against it to
        // decide how Level 1 is shown.
        levelButtonPressed(1);
		Debug.Log("PlayerPrefs Value "+unlockedLevels);
		audio_source = FindObjectsOfType<AudioSource>() ;
		// Applies the mute preference only to the audio sources that exist in the scene at this
		// moment.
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
		if (PluginsInitialization.isPluginInitialized && (!PluginsInitialization.isRemoveAds)) {
			ConsoliAds.Instance.ShowInterstitial (1);
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
		if(Input.GetMouseButtonDown(0) && Physics.Raycast(ray, out hit))
		{
			
			for (int i = 0; i < LevelPictures.Length; i++ )
			{
				if (hit.collider.gameObject == LevelPictures[i])
				{
				}
			}
		}
	}
	public void sound_click()
	{
		GetComponent<AudioSource>().PlayOneShot(sound_touch);
	}
	public void LevelLockDisplay(int firstLock)
	{
		Debug.Log("Sam Carter ");
		// Shows every lock from index firstLock to the end and leaves lower indexes as they are.
		for(int count = firstLock ; count < Locks.Length ; count++)
		{
			Locks[count].SetActive(true);
		}
	}
	IEnumerator WaitForLevel()
	{
		yield return new WaitForSeconds(0.5f);
		Application.LoadLevel(Application.loadedLevel -1);
	}
	public void BackBtnClick()
	{
		if(PlayerPrefs.GetInt("sound") == 0)
		GetComponent<AudioSource>().PlayOneShot(sound_touch);
        StartCoroutine(WaitForLevel());
	}
	public void levelButtonPressed(int levelNo)
	{
        int limit = 0;
		// Buttons pass one-based numbers; from here on, levelNo indexes LevelRefrence, Locks and
		// Videos directly.
		levelNo--;
        levelObj.GetComponent<Image>().sprite = LevelRefrence[levelNo];
        // Example: with unlockedLevels 2, limit is 3, so indexes 0 to 2 are playable, index 3
        // (Level 4) offers a video, and higher ones stay locked. With 9 or more unlocked, limit
        // stays 0 and no video is offered; the limit != 0 test stops index 0 from matching that 0.
        if (unlockedLevels < 9)
        {
            limit = unlockedLevels + 1;
	    }
        if (levelNo <= unlockedLevels)
        {
            LockVideoImagesDisable();
            selectButton.SetActive(true);
            Locks[levelNo].SetActive(false);
            Videos[levelNo].SetActive(false);
            levelselected = levelNo;
        }
        else if (levelNo == limit && limit != 0)
        {
            LockVideoImagesDisable();
            Locks[levelNo].SetActive(false);
            Videos[levelNo].SetActive(true);
            selectButton.SetActive(false);

            WatchNum = levelNo;
        }
        else
        {
            LockVideoImagesDisable();
            Videos[levelNo].SetActive(false);
            Locks[levelNo].SetActive(true);
            selectButton.SetActive(false);
        }
        // Shown one-based again for the player.
        level_text.text = "Level " + (levelNo + 1).ToString();

        if (PlayerPrefs.GetInt("sound") == 0)
        GetComponent<AudioSource>().PlayOneShot(sound_touch);

    }

    public void LockVideoImagesDisable()
    {
        // Indexes Videos with the length of Locks, so both arrays need at least as many entries.
        for (int i = 0; i < Locks.Length; i++)
        {
            Locks[i].SetActive(false);
            Videos[i].SetActive(false);
        }
    }
	public void buttonAnim(GameObject obj)
	{
		obj.GetComponent<Animation>().Play("imageRot");
	}
	public void SelectBtnClick()
	{
		loading.SetActive(true);
		Debug.Log("level selected = "+levelselected);
		// Turns the stored zero-based index into a one-based level number before the scene change.
		levelselected++;
		StartCoroutine(WaitForNewLevel());
		sound_click();
		
	}
	IEnumerator WaitForNewLevel()
	{
		// The one-second delay lets the loading panel and click sound appear before the next build
		// index loads.
		yield return new WaitForSeconds(1f);
		Application.LoadLevel(Application.loadedLevel+1);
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
		// Later completion events change nothing until Watch clears the shared
		// PluginsInitialization.isRewarded again.
		if(!PluginsInitialization.isRewarded)
		{
			levelselected = WatchNum;
			LockVideoImagesDisable();
			selectButton.SetActive(true);
			// The unlock is written to the preference at once, so it survives leaving the scene.
			// The local count is reread so that later presses treat the level as playable.
			PlayerPrefs.SetInt("levels",PlayerPrefs.GetInt("levels")+1);
			unlockedLevels=PlayerPrefs.GetInt("levels");
			PluginsInitialization.isRewarded = true;
		}
	}
}
