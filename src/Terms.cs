/// <summary>
/// Addresses of the game's legal pages, opened from the About panel.
/// </summary>
public class Terms
{
	private const string TOS_URL = "https://example.com/terms";
	private const string PRIVACY_POLICY_URL = "https://example.com/privacy";
	private const string EULA_URL = "https://example.com/eula";
	
	public static string urlForTOS ()
	{
		return TOS_URL;
	}
	
	public static string urlForPrivacyPolicy ()
	{
		return PRIVACY_POLICY_URL;
	}
	
	public static string urlForEULA ()
	{
		return EULA_URL;
	}
}
