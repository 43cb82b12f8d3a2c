using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The single-player game in the main scene, its pause menu and scene helpers,
/// through the start: Title -> Play -> Start, throws by W and swipe, pins tipped by
/// knock, the scoreboard, the game over page.
/// </summary>
public class GameTests
{
	private const string All = "1 2 3 4 5 6 7 8 9 10";

	private static AB2Page Page { get { return FutileMain.instance.currentPage; } }

	/// <summary>
	/// Boots, loads main with one player and passes the in-game help (shown once per run).
	/// </summary>
	private static void StartGame()
	{
		Launcher.Boot();
		Launcher.Do("press Play");
		Launcher.Do("press Start");
		Assert.Equal("main", Application.loadedLevelName);
		if (Page is InGameHelpPage)
		{
			Launcher.Do("press BackgroundPanel");
		}
		Assert.IsType<InGamePage>(Page);
	}

	/// <summary>
	/// One ball: W throws straight, the pins are tipped while the ball rolls, and the wait covers
	/// its path into the pit and the scoring a second after it leaves the pin trigger.
	/// </summary>
	private static void Bowl(string pins)
	{
		Launcher.Do("key W");
		if (pins.Length > 0)
		{
			Launcher.Do("knock " + pins);
		}
		Launcher.Do("wait 3");
	}

	private static void Bowl(params string[] balls)
	{
		foreach (string pins in balls)
		{
			Bowl(pins);
		}
	}

