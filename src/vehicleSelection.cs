/*
 * Runs a car shop screen where the player pages through four cars, buys locked ones with saved
 * cash and picks one to drive. carCounter is the shared index into cars, carCost and repairCost.
 * The next and previous handlers move it by one, refresh the price texts and stat bars, and read
 * that car's "carNUnclock" PlayerPrefs flag to show either the lock image and buy button or the
 * next and boost buttons. buyButton spends "currentCash" and sets that flag, and nextScene records
 * the chosen car and its price before loading the following scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public class vehicleSelection : MonoBehaviour {
    
    /// <summary>
    /// Start activates none of these, so the scene has to begin with only cars[0] active for the
    /// display to match carCounter 0.
    /// </summary>
    public GameObject[] cars;
	public Text carCostText;
	public Text repairCostText;
	public Text currentCashText;
	public GameObject lockImage;
	public GameObject buy_Button;
	public GameObject next_button;
	public GameObject boost_Selection_Button;
	public GameObject allCars;
	public GameObject notEnoughCashDialogue;
	public static bool isCar0Lock, isCar1Lock, isCar2Lock, isCar3Lock;
	public Image carHealthBar;
	public Image carSpeed;
	public Image carControls;
	public Image carBrakes;

	private int[] carCost;
	private int[] repairCost;
	/// <summary>
	/// Index of the shown car, from 0 to cars.Length - 1; every price lookup uses it, so cars must
	/// not hold more entries than the four-element cost arrays.
	/// </summary>
	private int carCounter;

	/// <summary>
	/// Public copy of carCounter, set on each successful step by nextButton or previousButton; it
	/// stays 0 until the first step.
	/// </summary>
	[HideInInspector]
	public int cc;
    private void Start()
    {
		
		carCounter = 0;
		// A missing key and a stored 0 both read as 0, so either case gives the player 2000 to
		// start with.
		if (PlayerPrefs.GetInt ("currentCash", 0) == 0) {
			PlayerPrefs.SetInt ("currentCash", 2000);
		}

		currentCashText.text = PlayerPrefs.GetInt ("currentCash").ToString();

		// Prices are indexed by car position; buyButton reads them from here too.
		carCost = new int[]{ 1200, 3000, 16000, 28000 };

		// repairCost is only shown in repairCostText; car 2, for example, lists 16000 to buy and
		// 3000 to repair.
		repairCost = new int[]{ 300, 1000, 3000, 5000 };

        // The first car is shown first, so its unlock flag decides which set of objects is
        // visible; both branches show the same prices.
        if ( PlayerPrefs.GetInt("car0Unclock") == 1)
        {
            lockImage.SetActive(false);
            buy_Button.SetActive(false);
			next_button.SetActive(true);
			boost_Selection_Button.SetActive (true);
			carCostText.text = carCost [0].ToString ();
			repairCostText.text = repairCost [0].ToString ();
        }
        else
        {
            lockImage.SetActive(true);
            buy_Button.SetActive(true);
			next_button.SetActive(false);
			boost_Selection_Button.SetActive (false);
			carCostText.text = carCost [0].ToString ();
			repairCostText.text = repairCost [0].ToString ();
        }

		// carCounter was just set to 0, so this block always runs and fills the stat bars for the
		// first car.
		if (carCounter == 0) {
			carHealthBar.fillAmount = 0.3f;
			carSpeed.fillAmount = 0.7f;
			carControls.fillAmount = 0.8f;
			carBrakes.fillAmount = 0.9f;
		}
     
    }

    private void Update()
    {

      
    }

    public void nextButton() {
		// Stepping stops at the last car: with four cars, carCounter 3 fails 3 < 3 and the call
		// changes nothing.
		if (carCounter < cars.Length-1) {
			cars [carCounter].SetActive (false);
			carCounter++;
			cars [carCounter].SetActive (true);
			cc = carCounter;

			if (carCounter == 0) {
				carHealthBar.fillAmount = 0.3f;
				carSpeed.fillAmount = 0.7f;
				carControls.fillAmount = 0.3f;
				carBrakes.fillAmount = 0.9f;
			} else if (carCounter == 1) {
				carHealthBar.fillAmount = 0.7f;
				carSpeed.fillAmount = 0.3f;
				carControls.fillAmount = 0.5f;
				carBrakes.fillAmount = 0.5f;
			} else if (carCounter == 2) {
				carHealthBar.fillAmount = 0.3f;
				carSpeed.fillAmount = 0.7f;
				carControls.fillAmount = 0.8f;
				carBrakes.fillAmount = 0.9f;
			} else if (carCounter == 3) {
				carHealthBar.fillAmount = 0.8f;
				carSpeed.fillAmount = 0.3f;
				carControls.fillAmount = 0.5f;
				carBrakes.fillAmount = 0.5f;
			}

			carCostText.text = carCost [carCounter].ToString ();
			repairCostText.text = repairCost [carCounter].ToString ();



			// Exactly one of these four checks matches the new index; each reads that car's unlock
			// flag and toggles the same four objects as Start.
			if (carCounter == 0) {
				if (PlayerPrefs.GetInt ("car0Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}
			if (carCounter == 1) {
				if (PlayerPrefs.GetInt ("car1Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}
			if (carCounter == 2) {
				if (PlayerPrefs.GetInt ("car2Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}
			if (carCounter == 3) {
				if (PlayerPrefs.GetInt ("car3Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}


		}
	
    }

    /// <summary>
    /// Works like nextButton in reverse, except that the stat bars are set after the bounds check
    /// rather than inside it.
    /// </summary>
    public void previousButton() {
		// At the first car nothing moves, but the stat bars below are still refreshed for index 0.
		if (carCounter > 0) {
			cars [carCounter].SetActive (false);
			carCounter--;
			cars [carCounter].SetActive (true);
			cc = carCounter;
			carCostText.text = carCost [carCounter].ToString ();
			repairCostText.text = repairCost [carCounter].ToString ();
			if (carCounter == 0) {
				if (PlayerPrefs.GetInt ("car0Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}
			if (carCounter == 1) {
				if (PlayerPrefs.GetInt ("car1Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}
			if (carCounter == 2) {
				if (PlayerPrefs.GetInt ("car2Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}
			if (carCounter == 3) {
				if (PlayerPrefs.GetInt ("car3Unclock") == 1) {
					lockImage.SetActive (false);
					buy_Button.SetActive (false);
					next_button.SetActive(true);
					boost_Selection_Button.SetActive (true);
				} else {
					lockImage.SetActive (true);
					buy_Button.SetActive (true);
					next_button.SetActive(false);
					boost_Selection_Button.SetActive (false);
				}
			}

		}
		if (carCounter == 0) {
			carHealthBar.fillAmount = 0.3f;
			carSpeed.fillAmount = 0.7f;
			carControls.fillAmount = 0.8f;
			carBrakes.fillAmount = 0.9f;
		} else if (carCounter == 1) {
			carHealthBar.fillAmount = 0.7f;
			carSpeed.fillAmount = 0.3f;
			carControls.fillAmount = 0.5f;
			carBrakes.fillAmount = 0.5f;
		} else if (carCounter == 2) {
			carHealthBar.fillAmount = 0.3f;
			carSpeed.fillAmount = 0.7f;
			carControls.fillAmount = 0.8f;
			carBrakes.fillAmount = 0.9f;
		} else if (carCounter == 3) {
			carHealthBar.fillAmount = 0.8f;
			carSpeed.fillAmount = 0.3f;
			carControls.fillAmount = 0.3f;
			carBrakes.fillAmount = 0.5f;
		}
    }

    public void nextScene() {
		Debug.Log ("selected car = " + carCounter);
		// Read with a default of 0, so a player with no saved progress can only leave with car 0
		// or 1.
		int unlocked = PlayerPrefs.GetInt ("levels");
		Debug.Log ("unlocked = " + unlocked);
		// Cars 0 and 1 can always be taken; car 2 needs a "levels" value of at least 5 and car 3
		// at least 8, otherwise only a log line is written and the scene stays.
		if (carCounter == 0 || carCounter == 1) {
			PlayerPrefs.SetInt ("activeCar", carCounter);
			Application.LoadLevel (Application.loadedLevel + 1);
		} else if (carCounter == 2) {
			if (unlocked >= 5) {
				PlayerPrefs.SetInt ("activeCar", carCounter);
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Debug.Log ("complete 5 levels");
			}
		} else if (carCounter == 3) {
			if (unlocked >= 8) {
				PlayerPrefs.SetInt ("activeCar", carCounter);
				Application.LoadLevel (Application.loadedLevel + 1);
			} else {
				Debug.Log ("complete 7 levels");
			}
		}
		// This loop runs whether or not a level load was requested: for carCounter 2 with "levels"
		// 3, the scene stays but "carValue" still becomes 16000.
		for (int i = 0; i < cars.Length; i++) {
			if (carCounter == i) {
				Debug.Log ("car cost = " + carCost [i]);
				PlayerPrefs.SetInt ("carValue", carCost [i]);
				return;
			}
		}
    }

    public void backScene() {
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    public void buyButton() {
        Debug.Log(carCounter);
		int cash = PlayerPrefs.GetInt ("currentCash");
		Debug.Log (cash);
        if (carCounter == 0)
        {
			// The comparison is strict: with 2000 cash car 0 at 1200 is bought, leaving 800, but
			// with exactly 1200 the purchase is refused.
			if (cash > carCost [0]) {
				PlayerPrefs.SetInt ("car0Unclock", 1);
				cash = cash - carCost [0];
				PlayerPrefs.SetInt ("currentCash", cash);
				Debug.Log ("Unlock = " + PlayerPrefs.GetInt ("car0Unclock"));
				lockImage.SetActive (false);
				buy_Button.SetActive (false);
				next_button.SetActive(true);
				boost_Selection_Button.SetActive (true);
			} else {
				// On refusal the whole car row is hidden behind the dialog; backNotEnoughCash
				// reverses both calls.
				allCars.SetActive (false);
				notEnoughCashDialogue.SetActive (true);
			}
        }
        else if (carCounter == 1)
        {
			if (cash > carCost [1]) {
				PlayerPrefs.SetInt ("car1Unclock", 1);
				cash = cash - carCost [1];
				PlayerPrefs.SetInt ("currentCash", cash);
				lockImage.SetActive (false);
				buy_Button.SetActive (false);
				next_button.SetActive(true);
				boost_Selection_Button.SetActive (true);
			} else {
				allCars.SetActive (false);
				notEnoughCashDialogue.SetActive (true);
			}
        }
        else if (carCounter == 2)
        {
			if (cash > carCost [2]) {
				PlayerPrefs.SetInt ("car2Unclock", 1);
				cash = cash - carCost [2];
				PlayerPrefs.SetInt ("currentCash", cash);
				lockImage.SetActive (false);
				buy_Button.SetActive (false);
				next_button.SetActive(true);
				boost_Selection_Button.SetActive (true);
			} else {
				allCars.SetActive (false);
				notEnoughCashDialogue.SetActive (true);
			}
        }
        else if (carCounter == 3)
        {
			if (cash > carCost [3]) {
				PlayerPrefs.SetInt ("car3Unclock", 1);
				cash = cash - carCost [3];
				PlayerPrefs.SetInt ("currentCash", cash);
				lockImage.SetActive (false);
				buy_Button.SetActive (false);
				next_button.SetActive(true);
				boost_Selection_Button.SetActive (true);
			} else {
				allCars.SetActive (false);
				notEnoughCashDialogue.SetActive (true);
			}
        }

		// Runs after every branch, so the label shows the saved balance whether the purchase went
		// through or not.
		currentCashText.text = PlayerPrefs.GetInt ("currentCash").ToString();
    }

    /// <summary>
    /// Activates whatever object the caller passes in; nothing in this class hides it again.
    /// </summary>
    public void boostSelectionScreen(GameObject img) {
        img.SetActive(true);
    }


	public void backNotEnoughCash(){
		allCars.SetActive (true);
		notEnoughCashDialogue.SetActive (false);
	}

}
