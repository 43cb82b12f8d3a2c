/// <summary>
/// Help panel shown in game; the value is cast to int for HelpPanel.
/// </summary>
public enum HelpType
{
	SinglePlayer = 0,
	Multiplayer = 1,
	Practice = 2,
	None
}
