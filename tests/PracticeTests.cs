using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Practice through the start: Title -> Practice, the pin selector, a throw, pause.
/// </summary>
public class PracticeTests
{
	/// <summary>
	/// Boots, loads Practice and passes the in-game help (shown once per run) to the practice page.
	/// </summary>
	private static void StartPractice()
	{
		Launcher.Boot();
		Launcher.Do("press Practice");
		Assert.Equal("Practice", Application.loadedLevelName);
		if (FutileMain.instance.currentPage is InGameHelpPage)
		{
			Launcher.Do("press BackgroundPanel");
		}
		Assert.IsType<PracticePage>(FutileMain.instance.currentPage);
	}

	private static string[] StoodPins()
	{
		return GameObject.FindGameObjectsWithTag(Tags.pin)
			.Where(p => p.transform.rotation == Quaternion.identity)
			.Select(p => p.name).OrderBy(n => n).ToArray();
	}

	[Fact]
	public void RemovedPinStaysOutAfterAThrowAndAllStandAfterPause()
	{
		StartPractice();
		Launcher.Do("press 3");
		Launcher.Do("press Done");
		Assert.False(GameState.instance.IsPaused);

		Launcher.Do("knock 1 2");
		int soundsBefore = FSoundManager.soundsPlayed.Count;
		Launcher.Do("key W");
		Launcher.Do("wait 4");

		Assert.Contains("InGame/pin_hit_3", FSoundManager.soundsPlayed.Skip(soundsBefore));
		Assert.Equal(new[] {"Pin01", "Pin02", "Pin04", "Pin05", "Pin06", "Pin07", "Pin08", "Pin09", "Pin10"}, StoodPins());
		Assert.True(FutileMain.instance.currentPage.isVisible);
		Assert.Equal(0f, GameObject.FindGameObjectWithTag(Tags.bowlingBall).transform.position.z);

		Launcher.Do("press ButtonPause");
		Assert.IsType<InGamePausePage>(FutileMain.instance.currentPage);
		Assert.Equal(10, StoodPins().Length);

		Launcher.Do("press Resume Game");
		Assert.IsType<PracticePage>(FutileMain.instance.currentPage);
		Launcher.Do("press ButtonPause");
		Launcher.Do("press Main Menu");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.IsType<TitlePage>(FutileMain.instance.currentPage);
	}

	[Fact]
	public void ShrunkSelectorIgnoresPinsUntilTheTriangleReopensIt()
	{
		StartPractice();
		Launcher.Do("press Done");
		Launcher.Do("press 5");
		Assert.Contains("Pin05", StoodPins());

		// The shrunk triangle sits at the left edge, at half scale, on the screen's middle line.
		Vector2 triangle = Futile.StageToScreen(new Vector2(-Futile.screen.halfWidth + new FSprite("PracticePinTriangle").width * 0.25f + 10, 0));
		Launcher.Do(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", triangle.x, triangle.y));
		Assert.True(GameState.instance.IsPaused);

		Launcher.Do("press 5");
		Assert.DoesNotContain("Pin05", StoodPins());
	}
}
