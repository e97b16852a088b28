/// <summary>
/// What the menu scene is doing; panels switch to ANIMATION while they slide and back when done.
/// </summary>
public enum MainMenuState
{
	MENU,
	MAP,
	ANIMATION,
	OPTIONS,
	ACHIEVEMENTS,
	BRIEFING,
	CHALLENGE,
	LEVEL_UP,
	STATISTIC
}
