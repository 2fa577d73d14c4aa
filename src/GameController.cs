/*
 * Runs one level's in-game flow: it activates the chosen truck, applies the stored sound setting,
 * and drives the pause, mission, time-up, failure and completion dialogues. GameOverMessage starts
 * a coroutine that waits briefly, fills the result dialogue, updates saved score and level
 * progress, then freezes time with Time.timeScale = 0. The button handlers undo that freeze before
 * reloading the scene or returning to the menu. Restart and Next set the static isRestartButton
 * flag so that Level_Manager, on the reloaded scene, reads the saved currentLevel instead of the
 * menu selection. Most ad calls are guarded by the plugin's initialization flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public static bool isPaused = false;
    /// <summary>
    /// Set by GameOverMessage and cleared in Start, so it is reset each time the scene loads.
    /// </summary>
    public static bool isGameover;
    public static int[] timePerLevel;

    Level_Manager level_manager;

    public int missionDialogueNo;
    public GameObject Pausebutton;
    public GameObject PauseDialoge;
    public GameObject Gamedialoge;
    public GameObject ResumeButton;
    public GameObject MainMenu;
    public GameObject Restart;
    public GameObject Nextbutton;
    public GameObject RestartGameDailog;
    public GameObject Mainmenudialog;
    public GameObject missionDialoug;
    public GameObject missionOkBtn;
    public Sprite timesUp;
    public Sprite gameOver;
    public Sprite levelComplete;
    public Text MoneyScore;
    public Text TimeScore;
    public AudioClip TouchSound;
    public AudioClip Fail;
    public AudioClip Win;
    public GameObject rewindDialogue;
    public GameObject times_up_text;

    AudioListener audioListener;

    SpriteRenderer spriteRenderer;

    public Sprite[] missions;
    [Space(10)]
    bool isRewindVideo;
    public GameObject[] trucks;
    public TimeSystem time_system;

    
    public GameObject gameEndDialogue;
    AudioSource[] audio_source;
    int score;
    public GameObject RewardedVideoBtn;
    public GameObject RemoveAdsBtn;


    /// <summary>
    /// Checked every frame, so the remove-ads button hides as soon as the RemoveAds preference
    /// turns 1, even while a frozen result dialogue is open.
    /// </summary>
    void Update()
    {
        if(PlayerPrefs.GetInt("RemoveAds") == 1)
        {
            RemoveAdsBtn.SetActive(false);
        }
    }


    /// <summary>
    /// Static so it survives Application.LoadLevel; Level_Manager.Start reads it to reuse the saved
    /// currentLevel and then clears it.
    /// </summary>
    public static bool isRestartButton = false;
    private void Awake()
    {
        int n = TruckSelection.selected_truck;

        // Only the truck whose index equals the selection is activated; the others keep their
        // scene state, and an out-of-range selection activates none.
        for (int a = 0; a < trucks.Length; a++)
        {
            if (n == a)
            {
                trucks[n].SetActive(true);
            }
        }
        // Runs after the truck is activated so its sources are included, since FindObjectsOfType
        // returns only active objects; a sound value of 1 pauses them all, any other value
        // unpauses them.
        audio_source = FindObjectsOfType<AudioSource>();
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            for (int a = 0; a < audio_source.Length; a++)
            {
                audio_source[a].Pause();
            }
        }
        else
        {
            for (int a = 0; a < audio_source.Length; a++)
            {
                audio_source[a].UnPause();
            }
        }

        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.LoadRewarded(5);
        }
    }
    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<AudioSource>().volume = 0;
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.HideBanner();
        }
        // Time.timeScale is global and keeps its value across scene loads, so a level reloaded
        // from a frozen dialogue must reset it here.
        Time.timeScale = 1;
       
        isGameover = false;

        audioListener = GameObject.Find("Main Camera").GetComponent<AudioListener>();

        
        level_manager = GameObject.Find("LevelManager").GetComponent<Level_Manager>();
    }

    private void OnEnable()
    {
        // Paired with OnDisable so a controller from a previous scene load is no longer called
        // when a rewarded video completes.
        ConsoliAds.onRewardedVideoAdCompletedEvent += OnSuccess;
    }
    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= OnSuccess;
    }


    void GamePause()
    {
        PauseDialoge.SetActive(true);
        // Freezing time halts physics and scaled timers until ResumeGame sets it back to 1.
        Time.timeScale = 0;
        isPaused = true;
        if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
        {
            ConsoliAds.Instance.ShowInterstitial(3);
        }
    }


    public void RateUS()
    {
        Application.OpenURL(ConsoliAds.Instance.RateUsURL());
    }

    void NextButton()
    {
        Debug.Log("form new next button");

        // Play_level is the zero-based index set by activatingLevels; for example, from index 2
        // Next saves currentLevel 3 and selection 4, then reloads this scene.
        int next_level = level_manager.Play_level+1;
        Debug.Log("next Level = " + next_level);
        PlayerPrefs.SetInt("currentLevel", next_level);
        // ScoreCalculate reads the one-based selection, so it follows the level that Next plays.
        LevelSelectionSceneScriptLatest.levelselected = next_level + 1;
        
        // Must be set before the reload so Level_Manager uses currentLevel instead of the
        // selection.
        isRestartButton = true;
        Application.LoadLevel(Application.loadedLevel);
    }

    void MainMenuDialoge()
    {
        
        Time.timeScale = 1;

        Application.LoadLevel(1);
    }
    void ResumeGame()
    {
        PauseDialoge.SetActive(false);
        Time.timeScale = 1;
        isPaused = false;

    }

    /// <summary>
    /// Message 1 is time up, 2 completion and 3 failure; other values do nothing. Each starts its
    /// coroutine before setting isGameover, which is still set in the same frame because the
    /// coroutine first waits.
    /// </summary>
    public void GameOverMessage(int message)
    {
        if (message == 1)
        {
            StartCoroutine(TimesUp());
            isGameover = true;
            GetComponent<AudioSource>().PlayOneShot(Fail);
            if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
            {
                ConsoliAds.Instance.ShowInterstitial(4);
            }
        }
        
        if (message == 2)
        {
            StartCoroutine(GameComplete());
            isGameover = true;
            GetComponent<AudioSource>().PlayOneShot(Win);
            if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
            {
                ConsoliAds.Instance.ShowInterstitial(4);
            }
        }

        if (message == 3)
        {
            StartCoroutine(gameFailed());
            isGameover = true;
            GetComponent<AudioSource>().PlayOneShot(Fail);

            if (PluginsInitialization.isPluginInitialized && !PluginsInitialization.isRemoveAds)
            {
                ConsoliAds.Instance.ShowInterstitial(4);
                

            }

        }
    }

    /// <summary>
    /// Shows the stored Score without adding to it and offers the rewarded video, whose completion
    /// runs OnSuccess to close the dialogue and reset the timer.
    /// </summary>
    IEnumerator TimesUp()
    {
        yield return new WaitForSeconds(1);
        Debug.Log("times Up");

        Gamedialoge.SetActive(true);
        Gamedialoge.GetComponent<Image>().sprite = timesUp;
        Nextbutton.SetActive(false);
        RewardedVideoBtn.SetActive(true);
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            RemoveAdsBtn.SetActive(true);
        }
        timeCalc();
        MoneyScore.gameObject.SetActive(true);
        MoneyScore.text = PlayerPrefs.GetInt("Score").ToString();
        Time.timeScale = 0;
    }
    void timeCalc()
    {
        float t = Time.timeSinceLevelLoad;
        // Casts before dividing, so 125.7 seconds gives 125, which formats as 02:05.
        int minutes = (int)t / 60;
        int seconds = (int)t % 60;
        string timeText = string.Format("{0:00}:{1:00}", minutes, seconds);
        TimeScore.gameObject.SetActive(true);
        TimeScore.text = timeText;
    }

    IEnumerator GameComplete()
    {

        yield return new WaitForSeconds(2);
       
        int curr_level = PlayerPrefs.GetInt("currentLevel");
        

        // currentLevel is zero-based, so indices 0 to 8 show the level-complete dialogue and index
        // 9 onward the end-of-game dialogue.
        if (curr_level < 9)
        {
            Gamedialoge.SetActive(true);
            Gamedialoge.GetComponent<Image>().sprite = levelComplete;
            if (PlayerPrefs.GetInt("RemoveAds") == 0)
            {
                RemoveAdsBtn.SetActive(true);
            }
        }
        else
        {
            gameEndDialogue.SetActive(true);
        }
        // ScoreCalculate adds the level's reward to the saved Score, so this line must run once
        // per completion.
        MoneyScore.text = ScoreCalculate().ToString();
        // Unlocks one more level only when the completed level is the newest open one; for example,
        // levels 3 and currentLevel 3 give levels 4, while a replay at currentLevel 2 leaves it.
        if(PlayerPrefs.GetInt("levels") < (PlayerPrefs.GetInt("currentLevel")+1))
        {
            PlayerPrefs.SetInt("levels", (PlayerPrefs.GetInt("levels")+1));
        }
        if (curr_level < 10)
        {
             Nextbutton.SetActive(true);
        }
        else
        {
             Nextbutton.SetActive(false);
        }
        MoneyScore.gameObject.SetActive(true);
        
        timeCalc();

        // Pauses the sources found in Awake, then freezes time until a button restarts, continues
        // or leaves.
        for (int a = 0; a < audio_source.Length; a++)
        {
            audio_source[a].Pause();
        }
        Time.timeScale = 0;
    }
    /// <summary>
    /// Shows the saved currentCash rather than Score, and, unlike TimesUp, offers no rewarded
    /// video.
    /// </summary>
    IEnumerator gameFailed()
    {
        yield return new WaitForSeconds(1);
        Gamedialoge.SetActive(true);
        Gamedialoge.GetComponent<Image>().sprite = gameOver;
        Nextbutton.SetActive(false);
        MoneyScore.gameObject.SetActive(true);
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            RemoveAdsBtn.SetActive(true);
        }
        timeCalc();
        MoneyScore.text = PlayerPrefs.GetInt("currentCash").ToString();
        for (int a = 0; a < audio_source.Length; a++)
        {
            audio_source[a].Pause();
        }
        Time.timeScale = 0;

    }
    
    void calcScore(int n)
    {
        Debug.Log("n = " + n);
        
    }
    /// <summary>
    /// Reads the one-based selection: 1 to 5 add 10000 times the level, any other value adds 15000.
    /// For example, Score 5000 at selection 3 saves and returns 35000.
    /// </summary>
    int ScoreCalculate()
    {
        int score;
         Debug.Log("Level = " + LevelSelectionSceneScriptLatest.levelselected);
        if (LevelSelectionSceneScriptLatest.levelselected == 1)
        {
            
            score  = PlayerPrefs.GetInt("Score") + 10000;
            PlayerPrefs.SetInt("Score", score);
        }
        else if(LevelSelectionSceneScriptLatest.levelselected == 2)
        {

            score = PlayerPrefs.GetInt("Score") + 20000;
            PlayerPrefs.SetInt("Score", score);
        }
        else if (LevelSelectionSceneScriptLatest.levelselected == 3)
        {

            score = PlayerPrefs.GetInt("Score") + 30000;
            PlayerPrefs.SetInt("Score", score);
        }
        else if (LevelSelectionSceneScriptLatest.levelselected == 4)
        {

            score = PlayerPrefs.GetInt("Score") + 40000;
            PlayerPrefs.SetInt("Score", score);
        }
        else if (LevelSelectionSceneScriptLatest.levelselected == 5)
        {

            score = PlayerPrefs.GetInt("Score") + 50000;
            PlayerPrefs.SetInt("Score", score);
        }
        else
        {

            score = PlayerPrefs.GetInt("Score") + 15000;
            PlayerPrefs.SetInt("Score", score);
        }

        return score;
    }

    /// <summary>
    /// Missions 1 and 2 show missions[0] or missions[1] and freeze time; any other number still
    /// stops the music, sets isPaused and hides the pause button.
    /// </summary>
    public void ShowDialoge(int missionNumber)
    {
        GetComponent<AudioSource>().Stop();

        isPaused = true;
        Pausebutton.SetActive(false);

        switch (missionNumber)
        {
            case 1:

                missionDialoug.SetActive(true);
                missionDialoug.GetComponent<Image>().sprite = missions[0];
                Time.timeScale = 0;

                break;

            case 2:
                missionDialoug.SetActive(true);
                missionDialoug.GetComponent<Image>().sprite = missions[1];
                Time.timeScale = 0;
                break;


        }
    }

    public void nextClickTaskComplete()
    {
        
        Gamedialoge.SetActive(false);
        Time.timeScale = 1;
        Pausebutton.SetActive(true);
        NextButton();
    }

    public void restartButtonClickTaskComplete()
    {
      
        Gamedialoge.SetActive(false);
        // A sound value of 0 is the setting that plays the touch sound, matching Awake, where 1
        // pauses the sources.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            GetComponent<AudioSource>().PlayOneShot(TouchSound);
        }
        RestartGame();
    }

    void RestartGame()
    {
        Time.timeScale = 1;
        PauseDialoge.SetActive(false);
        int current_level = PlayerPrefs.GetInt("currentLevel");
        Debug.Log("REstart GAme "+ current_level);
        Debug.Log("current Level = " + current_level);
        isRestartButton = true;
        Application.LoadLevel(Application.loadedLevel);
    }

    public void menuButtonTaskComplete()
    {
        
        GetComponent<AudioSource>().PlayOneShot(TouchSound);
        MainMenuDialoge();
    }


    public void restartButtonPause()
    {
        


        RestartGame();
       

        GetComponent<AudioSource>().PlayOneShot(TouchSound);
    }

    public void resumeButton()
    {
        
        ResumeGame();
        // Reapplies the sound setting because pauseButtonClick paused every source regardless of
        // it.
        if (PlayerPrefs.GetInt("sound") == 1)
        {
            for (int a = 0; a < audio_source.Length; a++)
            {
                audio_source[a].Pause();
            }
        }
        else
        {
            for (int a = 0; a < audio_source.Length; a++)
            {
                audio_source[a].UnPause();
            }
        }
    }

    public void menuPauseDialogue()
    {
       
       
        MainMenuDialoge();
       
        GetComponent<AudioSource>().PlayOneShot(TouchSound);
    }

    public void pauseButtonClick()
    {
        GamePause();
        for (int a = 0; a < audio_source.Length;a++)
        {
            audio_source[a].Pause();
        }
    }

    /// <summary>
    /// Undoes ShowDialoge: Play restarts the music that ShowDialoge stopped, and time and the pause
    /// button return.
    /// </summary>
    public void missionOkButton()
    {
        GetComponent<AudioSource>().Play();
        Pausebutton.SetActive(true);
        Time.timeScale = 1;
        missionDialoug.SetActive(false);
        isPaused = false;
        GetComponent<AudioSource>().PlayOneShot(TouchSound);
    }

    public void otherGames(string url)
    {
        Application.OpenURL(url);
    }
    /// <summary>
    /// Shows the rewarded video once the plugin is initialized; otherwise it only requests a load
    /// and shows nothing.
    /// </summary>
    public void Watch()
    {
        if (PluginsInitialization.isPluginInitialized)
        {
            ConsoliAds.Instance.ShowRewardedVideo(5);
        }
        else
        {
            ConsoliAds.Instance.LoadRewarded(5);
        }
    }
    /// <summary>
    /// Closes the result dialogue and unfreezes time, then resets the level timer through
    /// time_system; the scene is not reloaded.
    /// </summary>
    public void OnSuccess()
    {
        Gamedialoge.SetActive(false);
        Time.timeScale = 1;

        time_system.ResetTime();

    }
}
