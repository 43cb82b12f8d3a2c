/// <summary>
/// Where a PlayMusic call comes from; SettingsScene restarts the track after a volume change.
/// </summary>
public enum MusicScene
{
	MainMenu,
	InGame,
	GameOver,
	SettingsScene
}
