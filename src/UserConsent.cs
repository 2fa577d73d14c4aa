/*
 * Shows a consent panel on first launch and records the player's answer. Start checks a stored
 * flag and either shows the panel or hides it and initializes the ad plugin at once. The Ok and No
 * buttons initialize the plugin with true or false and hide the panel. Any disabling of the
 * object, including from Start, schedules scene 1 to load after LoadingWaitTime seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class UserConsent : MonoBehaviour
{
	[Range(0, 10)]
	public float LoadingWaitTime = 5;
	public StudioPrivacyPolicy Policy;
	private void Start()
	{
		// GetInt returns 0 for a missing key, so the panel appears until Ok has stored 1.
		if(PlayerPrefs.GetInt("UserConsent")==0)
        {
			gameObject.SetActive(true);			
        }
		else
        {
			gameObject.SetActive(false);
			ConsoliAds.Instance.initialize(true);
			PluginsInitialization.isPluginInitialized = true;
        }
	}
    private void OnDisable()
    {
        Invoke("LoadMainScene", LoadingWaitTime);
    }

    void LoadMainScene()
    {
        SceneManager.LoadScene(1);
    }
    void OpenLinks(StudioPrivacyPolicy _policy)
    {
        // If Policy matches no case, url stays empty when passed to OpenURL.
        string url= "";
        switch(_policy)
        {
            case StudioPrivacyPolicy.ObroLix:          
                url = "http://www.studio-one.example/privacypolicy.html";
                break;

            case StudioPrivacyPolicy.DalbeBex:              
                url = "http://www.studio-two.example/privacypolicy.html";
                break;

            case StudioPrivacyPolicy.RaltaZo:                
                url = "http://www.studio-three.example/privacypolicy.html";
                break;

            case StudioPrivacyPolicy.Valmefen:               
                url = "http://www.studio-four.example/privacypolicy.html";
                break;

            case StudioPrivacyPolicy.SelvoDex:           
                        
                url = "https://docs.google.com/document/d/DOCUMENT_ID/edit";
                break;
        }

        Application.OpenURL(url);
    }
    public void PrivacyPolicy()
    {
        OpenLinks(Policy);
    }
	public void Ok()
	{
		PluginsInitialization.isConsent = true;
		ConsoliAds.Instance.initialize(true);
		PluginsInitialization.isPluginInitialized = true;
		gameObject.SetActive(false);
		PlayerPrefs.SetInt("UserConsent",1);
	}
	public void No()
	{
		// Unlike Ok, No stores nothing, so the panel shows again on the next launch.
		PluginsInitialization.isConsent = true;
		ConsoliAds.Instance.initialize(false);
		PluginsInitialization.isPluginInitialized = true;
		gameObject.SetActive(false);

	}




}
