/// <summary>
/// Scene object tags the code looks up.
/// </summary>
public static class Tags
{
	/// <summary>
	/// Each value must match a tag defined in the project exactly, case included. Unity's
	/// GameObject.FindGameObjectsWithTag, which Utilities calls, throws for a tag that is not
	/// defined.
	/// </summary>
	public const string gameController = "GameController";
	public const string pinCollection = "PinCollection";
	public const string pin = "Pin";
	public const string bowlingBall = "BowlingBall";
	public const string alley = "Alley";
	public const string alleyFloor = "AlleyFloor";
	public const string secondaryCamera = "SecondaryCamera";
	public const string scoreBoardHandler = "ScoreBoardHandler";
	public const string scoreBoard = "ScoreBoard";
	public const string multiplayerGameHandler = "MultiplayerGameHandler";
	public const string multiplayerSelection = "MultiplayerSelection";
}
