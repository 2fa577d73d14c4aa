/// <summary>
/// The studio whose privacy policy UserConsent opens.
/// </summary>
public enum StudioPrivacyPolicy
{
	ObroLix,
	DalbeBex,
	RaltaZo,
	Valmefen,
	SelvoDex
}
