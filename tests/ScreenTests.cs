using UnityEngine;
using Xunit;

public class ConsentTests
{
	[Fact]
	public void OkStoresConsentInitialisesAdsAndLoadsTheMenuAfterTheWait()
	{
		Play.Launch();
		string output = Play.Run("wait 6");
		Assert.Equal(0, Engine.LoadedLevel);
		output = Play.Run("tap UserConsent Ok", "wait 4.9");
		Assert.Contains("ConsoliAds.initialize(True)", output);
		Assert.True(PluginsInitialization.isPluginInitialized);
		Assert.Equal(1, PlayerPrefs.GetInt("UserConsent"));
		Assert.Equal(0, Engine.LoadedLevel);
		Play.Run("wait 0.2");
		Assert.Equal(1, Engine.LoadedLevel);
	}
}
