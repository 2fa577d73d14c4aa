/*
 * Activates the level object for the current play on scene start, taking the saved zero-based
 * currentLevel after a restart or Next, or else converting the one-based menu selection and saving
 * it.
 */
using UnityEngine;
using EVP;


public class Level_Manager : MonoBehaviour {
    [HideInInspector]public int Play_level;

    
    public GameObject[] User_Cars;
    public GameObject[] levels;


    public GameObject button_Steer;

    int current_level;
    
    private void Awake()
    {
        
        PlayerPrefs.SetInt("ShouldShowAd", 1);
    }



    
    public void Start()
    {
        Debug.Log("Level Selected in GP"+ LevelSelectionSceneScriptLatest.levelselected);
        
        if (GameController.isRestartButton)
        {
            current_level = PlayerPrefs.GetInt("currentLevel"); 
            activatingLevels(current_level);
            GameController.isRestartButton = false;
            Debug.Log("from level restart and next");
        }
        else
        {
            Play_level = LevelSelectionSceneScriptLatest.levelselected;
            // Selection 3 becomes index 2, which is saved as currentLevel.
            current_level = Play_level - 1;
            PlayerPrefs.SetInt("currentLevel", current_level);
            activatingLevels(current_level);
        }
        
    }
    void  shiftControlsforLevel(int j){
        
       
    }

    public void activatingLevels(int index)
    {

        Play_level = index;

        // Levels before index are hidden and the loop stops at index, so later levels keep their
        // scene state; index 2 of 5 hides 0 and 1 and shows 2.
        for(int j=0;j<levels.Length;j++){
            if(j==Play_level){ 
                levels[j].SetActive(true);
                break;
            }
            else {
                levels[j].SetActive(false);
            }
        }

        
        shiftControlsforLevel(index);
    }


    public void activatingPlayerCars(int index)
    {
        
    }



}
