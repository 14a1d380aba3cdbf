/// <summary>
/// What the level's interface shows: the game itself, the pause menu, or the end of the match.
/// </summary>
public enum InterfaceMode {
	Game,
	GameMenu,
	Win,
	Loose
}
