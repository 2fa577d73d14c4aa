/// <summary>
/// Flags shared by the screens: whether the ad SDK is initialised, ads are removed, a rewarded
/// video has been rewarded, and the player has answered the consent screen.
/// </summary>
public class PluginsInitialization
{
	public static bool isPluginInitialized;
	public static bool isRemoveAds;
	public static bool isRewarded;
	public static bool isConsent;
}
