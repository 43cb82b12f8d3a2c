namespace ActionBowling
{
	/// <summary>
	/// Names and words of the network match cards (MultiplayerGameHandler): child object name
	/// prefixes of a card (a player's child is the prefix plus 1 to 4), header texture resource
	/// names, and the words shown on the card.
	/// </summary>
	public static class Text
	{
		// Card name part: gameType + slate + position.
		public const string slate = "Slate";

		// Child objects of a card.
		public const string header = "Header";
		public const string initial = "Initial";
		public const string name = "Name";
		public const string score = "Score";
		public const string image = "Image";
		public const string imageState = "ImageState";

		// Header and trophy textures (Resources).
		public const string networkYourTurn = "NetworkYourTurn";
		public const string networkTheirTurn = "NetworkTheirTurn";
		public const string networkGameOver = "NetworkGameOver";
		public const string networkTrophyIcon = "NetworkTrophyIcon";

		// Words shown.
		public const string frame = "Frame";
		public const string waitingForPlayer = "Waiting For Player";
		public const string winner = "Winner:";
		public const string tiedGame = "Tied Game";
		public const string playerQuitGame = "Player Quit Game";
		public const string turkey = "Turkey";
		public const string doubleResult = "Double";
		public const string strike = "Strike";
		public const string spare = "Spare";
		public const string gutter = "Gutter";
	}
}
