/*
 * Drives the menus from a fresh boot through Launcher commands and checks the result three ways:
 * the current page's type, the values saved in PlayerPrefs, and the text that "show" returns.
 * Every test starts with Launcher.Boot. Navigation tests rely on the back history: buttons push
 * pages onto it, and Escape or ButtonBack pops them. Several tests call GoToPage directly and then
 * Engine.Run(0.5f), which gives the page change time to finish before the test asserts on the new
 * page.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The menus, through the start: title, navigation and history, settings, statistics, info,
/// the survival ladder and pass-and-play pages.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// Reads the current page again on every access, so after each command it gives the new page;
	/// the history test stores it in a variable on purpose, to compare object identity later.
	/// </summary>
	private static AB2Page Page { get { return FutileMain.instance.currentPage; } }

	[Fact]
	public void StartShowsTheTitleAfterTheFirstRunSetUp()
	{
		Launcher.Boot();

		Assert.IsType<TitlePage>(Page);
		Assert.Contains("buttons: Play | Vs | Pass and Play | Practice | ButtonShop | ButtonSettings | ButtonFilm | ButtonHelp", Launcher.Do("show"));
		// A first run saves defaults: a track volume of 0.5, the first-time flag, and a non-empty
		// survival ordering.
		Assert.Equal(0.5f, PlayerPrefs.GetFloat(SaveDataTags.trackVolume));
		Assert.True(PlayerPrefsX.GetBool(SaveDataTags.firstTimePlaying));
		Assert.NotEmpty(PlayerPrefsX.GetStringArray(SaveDataTags.survivalOrdering));
	}

	[Fact]
	public void ButtonsBackButtonsAndEscapeFollowTheHistory()
	{
		Launcher.Boot();
		Launcher.Do("press Play");
		Assert.IsType<AlleyBallSelectPage>(Page);
		Launcher.Do("press Statistics");
		Assert.IsType<StatisticsPage>(Page);

		// Escape pops the history just as the back button does, returning to the selection page
		// rather than to the title.
		Launcher.Do("key Escape");
		Assert.IsType<AlleyBallSelectPage>(Page);
		Launcher.Do("press ButtonBack");
		Assert.IsType<TitlePage>(Page);
		Assert.False(Application.QuitRequested);

		// With the title showing and nothing left to pop, Escape requests a quit, which the back
		// button press above did not do.
		Launcher.Do("key Escape");
		Assert.True(Application.QuitRequested);
	}

	[Fact]
	public void DraggingASliderSavesItsVolume()
	{
		Launcher.Boot();
		Launcher.Do("press ButtonSettings");
		Vector2 soundDot = Launcher.PixelOf("SliderDot");

		// The {1} placeholder keeps y fixed. A drag 1000 pixels to the left overshoots the
		// slider's end and clamps it to 0; only the sound effect volume changes, and the track
		// volume stays at 0.5.
		Launcher.Do(string.Format("swipe {0} {1} {2} {1}", soundDot.x, soundDot.y, soundDot.x - 1000));
		Assert.Equal(0f, PlayerPrefs.GetFloat(SaveDataTags.sfxVolume));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat(SaveDataTags.trackVolume));

		// The dot is located again because the first drag moved it; dragging 1000 pixels to the
		// right clamps the volume at 1.
		soundDot = Launcher.PixelOf("SliderDot");
		Launcher.Do(string.Format("swipe {0} {1} {2} {1}", soundDot.x, soundDot.y, soundDot.x + 1000));
		Assert.Equal(1f, PlayerPrefs.GetFloat(SaveDataTags.sfxVolume));
	}

	[Fact]
	public void StatisticsShowTheFiguresAndResetZeroesTheKeysItNames()
	{
		Launcher.Boot();
		// These values are saved before the statistics page opens, so the page shows them when it
		// is built.
		PlayerPrefs.SetInt("Best Score", 187);
		PlayerPrefs.SetInt("Number of Gutters", 4);
		PlayerPrefs.SetInt("Most Gutters", 11);
		Launcher.Do("press Play");
		Launcher.Do("press Statistics");
		Assert.Contains("Best Score: 187", Launcher.Do("show"));

		Launcher.Do("press Reset Statistics");

		Assert.Equal(0, PlayerPrefs.GetInt("Best Score"));
		Assert.Equal(0, PlayerPrefs.GetInt("Number of Gutters"));
		Assert.Contains("Best Score: 0", Launcher.Do("show"));
		Assert.Contains("Most Gutters: 0", Launcher.Do("show"));
	}

	[Fact]
	public void InfoPageOpensHelpMailRatingAndSocialLinks()
	{
		Launcher.Boot();
		Launcher.Do("press ButtonHelp");
		Launcher.Do("press Support");
		Launcher.Do("press ButtonTwitter");
		Launcher.Do("press ButtonFacebook");
		Launcher.Do("press Rate Game");

		// Four presses open four URLs in press order: Support opens a mail link first, and Rate
		// Game opens the last one and also sets GameRated.
		Assert.Equal(4, Application.OpenedURLs.Count);
		Assert.StartsWith("mailto:", Application.OpenedURLs[0]);
		Assert.StartsWith("https://play.google.com/", Application.OpenedURLs[3]);
		Assert.True(PlayerPrefsX.GetBool("GameRated"));
		Launcher.Do("press Help");
		Assert.IsType<HelpPage>(Page);
	}

	[Fact]
	public void LadderAndPassAndPlayPagesShowTheirChoices()
	{
		Launcher.Boot();
		Launcher.Do("press Vs");
		Assert.IsType<SurvivalModePage>(Page);
		Assert.Contains("From: ", Launcher.Do("show"));

		Launcher.Do("press ButtonBack");
		Launcher.Do("press Pass and Play");
		// Okay must be pressed before the pass-and-play page is current.
		Launcher.Do("press Okay");
		Assert.IsType<PassAndPlayPage>(Page);
		Assert.Contains("2 Players | 3 Players | 4 Players", Launcher.Do("show"));
	}

	[Fact]
	public void VersusFromTheFriendsPageEndsPassAndPlayAndOkayFromTheLadderHidesTheCarousel()
	{
		Launcher.Boot();
		FutileMain.instance.GoToPage(AB2PageType.BowlingWithFriendsPage);
		Engine.Run(0.5f);
		Launcher.Do("press Pass and Play");
		Assert.True(FutileMain.instance.PassAndPlay);
		// Escape leaves the pass-and-play choice; pressing VS Computer then turns PassAndPlay back
		// off.
		Launcher.Do("key Escape");
		Launcher.Do("press VS Computer");
		Assert.IsType<SurvivalModePage>(Page);
		Assert.False(FutileMain.instance.PassAndPlay);

		// Recording the ladder page in the history makes the selection page act as if it was
		// opened from the ladder, so Okay hides the first two carousel children.
		FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.SurvivalModePage);
		FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
		Engine.Run(0.5f);
		Transform carousel = GameObject.Find("Selection").transform;
		Assert.True(carousel.GetChild(0).gameObject.activeSelf);
		Launcher.Do("press Okay");
		Assert.False(carousel.GetChild(0).gameObject.activeSelf);
		Assert.False(carousel.GetChild(1).gameObject.activeSelf);
	}

	[Fact]
	public void PagesNoButtonLeadsToAreBuiltWhenAskedFor()
	{
		Launcher.Boot();
		foreach (AB2PageType type in new[] {AB2PageType.VSComputerPage, AB2PageType.VirtualLeaguePage, AB2PageType.VLFinalPage, AB2PageType.BowlingWithFriendsPage, AB2PageType.AchievementsPage})
		{
			FutileMain.instance.GoToPage(type);
			Engine.Run(0.5f);
			// The enum value BowlingWithFriendsPage builds a class named BowlWithFriendsPage,
			// hence the Replace; the other values match their class names exactly.
			Assert.Equal(type.ToString().Replace("BowlingWithFriends", "BowlWithFriends"), Page.GetType().Name);
		}
		Assert.DoesNotContain(Engine.Log, line => line.Contains("Exception"));
	}

	[Fact]
	public void AnEmptyHistoryGoesBackToTheTitleAndTheCurrentPageIsNotRebuilt()
	{
		Launcher.Boot();
		// With an empty history, Peak gives None and Pop falls back to TitlePage.
		Assert.Equal(AB2PageType.None, FutileMain.instance.BackRecord.Peak());
		Assert.Equal(AB2PageType.TitlePage, FutileMain.instance.BackRecord.PopBackRecord());

		AB2Page title = Page;
		Launcher.Do("show");
		FutileMain.instance.GoToPage(AB2PageType.TitlePage);
		Engine.Run(0.5f);
		Assert.Same(title, Page);
		// An empty sounds line shows that going to the page already showing played nothing.
		Assert.Contains("sounds: \n", Launcher.Do("show"));
	}
}
