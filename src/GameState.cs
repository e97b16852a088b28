/// <summary>
/// State of a level; only GAME lets the waves and turrets run.
/// </summary>
public enum GameState
{
	GAME,
	HELP,
	MENU,
	LEVEL_COMPLETE
}
