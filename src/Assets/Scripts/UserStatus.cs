/// <summary>
/// Static flags that any script can read or set, kept across level loads.
/// </summary>
public class UserStatus
{
	public static bool isHelpEnabled;
	public static bool hasBannerDisplayed;
	public static bool isMenuDisplayed;
	public static bool isMouseIdle;
	public static bool isAdvancedModeEnabled;
}
