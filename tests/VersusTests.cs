using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Pass and play and versus the computer, through the start: the game in the main
/// scene with more than one player, the computer's turns, GameOverPP and the survival ladder.
/// </summary>
public class VersusTests
{
	private static AB2Page Page { get { return FutileMain.instance.currentPage; } }

	private static ScoreBoardData Boards
	{
		get { return GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler).GetComponent<ScoreBoardData>(); }
	}

	private static int CurrentPlayer { get { return PlayerPrefs.GetInt(SaveDataTags.currentPlayer); } }

	/// <summary>
	/// Waits for the main scene and leaves the in-game help (shown once a run) when it shows.
	/// </summary>
	private static void EnterGame()
	{
		Launcher.Do("wait 1");
		if (Page is InGameHelpPage)
		{
			Launcher.Do("press BackgroundPanel");
		}
		Launcher.Do("wait 1");
		Assert.IsType<InGamePage>(Page);
	}

	private static void StartPassAndPlay(string players)
	{
		Launcher.Boot();
		Launcher.Do("press Pass and Play");
		Launcher.Do("press Okay");
		Launcher.Do("press " + players);
		EnterGame();
	}

	/// <summary>
	/// A player's ball: thrown straight (W), those pins tipped, then scored.
	/// </summary>
	private static void Bowl(string pins)
	{
		Launcher.Do("key W");
		Knock(pins);
	}

	/// <summary>
	/// The pins the next ball tips (the physics' part), then the time until that ball is scored;
	/// on the computer's turn it throws meanwhile without input.
	/// </summary>
	private static void Knock(string pins)
	{
		string before = Progress();
		Launcher.Do("knock " + pins);
		for (int waited = 0; waited < 40 && Progress() == before; waited++)
		{
			Launcher.Do("wait 0.25");
		}
		Assert.NotEqual(before, Progress());
	}

	/// <summary>
	/// Where every player is in the game; it changes with each ball scored.
	/// </summary>
	private static string Progress()
	{
		return string.Join(" ", Boards.playersData.Select(p => p.currentFrame + "." + p.currentBowl + "." + p.gameFinished)) + " " + CurrentPlayer;
	}

	private const string AllPins = "1 2 3 4 5 6 7 8 9 10";

	/// <summary>
	/// Frames one to nine of a versus game: a strike each, the player's then the computer's.
	/// </summary>
	private static void NineFramesOfStrikes()
	{
		for (int frame = 0; frame < 9; frame++)
		{
			Bowl(AllPins);
			Knock(AllPins);
		}
	}

	/// <summary>
	/// The town of the challenger the ladder page puts in the middle (its last panel).
	/// </summary>
	private static string LadderChallengerFrom()
	{
		Assert.IsType<SurvivalModePage>(Page);
		string labels = Launcher.Do("show").Split('\n').First(line => line.StartsWith("labels: "));
		return labels.Split(new[] {" | "}, System.StringSplitOptions.None).Last(label => label.StartsWith("From: "));
	}

	[Fact]
	public void ThreePlayersPassAndPlayToTheEndAndTheWinnerIsShown()
	{
		StartPassAndPlay("3 Players");

		for (int frame = 0; frame < 9; frame++)
		{
			Bowl(AllPins);
			Bowl("1 2 3 4 5 6 7 8 9");
			Bowl("");
			Bowl(AllPins);
		}
		// Tenth frame: a strike and two more for player 1, nine and a miss for 2, a spare for 3.
		Bowl(AllPins); Bowl(AllPins); Bowl(AllPins);
		Bowl("1 2 3 4 5 6 7 8 9"); Bowl("");
		Bowl("1 2 3 4 5"); Bowl("6 7 8 9 10"); Bowl("1 2 3");
		Launcher.Do("wait 1");

		Assert.IsType<GameOverPPPage>(Page);
		Assert.Equal(300, PlayerPrefs.GetInt("Player0TotalScore"));
		Assert.Equal(90, PlayerPrefs.GetInt("Player1TotalScore"));
		Assert.Equal(268, PlayerPrefs.GetInt("Player2TotalScore"));
		string shown = Launcher.Do("show");
		Assert.Contains("Player 1 | Score: 300 | Player 2 | Score: 90 | Player 3 | Score: 268", shown);
		Assert.Contains("Winner: Player 1", shown);

		Launcher.Do("press Play Again");
		Assert.Equal("main", Application.loadedLevelName);
		EnterGame();
		Assert.Equal(0, Boards.playersData[0].totalScore);
		Assert.Equal(3, Boards.playersData.Count);
	}

	[Fact]
	public void TheTurnPassesAfterEachWholeFrameInPlayerOrder()
	{
		StartPassAndPlay("3 Players");
		Assert.Equal(0, CurrentPlayer);

		Bowl("1 2 3");
		Assert.Equal(0, CurrentPlayer);
		Bowl("4");
		Assert.Equal(1, CurrentPlayer);
		Assert.Contains("Player 2", Launcher.Do("show"));
		Bowl(AllPins);
		Assert.Equal(2, CurrentPlayer);
		Bowl("1"); Bowl("2 3 4 5 6 7 8 9 10");
		Assert.Equal(0, CurrentPlayer);
		Assert.Equal(2, Boards.playersData[0].currentFrame);

		Assert.Equal(4, Boards.playersData[0].frames[0].frameTotal);
		Assert.True(Boards.playersData[1].frames[0].isStrike);
		Assert.True(Boards.playersData[2].frames[0].isSpare);
	}

	[Fact]
	public void TheComputerTakesItsTurnWithoutInput()
	{
		Launcher.Boot();
		Launcher.Do("press Vs");
		Launcher.Do("press Play");
		EnterGame();
		AIPlayer computer = Object.FindObjectOfType<AIPlayer>();
		Assert.Equal("Classic", computer.Alley);
		Assert.Equal("Red", computer.BowlingBallName);

		Bowl("1 2 3"); Bowl("");
		Assert.Equal(1, CurrentPlayer);
		Assert.False(GameState.instance.ControlsEnabled);
		Assert.Equal("Red", GameObject.FindGameObjectWithTag(Tags.bowlingBall).GetComponent<TextureBowlingBall>().TextureName);

		// No input but the pins that fall: the computer throws both balls of its frame.
		Knock("1 2 3 4 5 6 7");
		Assert.Equal(7, Boards.playersData[1].frames[0].frameBall1);

		// The second ball: dragged in line with pin 8, the first left standing, and thrown.
		Launcher.Do("wait 1.2");
		Transform ball = GameObject.FindGameObjectWithTag(Tags.bowlingBall).transform;
		Assert.True(ball.GetComponent<BaseBowlingBallController>().ForcesApplied);
		Assert.InRange(ball.position.x, 6.85f - 1, 6.85f + 1);
		Knock("8");
		Assert.Equal(8, Boards.playersData[1].frames[0].frameTotal);
		Assert.Equal(0, CurrentPlayer);
		Assert.True(GameState.instance.ControlsEnabled);
	}

	[Fact]
	public void AWonVersusGameLeadsToTheNextChallengerAndALostOneBackToTheFirst()
	{
		Launcher.Boot();
		Launcher.Do("press Vs");
		Assert.Equal("From: Leeds", LadderChallengerFrom());
		Launcher.Do("press Play");
		EnterGame();

		// Won: the player strikes throughout, the computer's tenth frame is nine and a miss.
		NineFramesOfStrikes();
		Bowl(AllPins); Bowl(AllPins); Bowl(AllPins);
		Knock("1 2 3 4 5 6 7 8 9"); Knock("");
		Launcher.Do("wait 1");
		Assert.IsType<GameOverPPPage>(Page);
		string shown = Launcher.Do("show");
		Assert.Contains("Winner: You", shown);
		Assert.Equal(1, PlayerPrefs.GetInt(SaveDataTags.survivialModeLevel));
		Assert.Equal(1, PlayerPrefs.GetInt(SaveDataTags.survivalChallengersDefeated));

		Launcher.Do("press Next Challenger");
		Assert.Equal("From: Dublin", LadderChallengerFrom());
		Launcher.Do("press Play");
		EnterGame();
		Assert.Equal("Sweet", Object.FindObjectOfType<AIPlayer>().Alley);

		// Lost: the player's tenth frame is nine and a miss, the computer strikes throughout.
		NineFramesOfStrikes();
		Bowl("1 2 3 4 5 6 7 8 9"); Bowl("");
		Knock(AllPins); Knock(AllPins); Knock(AllPins);
		Launcher.Do("wait 1");
		Assert.IsType<GameOverPPPage>(Page);
		Assert.Contains("Winner: Doris", Launcher.Do("show"));
		Assert.Equal(0, PlayerPrefs.GetInt(SaveDataTags.survivialModeLevel));
		Assert.Equal(0, PlayerPrefs.GetInt(SaveDataTags.survivalChallengersDefeated));

		Launcher.Do("press Main Menu");
		Launcher.Do("press Vs");
		Assert.Equal("From: Leeds", LadderChallengerFrom());
	}

	[Fact]
	public void GameOverPPNamesEveryTopScoreAndATieWhenThereAreMore()
	{
		Launcher.Boot();
		PlayerPrefs.SetInt("numberOfPlayers", 3);
		PlayerPrefs.SetInt("Player0TotalScore", 150);
		PlayerPrefs.SetInt("Player1TotalScore", 180);
		PlayerPrefs.SetInt("Player2TotalScore", 120);
		FutileMain.instance.GoToPage(AB2PageType.GameOverPP);
		Launcher.Do("wait 1");
		Assert.Contains("Winner: Player 2", Launcher.Do("show"));

		PlayerPrefs.SetInt("Player2TotalScore", 180);
		FutileMain.instance.GoToPage(AB2PageType.TitlePage);
		Launcher.Do("wait 1");
		FutileMain.instance.GoToPage(AB2PageType.GameOverPP);
		Launcher.Do("wait 1");
		Assert.Contains("Tie: P2 P3", Launcher.Do("show"));
	}
}
