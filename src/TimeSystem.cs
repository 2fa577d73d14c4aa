/*
 * Counts down the level's time limit, shows it as mm:ss, and calls GameOverMessage(1) once when it
 * reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeSystem : MonoBehaviour {

	public Text timer;
	public float time;
	string timeFormat;
	public int secFormat;
	
	bool check;
	// Use this for initialization

	int [] time_array;

	GameController gc;
	void Start () {

		int currentLevel = PlayerPrefs.GetInt("currentLevel");
		Debug.Log("Current level "+currentLevel);
		// Indexed by the "currentLevel" preference, so that value must be from 0 to 10. Example:
		// 350 seconds shows as 05:50.
		time_array = new int[]{350,510,520,350,620,500,475,680,600,780,700};
		time = time_array[currentLevel];
		check = true;
		gc = GameObject.Find("GameController").GetComponent<GameController>();

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (check == true)
		{

			time -= Time.deltaTime;
			int minutes = (int)(time / 60);
			int seconds = (int)(time % 60);
			secFormat = seconds; 
			timeFormat = string.Format("{0:00}:{1:00}", minutes, seconds);
			timer.text = timeFormat;
			
			if (time <= 0)
			{

				gc.GameOverMessage(1);
				// Stops the countdown so the game-over call is not repeated; ResetTime restarts it
				// at 60 seconds.
				check = false;
			}
		}
	}
	
	public void ResetTime()
	{
		time = 60;
		check = true;
	}

}
