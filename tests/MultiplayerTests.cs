/*
 * Simulates the native layer with "native" Launcher commands to build the online match page, then
 * checks the match cards, the handler's currentMenu and the saved PlayerPrefs. OpenNetworkPage
 * sends its messages in a fixed order: the multiplayer wake, the match IDs bracketed by Start and
 * End messages, every row's GameData fields, and last every row's PlayerData fields. Cards are
 * found through their GameIDScript.gameID, which holds "m" plus the row's position. Each test runs
 * on its own freshly booted state.
 */
using System.Collections.Generic;
using System.Linq;
using ActionBowling;
using UnityEngine;
using Xunit;

/// <summary>
/// Online matches and the native bridge, through the start's native messages.
/// A match row: player count, 1 when it is the local player's turn, game status, one status per
/// player, per player last score / raw state / state code / frame, the names, the current name.
/// </summary>
public class MultiplayerTests
{
	/// <summary>
	/// Grouped by the row layout: 2 players, a 1 because it is the local player's turn, status 0,
	/// player statuses 0 0, then the groups 17 7 3 4 and 9 9 0 3, two names, and the current name.
	/// The test expects the first group to show as "Score: 17 / Strike" on a card reading "Frame
	/// 3".
	/// </summary>
	static readonly string[] yourTurn = { "2", "1", "0", "0", "0", "17", "7", "3", "4", "9", "9", "0", "3", "Ann", "Bob", "Ann" };
	/// <summary>
	/// The second player's group, 41 1 1 7, is expected to show as "Score: 41 / Gutter".
	/// </summary>
	static readonly string[] theirTurn = { "2", "0", "0", "0", "0", "30", "2", "2", "6", "41", "1", "1", "7", "Cy", "Di", "Di" };

	/// <summary>
	/// The native layer's wake into multiplayer (the menu reloads on the network page), then its
	/// match messages.
	/// </summary>
	static void OpenNetworkPage(params string[][] matches)
	{
		Launcher.Boot();
		Native("AppOperations BecomeActiveOnLoadingMultiplayer");
		Assert.IsType<NetworkGamePage>(FutileMain.instance.currentPage);
		Native("MultiplayerCallback StartMatchIDUpdate");
		// Match IDs are m0, m1, and so on, in argument order, and they become the cards' gameID
		// values.
		for (int m = 0; m < matches.Length; m++)
			Native("MultiplayerCallback m" + m);
		Native("MultiplayerCallback EndMatchIDUpdate");
		// The split index is row length minus one minus the player count; for a row of 16 fields
		// with 2 players that is 13, so 13 fields go as GameData and the two names plus the
		// current name go as PlayerData. All GameData is sent before any PlayerData.
		foreach (string[] row in matches)
			foreach (string field in row.Take(row.Length - 1 - int.Parse(row[0])))
				Native("GameData " + field);
		foreach (string[] row in matches)
			foreach (string field in row.Skip(row.Length - 1 - int.Parse(row[0])))
				Native("PlayerData " + field);
	}

	static void Native(string methodAndMessage)
	{
		// A native call that succeeds returns empty text; any other reply fails the test.
		Assert.Equal("", Launcher.Do("native Futile " + methodAndMessage));
	}

	static GameObject Card(string id)
	{
		// Single throws when no card, or more than one card, carries the ID.
		return Engine.Objects.Single(o => o.GetComponent<GameIDScript>() != null && o.GetComponent<GameIDScript>().gameID == id);
	}

	static string TextOf(GameObject card, string part)
	{
		return card.transform.Find(part).GetComponent<TextMesh>().text;
	}

	static int CurrentMenu()
	{
		// Across these tests, 1 goes with a your-turn card, 2 with a their-turn card, and 3 with a
		// game that is over.
		return GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>().currentMenu;
	}