	private static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	private static ScoreData Score
	{
		get { return GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler).GetComponent<ScoreBoardData>().playersData[0]; }
	}

	private static GameObject Ball
	{
		get { return GameObject.FindGameObjectWithTag(Tags.bowlingBall); }
	}

	[Fact]
	public void HelpShowsOncePerRunThenTheInGamePage()
	{
		Launcher.Boot();
		Launcher.Do("press Play");
		Launcher.Do("press Start");
		Assert.IsType<InGameHelpPage>(Page);
		Assert.True(GameState.instance.IsPaused);

		Launcher.Do("press BackgroundPanel");
		Assert.IsType<InGamePage>(Page);
		Assert.False(GameState.instance.IsPaused);
		string shown = Launcher.Do("show");
		Assert.Contains("labels: 0 | 1 | 2 | 3 | 4 | 5 | 6 | 7 | 8 | 9 | 10", shown);
		Assert.Contains("buttons: ButtonPause", shown);

		StartGame();
		Assert.Equal(1, Score.currentFrame);
	}

	[Fact]
	public void KeyAndSwipeThrowAndKnockedPinsAreCounted()
	{
		StartGame();
		Bowl("1 2 3");
		Assert.Equal("3", Text("1Frame1Ball1"));
		Assert.Equal(0f, Ball.transform.position.z);
		// The fallen pins are cleared and their indicator numbers go.
		Assert.Contains("labels: 0 | 4 | 5 | 6 | 7 | 8 | 9 | 10", Launcher.Do("show"));

		// A swipe up from the ball (at the screen's centre) throws straight.
		Launcher.Do("swipe 568 320 568 600");
		Launcher.Do("knock 4");
		Launcher.Do("wait 3");
		Assert.Equal("1", Text("1Frame1Ball2"));
		Assert.Equal("4", Text("1Frame1Total"));
		Assert.Equal(4, GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount);
		Assert.Equal(2, Score.currentFrame);
		Assert.Equal(10, GameObject.FindGameObjectsWithTag(Tags.pin).Count(p => p.transform.rotation == Quaternion.identity && p.transform.position.y < 100));
	}

	[Fact]
	public void AWholeGameEndsOnTheGameOverPageAndPlaysAgain()
	{
		StartGame();
		// X, 7/, 4 2, X, X, X, 0 0, 5/, 9 0, X 8 1 = 147.
		Bowl(All, "1 2 3 4 5 6 7", "8 9 10", "1 2 3 4", "5 6", All, All, All, "", "",
			"1 2 3 4 5", "6 7 8 9 10", "1 2 3 4 5 6 7 8 9", "", All, "1 2 3 4 5 6 7 8", "9");

		Assert.IsType<GameOverPage>(Page);
		string shown = Launcher.Do("show");
		Assert.Contains("Final Score: 147 | Total Strikes: 5 | Total Spares: 2", shown);
		Assert.Contains("Strikes in a Row: 3", shown);
		Assert.Contains("1Frame1Total=20 1Frame2Total=34 1Frame3Total=40 1Frame4Total=70 1Frame5Total=90 1Frame6Total=100 1Frame7Total=100 1Frame8Total=119 1Frame9Total=128 1Frame10Total=147 1FinalScore=147", shown);
		Assert.Contains("1Frame10Ball1=X 1Frame11Ball1=8 1Frame12Ball1=1", shown);
		Assert.Equal(147, PlayerPrefs.GetInt("TotalCoinsInGame"));
		Assert.Equal(147, PlayerPrefs.GetInt("Best Score"));

		Launcher.Do("press Play Again");
		Assert.Equal("main", Application.loadedLevelName);
		Assert.IsType<InGamePage>(Page);
		Assert.Equal("", Text("1Frame1Ball1"));
		Bowl("1");
		Assert.Equal("1", Text("1Frame1Ball1"));
	}

	[Fact]
	public void APerfectGameScores300AndStatisticsShowIt()
	{
		StartGame();
		Bowl(Enumerable.Repeat(All, 12).ToArray());

		Assert.IsType<GameOverPage>(Page);
		Assert.Equal(300, Score.totalScore);
		Assert.Equal("300", Text("1FinalScore"));
		Assert.Equal(12, PlayerPrefs.GetInt("Most Strikes In Row"));

		Launcher.Do("press Main Menu");
		Assert.IsType<TitlePage>(Page);
		Launcher.Do("press Play");
		Launcher.Do("press Statistics");
		Assert.IsType<StatisticsPage>(Page);
		Assert.Contains(": 300", Launcher.Do("show"));
	}

	[Fact]
	public void StrikeAndSpareBonusesAndATurkey()
	{
		StartGame();
		// X, 6/, 3 ...: the strike takes 6 + 4, the spare takes the 3.
		Bowl(All, "1 2 3 4 5 6", "7 8 9 10", "1 2 3", "");
		Assert.Equal("20", Text("1Frame1Total"));
		Assert.Equal("33", Text("1Frame2Total"));
		Assert.Equal("36", Text("1Frame3Total"));
		Assert.Equal(36, GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount);

		// X X X then 0 0: the turkey's first frame scores 30.
		Bowl(All, All, All, "", "");
		Assert.True(Score.frames[5].isTurkey);
		Assert.Equal("66", Text("1Frame4Total"));
		Assert.Equal("86", Text("1Frame5Total"));
		Assert.Equal("96", Text("1Frame6Total"));
		Assert.Equal("96", Text("1Frame7Total"));
	}

	[Fact]
	public void AnOpenTenthFrameEndsAfterTwoBalls()
	{
		StartGame();
		Bowl(Enumerable.Repeat("", 18).ToArray());
		Assert.Equal(10, Score.currentFrame);
		Bowl("1 2 3", "4 5");
		Assert.IsType<GameOverPage>(Page);
		Assert.Equal(5, Score.totalScore);
		Assert.Equal("5", Text("1Frame10Total"));
	}

	[Fact]
	public void ATenthFrameStrikeThenAMissIsNoSpareAndEarnsTheThirdBall()
	{
		StartGame();
		Bowl(Enumerable.Repeat(All, 9).ToArray());
		Bowl(All, "", "1 2 3 4 5");
		Assert.IsType<GameOverPage>(Page);
		Assert.False(Score.frames[10].isSpare);
		Assert.Equal(275, Score.totalScore);
	}

	[Fact]
	public void ThePinScanCountsInTwoPasses()
	{
		StartGame();
		PinManager pins = GameObject.FindGameObjectWithTag(Tags.pinCollection).GetComponent<PinManager>();
		Launcher.Do("knock 1 2");
		// The first pass (the ball entering the trigger) counts, the second counts again and
		// takes the fallen pins out of play, so the next first pass does not count them.
		Assert.Equal(2, pins.ScanPins());
		Launcher.Do("knock 3");
		Assert.Equal(3, pins.ScanPins());
		Assert.Equal(0, pins.ScanPins());
		Assert.Equal(new[] {4, 5, 6, 7, 8, 9, 10}, pins.WhichPinsStanding());
	}

	[Fact]
	public void AGutterBallRunsDownTheGutterAndCountsNothing()
	{
		StartGame();
		// A swipe hooked far right leaves the lane at |x| > 24.
		Launcher.Do("swipe 568 320 900 600");
		Launcher.Do("wait 1");
		Assert.True(Ball.GetComponent<BowlingBallController>().IsInGutter);
		Assert.Contains("InGame/bowling_ball_gutter", FSoundManager.soundsPlayed);
		Launcher.Do("wait 3");

		Assert.Equal(0, Score.frames[0].frameBall1);
		Assert.True(Score.frames[0].isGutter);
		Assert.Equal(1, Score.numGutters);
		Assert.Equal(0f, Ball.transform.position.z);
		Assert.False(Ball.GetComponent<BowlingBallController>().IsInGutter);
	}

	[Fact]
	public void PauseButtonAndEscapeOpenThePausePage()
	{
		StartGame();
		// Every alley bought (the carousel reads them when first shown).
		PlayerPrefsX.SetIntArray("AlleyUnlocked", Enumerable.Repeat(1, 10).ToArray());
		Launcher.Do("key Escape");
		Assert.IsType<InGamePausePage>(Page);
		Launcher.Do("press Resume Game");
		Assert.IsType<InGamePage>(Page);

		Launcher.Do("press ButtonPause");
		Assert.IsType<InGamePausePage>(Page);
		Assert.True(GameState.instance.IsPaused);
		Launcher.Do("press Resume Game");
		Assert.IsType<InGamePage>(Page);
		Assert.False(GameState.instance.IsPaused);

		// Alley & ball: a new alley is in use while choosing and reverted on back.
		Launcher.Do("press ButtonPause");
		Launcher.Do("press Alley & Ball");
		Assert.IsType<AlleyBallSelectPage>(Page);
		Launcher.Do("swipe 300 500 100 500");
		Assert.NotEqual(0, PlayerPrefs.GetInt("AlleyInUse"));
		Launcher.Do("press ButtonBack");
		Assert.IsType<InGamePausePage>(Page);
		Assert.Equal(0, PlayerPrefs.GetInt("AlleyInUse"));

		Launcher.Do("press ButtonShop");
		Assert.IsType<StorePage>(Page);
		Launcher.Do("key Escape");
		Launcher.Do("press ButtonSettings");
		Assert.IsType<SettingsPage>(Page);
		Launcher.Do("key Escape");
		Launcher.Do("press ButtonHelp");
		Assert.IsType<InfoPage>(Page);
		Launcher.Do("key Escape");
		Assert.IsType<InGamePausePage>(Page);

		Launcher.Do("press Main Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.IsType<TitlePage>(Page);
	}

	[Fact]
	public void CamerasSwitchNearThePinsAlleyTexturesApplyAndTheReflectionFades()
	{
		Launcher.Boot();
		PlayerPrefs.SetInt("AlleyInUse", 1);
		Launcher.Do("press Play");
		Launcher.Do("press Start");
		if (Page is InGameHelpPage)
		{
			Launcher.Do("press BackgroundPanel");
		}
		Assert.Equal("NeptuneGutter", GameObject.Find("AlleyGutter").GetComponent<Renderer>().sharedMaterial.mainTexture.name);

		Camera start = GameObject.Find("StartCamera").GetComponent<Camera>();
		Camera pinDeck = GameObject.Find("PinDeckCamera").GetComponent<Camera>();
		Assert.True(start.enabled);
		Assert.False(pinDeck.enabled);
		Launcher.Do("key W");
		Launcher.Do("wait 1.2");
		Assert.True(pinDeck.enabled);
		Assert.False(start.enabled);
		Assert.False(Page.isVisible);
		Launcher.Do("wait 2");
		Assert.True(start.enabled);
		Assert.True(Page.isVisible);

		// The cover panel has slid away since the help page was tapped.
		Assert.True(GameObject.Find("CoverPanel").transform.position.x < -3);

		Material floor = GameObject.Find("AlleyFloor").GetComponent<Renderer>().material;
		// A floor with no reflection script of its own, its reflection already faded out.
		GameObject plainFloor = new GameObject("PlainFloor");
		plainFloor.tag = Tags.alleyFloor;
		plainFloor.AddComponent<Renderer>().material.SetFloat("_ReflectionAlpha", -0.01f);
		Launcher.Do("wait 3");
		Assert.Equal(1f, floor.GetFloat("_ReflectionAlpha"));
		Application.targetFrameRate = 20;
		Launcher.Do("wait 4");
		Assert.True(floor.GetFloat("_ReflectionAlpha") < 1f);
		Assert.False(plainFloor.GetComponent<Renderer>().enabled);
		Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
	}
}
