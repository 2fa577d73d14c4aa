/*
 * Runs the consent, main menu and mode selection screens through the host with Play's commands,
 * then asserts on the printed output, stored prefs, the game's statics, the loaded scene index and
 * which objects are active. "load n" opens a scene by build index, "tap Screen handler args" calls
 * a screen's handler and "wait s" advances time by s seconds. Printed lines such as
 * "ConsoliAds.ShowInterstitial(n)" and "OpenURL: ..." are how the tests see SDK calls and link
 * opens. Each test begins with Play.Launch, which clears prefs and resets the statics, so no test
 * depends on another's state.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ConsentTests
{
	[Fact]
	public void OkStoresConsentInitialisesAdsAndLoadsTheMenuAfterTheWait()
	{
		Play.Launch();
		// Without a tap, six seconds pass and scene 0 is still loaded, so the menu only loads once
		// the player answers.
		Play.Run("wait 6");
		Assert.Equal(0, Engine.LoadedLevel);
		// The waits of 4.9 and then 0.2 seconds bracket the delayed load: at 4.9 seconds scene 0
		// is still loaded and at 5.1 seconds scene 1 is.
		string output = Play.Run("tap UserConsent Ok", "wait 4.9");
		Assert.Contains("ConsoliAds.initialize(True)", output);
		Assert.True(PluginsInitialization.isPluginInitialized);
		Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
		Assert.Equal(0, Engine.LoadedLevel);
		Play.Run("wait 0.2");
		Assert.Equal(1, Engine.LoadedLevel);
	}

	[Fact]
	public void NoLoadsTheMenuWithoutStoringSoTheNextLaunchAsksAgain()
	{
		Play.Launch();
		// No also initialises the SDK, passing False, and loads the menu, but it writes no
		// UserConsent key.
		string output = Play.Run("tap UserConsent No", "wait 5.1");
		Assert.Contains("ConsoliAds.initialize(False)", output);
		Assert.True(PluginsInitialization.isPluginInitialized);
		Assert.Equal(1, Engine.LoadedLevel);
		Assert.False(PlayerPrefs.HasKey("UserConsent"));
		// Run with no commands calls Host.Start without clearing prefs, like a relaunch; since no
		// key was stored, the screen shows again instead of moving on.
		Play.Run();
		Play.Run("wait 6");
		Assert.Equal(0, Engine.LoadedLevel);
		Assert.True(Play.Active("UserConsent"));
	}

	[Fact]
	public void ALaterLaunchHidesTheScreenInitialisesAdsAndLoadsTheMenu()
	{
		Play.Launch();
		// The key is stored between Launch and the second start, so this start sees consent
		// already given.
		PlayerPrefs.SetInt("UserConsent", 1);
		string output = Play.Run();
		Assert.False(Play.Active("UserConsent"));
		Assert.Contains("ConsoliAds.initialize(True)", output);
		Assert.True(PluginsInitialization.isPluginInitialized);
		Play.Run("wait 5.1");
		Assert.Equal(1, Engine.LoadedLevel);
	}

	[Fact]
	public void PrivacyPolicyAndTheTextsLinksOpenTheirUrlsAlsoAfterTheTextIsShownAgain()
	{
		Play.Launch();
		Assert.Contains("OpenURL: http://www.studio-one.example/privacypolicy.html", Play.Run("tap UserConsent PrivacyPolicy"));
		Assert.Contains("OpenURL: http://www.studio-one.example/terms.html", Play.Run("tap PrivacyText onHrefClick terms"));
		// A link id with no known page prints no OpenURL line at all.
		Assert.DoesNotContain("OpenURL", Play.Run("tap PrivacyText onHrefClick refunds"));
		// Deactivating and reactivating the text checks that its link handler still answers after
		// the object is enabled again.
		Play.Find("PrivacyText").SetActive(false);
		Play.Find("PrivacyText").SetActive(true);
		Assert.Contains("OpenURL: http://www.studio-one.example/terms.html", Play.Run("tap PrivacyText onHrefClick terms"));
	}
}

public class MainMenuTests
{
	/// <summary>
	/// adsReady sets PluginsInitialization.isPluginInitialized before scene 1 loads, as the consent
	/// screen would have; the menu's load output is returned.
	/// </summary>
	static string Menu(bool adsReady = true)
	{
		Play.Launch(adsReady);
		return Play.Run("load 1");
	}

	[Fact]
	public void ShowsItsAdsOnlyOnceTheConsentScreenInitialisedTheSdk()
	{
		string output = Menu();
		Assert.Contains("ConsoliAds.ShowInterstitial(0)", output);
		Assert.Contains("ConsoliAds.ShowBanner(0)", output);
		// With the SDK not initialised, neither loading the menu nor opening the exit dialog
		// prints any ad call.
		Assert.DoesNotContain("ConsoliAds", Menu(false) + Play.Run("tap MainMenu ExitPanelActive"));
	}

	[Fact]
	public void PlayLoadsTheModeScreen()
	{
		Menu();
		Play.Run("tap MainMenu playButton");
		Assert.Equal(2, Engine.LoadedLevel);
	}

	[Fact]
	public void TheSoundButtonFlipsSoundItsSpriteAndTheScenesAudio()
	{
		Menu();
		Play.Run("tap MainMenu sound_control");
		Assert.Equal(1, PlayerPrefs.GetInt("sound"));
		Assert.Equal("mute", Play.Get<Image>("SoundButton").sprite.name);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPaused);
		Play.Run("tap MainMenu sound_control");
		Assert.Equal(0, PlayerPrefs.GetInt("sound"));
		Assert.Equal("sound", Play.Get<Image>("SoundButton").sprite.name);
		Assert.True(Play.Get<AudioSource>("Main Camera").isPlaying);
	}

	[Fact]
	public void ControlSettingsOpenCloseAndStoreTheScheme()
	{
		Menu();
		Play.Run("tap MainMenu controlSettings");
		Assert.True(Play.Active("ControlSettings"));
		Play.Run("tap MainMenu crossButton");
		Assert.False(Play.Active("ControlSettings"));
		// Choosing scheme 2 both stores it under "controls" and closes the settings panel.
		Play.Run("tap MainMenu controlSettings", "tap MainMenu changingContols 2");
		Assert.Equal(2, PlayerPrefs.GetInt("controls"));
		Assert.False(Play.Active("ControlSettings"));
	}

	[Fact]
	public void RateUsMoreAppsAndGameLinksOpenTheirPages()
	{
		Menu();
		// These pages come from the SDK instance, so the expected text is built from the same
		// calls.
		Assert.Contains("OpenURL: " + ConsoliAds.Instance.RateUsURL(), Play.Run("tap MainMenu ratusButton"));
		Assert.Contains("OpenURL: " + ConsoliAds.Instance.MoreFunURL(), Play.Run("tap MainMenu moreApps"));
		Assert.Contains("OpenURL: https://store.example/other", Play.Run("tap MainMenu OpenGameLinks https://store.example/other"));
	}

	[Fact]
	public void ExitShowsTheDialogWithItsAdYesQuitsAndNoCloses()
	{
		Menu();
		Assert.Contains("ConsoliAds.ShowInterstitial(5)", Play.Run("tap MainMenu ExitPanelActive"));
		Assert.True(Play.Active("ExitDialog"));
		Play.Run("tap MainMenu exitNo");
		Assert.False(Play.Active("ExitDialog"));
		Assert.Contains("Application.Quit", Play.Run("tap MainMenu exitYes"));
	}

	[Fact]
	public void TheRateUsDialogShowsOnEverySecondVisitAndDismissCloses()
	{
		Menu();
		Assert.False(Play.Active("RateUsDialog"));
		// Menu() was the first visit and showed no dialog; this second load shows it and hides the
		// Logo while it is open.
		Play.Run("load 1");
		Assert.True(Play.Active("RateUsDialog"));
		Assert.False(Play.Active("Logo"));
		Play.Run("tap MainMenu dismissButton");
		Assert.False(Play.Active("RateUsDialog"));
		Assert.True(Play.Active("Logo"));
		// Visit three shows no dialog and visit four shows it again.
		Play.Run("load 1");
		Assert.False(Play.Active("RateUsDialog"));
		Play.Run("load 1");
		Assert.True(Play.Active("RateUsDialog"));
	}
}

public class ModeSelectionTests
{
	[Fact]
	public void NextLoadsGameplayInFreeModeAndTruckSelectionInCarrierModeBackLoadsTheMenu()
	{
		Play.Launch(true);
		// Each screen prints its own interstitial index: 0 for the menu, 1 for level selection, 2
		// for mode selection and 5 for the exit dialog.
		Assert.Contains("ConsoliAds.ShowInterstitial(2)", Play.Run("load 2"));
		Play.Run("tap ModeSelection freeModeButton", "tap ModeSelection nextButton");
		Assert.True(ModeSelection.isFreeMode);
		Assert.Equal(5, Engine.LoadedLevel);
		Play.Run("load 2", "tap ModeSelection carrierModeButton", "tap ModeSelection nextButton");
		Assert.False(ModeSelection.isFreeMode);
		Assert.Equal(3, Engine.LoadedLevel);
		Play.Run("load 2", "tap ModeSelection backButton");
		Assert.Equal(1, Engine.LoadedLevel);
	}

	[Fact]
	public void AWatchedVideoHidesTheVideoButtonEvenAfterAnEarlierReward()
	{
		Play.Launch(true);
		// The reward flag is set to true before Watch, and the button must still hide.
		PluginsInitialization.isRewarded = true;
		Play.Run("load 2", "tap ModeSelection Watch");
		Assert.False(Play.Active("VideoButton"));
	}

	[Fact]
	public void WatchOnlyLoadsTheVideoBeforeTheSdkIsInitialised()
	{
		Play.Launch();
		// Without an initialised SDK, Watch shows no video even after a short wait, and the button
		// stays visible.
		string output = Play.Run("load 2", "tap ModeSelection Watch", "wait 0.1");
		Assert.DoesNotContain("ShowRewardedVideo", output);
		Assert.True(Play.Active("VideoButton"));
	}
}