	[Fact]
	public void TwoMatchesBecomeTwoCardsAndTheButtonsFollowTheSelection()
	{
		OpenNetworkPage(yourTurn, theirTurn);

		Assert.Equal("NetworkGamePage", FutileMain.instance.currentPage.GetType().Name);
		GameObject mine = Card("m0"), theirs = Card("m1");
		// Card names observed in these tests: the prefix is 1 for your turn, 2 for their turn and
		// 3 when the game is over, followed by "Slate" and the row's index.
		Assert.Equal("1Slate0", mine.name);
		Assert.Equal(Text.networkYourTurn, mine.transform.Find(Text.header).GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("Frame 3", TextOf(mine, Text.initial));
		Assert.Equal("Ann", TextOf(mine, Text.name + 1));
		Assert.Equal("Score: 17 / Strike", TextOf(mine, Text.score + 1));
		Assert.Equal("Score: 9 / 9", TextOf(mine, Text.score + 2));
		// Only the first player's state image is active on this card.
		Assert.True(mine.transform.Find(Text.imageState + 1).gameObject.activeSelf);
		Assert.False(mine.transform.Find(Text.imageState + 2).gameObject.activeSelf);
		Assert.False(mine.transform.Find(Text.imageState + 3).gameObject.activeSelf);
		Assert.Equal("2Slate1", theirs.name);
		Assert.Equal(Text.networkTheirTurn, theirs.transform.Find(Text.header).GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("Score: 41 / Gutter", TextOf(theirs, Text.score + 2));
		Assert.Equal(1, CurrentMenu());

		// A swipe to the left brings the second card to the front: their-turn buttons.
		Launcher.Do("swipe 568 320 468 320");
		// A 100-pixel swipe to the left selects the card at index 1.
		Assert.Equal(1, PlayerPrefs.GetInt("MultiplayerGameSelected"));
		Assert.Equal(2, CurrentMenu());

		// Exit game marks the match quit; its card is rebuilt as over.
		Launcher.Do("gui Exit Game");
		Assert.Equal(Text.playerQuitGame, TextOf(Card("m1"), Text.initial));
		Assert.Equal("3Slate1", Card("m1").name);
		Assert.Equal(1, CurrentMenu());

		// Back leaves the page and removes the carousel and the cards.
		Launcher.Do("press ButtonBack");
		Assert.Equal("TitlePage", FutileMain.instance.currentPage.GetType().Name);
		Assert.Null(GameObject.Find("MultiplayerSelection"));
		Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<GameIDScript>() != null);
	}

	[Fact]
	public void RemoveMatchDeletesTheCard()
	{
		string[] over = { "2", "0", "3", "2", "3", "200", "10", "3", "10", "150", "8", "2", "10", "Ann", "Bob", "Bob" };
		OpenNetworkPage(over, yourTurn);
		// Cards sort by name, so the match being played comes before the one that is over.
		Assert.Equal("1Slate1", Card("m1").name);
		Launcher.Do("swipe 568 320 468 320");
		// The selected card is the finished match, so the menu switches to 3.
		Assert.Equal(3, CurrentMenu());

		Launcher.Do("gui Remove Match");
		// The finished match is removed, leaving only m1, and the menu returns to 1 for the
		// your-turn card.
		Assert.Equal("m1", Engine.Objects.Single(o => o.GetComponent<GameIDScript>() != null).GetComponent<GameIDScript>().gameID);
		Assert.Equal(1, CurrentMenu());
	}

	[Fact]
	public void RemovingTheLastCardLeavesTheCarouselEmptyAndStill()
	{
		string[] over = { "2", "0", "3", "2", "3", "200", "10", "3", "10", "150", "8", "2", "10", "Ann", "Bob", "Bob" };
		OpenNetworkPage(over);
		Launcher.Do("gui Remove Match");
		// The wait lets the carousel settle with no cards in it; the New Game option is still on
		// screen.
		Launcher.Do("wait 1");

		Assert.DoesNotContain(Engine.Objects, o => o.GetComponent<GameIDScript>() != null);
		Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
		Assert.Contains("on-screen: New Game", Launcher.Do("show"));
	}

	[Fact]
	public void RematchSetsTheMatchToLoad()
	{
		OpenNetworkPage(new[] { "2", "0", "3", "2", "3", "200", "10", "3", "10", "150", "8", "2", "10", "Ann", "Bob", "Bob" });
		// Nothing in the code sets the handler's flag (its Start clears it): the test plays that part.
		GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>().canRematch = true;

		Launcher.Do("gui Rematch");
		Assert.Equal("m0", FutileMain.instance.MatchID);
		Assert.Equal(MultiplayerState.Rematch, FutileMain.instance.MultiplayerState);
		Assert.Equal("true", PlayerPrefs.GetString("MultiplayerActive"));
	}

	[Fact]
	public void ATurnMessageSetsUpTheGameForThatPlayer()
	{
		OpenNetworkPage(yourTurn);

		// Starting the game leaves the network page for the in-game help page and destroys the
		// handler object.
		Launcher.Do("gui Start Game");
		Assert.Equal("m0", FutileMain.instance.MatchID);
		Assert.Equal("InGameHelpPage", FutileMain.instance.currentPage.GetType().Name);
		Assert.Null(GameObject.Find("MultiplayerGameHandler"));

		// The message 2Player saves two players, and YourTurn2 makes player 1 current, both in
		// PlayerPrefs and on the controller.
		Assert.Equal("", Launcher.Do("native MultiplayerController CallFromNative 2Player"));
		Assert.Equal("", Launcher.Do("native MultiplayerController CallFromNative YourTurn2"));
		Assert.Equal(2, PlayerPrefs.GetInt("numberOfPlayers"));
		Assert.Equal(1, PlayerPrefs.GetInt(SaveDataTags.currentPlayer));
		Assert.Equal(1, GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().currentPlayerNumber);
		Assert.Equal("true", PlayerPrefs.GetString("GameInitiated"));
	}

	[Fact]
	public void TheNativeBackButtonQuitsOnlyOnTheHomeMenu()
	{
		Launcher.Boot();
		Launcher.Do("press ButtonSettings");
		// On the settings page, the native back message does not quit.
		Native("AppOperations BackButtonPressed");
		Assert.False(Application.QuitRequested);

		// BackButtonPressed is a separate method here; with any message it returns to the title.
		Native("BackButtonPressed x");
		Assert.IsType<TitlePage>(FutileMain.instance.currentPage);
		Launcher.Do("native Futile AppOperations BackButtonPressed");
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void ActivateRateUsSavesBothFlags()
	{
		Launcher.Boot();
		// ActivateRateUs sets both flags and opens exactly one URL.
		Native("CallIntoGame ActivateRateUs");
		Assert.True(PlayerPrefsX.GetBool("GameRated"));
		Assert.True(PlayerPrefsX.GetBool("NeverRate"));
		Assert.Single(Application.OpenedURLs);
	}

	[Theory]
	[InlineData("2", "4", "Winner: Ann")]
	[InlineData("3", "2", "Winner: Bob")]
	[InlineData("4", "1", "Tied Game")]
	[InlineData("1", "3", "Player Quit Game")]
	public void AGameOverCardShowsAWinnerOverATieOverAQuit(string first, string second, string shown)
	{
		// The fourth and fifth fields are the two player statuses; (2,4) names the first player,
		// (3,2) names the second, (4,1) shows a tie, and (1,3) shows a quit.
		OpenNetworkPage(new[] { "2", "0", "3", first, second, "200", "10", "3", "10", "150", "8", "2", "10", "Ann", "Bob", "Bob" });

		Assert.Equal(shown, TextOf(Card("m0"), Text.initial));
		Assert.Equal(3, CurrentMenu());
	}

	[Fact]
	public void TheFrameShownIsTheLowestUnfinishedOne()
	{
		// Three players give 22 fields: 18 GameData and 4 PlayerData. The groups' last fields are
		// frames 8, 6 and 7, so the card shows the lowest, 6; there is no fourth player, so the
		// fourth state image stays hidden.
		OpenNetworkPage(new[] { "3", "1", "0", "0", "0", "0", "9", "9", "0", "8", "9", "9", "0", "6", "30", "3", "3", "7", "A", "B", "C", "A" });

		Assert.Equal("Frame 6", TextOf(Card("m0"), Text.initial));
		Assert.False(Card("m0").transform.Find(Text.imageState + 4).gameObject.activeSelf);
	}
}
