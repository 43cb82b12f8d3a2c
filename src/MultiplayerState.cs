/// <summary>
/// What CheckFutileMenu does when the menu comes back from a network game; None (the default)
/// does nothing.
/// </summary>
public enum MultiplayerState
{
	None,
	StartGame,
	NewGame,
	Rematch
}
