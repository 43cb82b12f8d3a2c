/// <summary>
/// PlayerPrefs keys.
/// </summary>
public static class SaveDataTags
{
	public const string AB2NetworkGamePage = "AB2NetworkGamePage";
	public const string firstTimePlaying = "FirstTimePlaying";
	public const string trackVolume = "TrackVolume";
	public const string sfxVolume = "SFXVolume";
	// bool (PlayerPrefsX): a versus-computer game is running.
	public const string survivialMode = "SurvivalMode";
	// int: index into survivalOrdering of the current challenger.
	public const string survivialModeLevel = "SurvivalModeLevel";
	// string array (PlayerPrefsX): challenger names in ladder order.
	public const string survivalOrdering = "SurvivalOrdering";
	public const string survivalChallengersDefeated = "SurvivalChallengersDefeated";
	public const string survivalScore = "SurvivalScore";
	public const string survivalAverage = "SurvivalAverage";
	// int array (PlayerPrefsX): the last winning scores.
	public const string survivalAverageRecord = "SurvivalAverageRecord";
	// int: index into each challenger's averageScore list.
	public const string survivalDifficulty = "SurvivalDifficulty";
	public const string currentPlayer = "CurrentPlayer";
}
