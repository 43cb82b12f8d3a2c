/*
 * Shows the single-player results screen: a column of statistics read from saved preferences, with
 * buttons to replay or go back to the main menu. The constructor counts finished games to decide
 * when to ask for a rating. Start builds the buttons and panel before it fills and places the
 * statistic lines, because the line spacing depends on the panel's height.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GameOverPage : AB2Page
{
	FSprite background;
	FButton playAgain;
	FButton mainMenu;

	List<FLabel> label = new List<FLabel> ();
	List<string> strings = new List<string> ();
	Vector2 anchorPoint;

	public GameOverPage ()
	{
		// Unless rating prompts are turned off, every second finished game shows the rating
		// pop-up: a stored count of 1 becomes 2, shows the pop-up and is reset to 0.
		if (!PlayerPrefsX.GetBool ("NeverRate")) {
			int playThroughs = PlayerPrefs.GetInt ("SinglePlayThroughs");
			PlayerPrefs.SetInt ("SinglePlayThroughs", playThroughs + 1);
			if (playThroughs + 1 == 2) {
				NativeWrapper.RateGamePopUp ();
				PlayerPrefs.SetInt ("SinglePlayThroughs", 0);
			}
		}
	}
	
	public override void Start ()
	{
		anchorPoint = new Vector2 (0.0f, 0.5f); 
		
		mainMenu = new FButton ("MenuButton", "MenuButtonDown");
		mainMenu.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuMainMenu"), Color.green);
		mainMenu.SetPosition (0, - (mainMenu.sprite.height * 4));
		AddChild (mainMenu);
		mainMenu.SignalRelease += HandleMainMenuRelease;
		mainMenu.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

		playAgain = new FButton ("MenuButton", "MenuButtonDown");
		playAgain.AddLabel (FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString ("MenuPlayAgain"), Color.green);
		playAgain.SetPosition (0, - (playAgain.sprite.height * 2.75f));
		AddChild (playAgain);
		playAgain.SignalRelease += HandlePlayAgainRelease;
		playAgain.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
		
		background = new FSprite ("BackgroundPanel");
		// The panel's centre is one button height plus half the panel height above the play-again
		// button, so it sits just above it.
		background.SetPosition (0, playAgain.GetPosition ().y + playAgain.sprite.height + (background.height * 0.5f));
		AddChild (background);
		
		SetupStrings ();
		SetupLabel ();
	}
	
	private void HandleMainMenuRelease (FButton button) {
		MainMenuRelease ();
	}

	public void MainMenuRelease () {
		FutileMain.instance.Audio.PlaySound ("Menu/button_menu_22k");
		Application.LoadLevelAsync ("MainMenu");
		TempAdCenterHandler.ShowVideoAd ();
	}
	
	private void HandlePlayAgainRelease (FButton button) {
		FutileMain.instance.Audio.PlaySound ("Menu/start_game_22k");
		PlayerPrefs.SetString ("Paused", "false");
		Application.LoadLevelAsync ("main");
		TempAdCenterHandler.ShowVideoAd ();
		
		NativeWrapper.FlurryLogEvent ("SP New Game");
	}
	
	private void SetupStrings () {
		// Ten lines in a fixed order; SetupLabel's wider gaps depend on indices 5 and 7 being the
		// consecutive-spares and frames-played lines.
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelFinalScore") + ": " + PlayerPrefs.GetInt ("Player0TotalScore"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelTotalStrikes") + ": " + PlayerPrefs.GetInt ("Player0TotalStrikes"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelTotalSpares") + ": " + PlayerPrefs.GetInt ("Player0TotalSpares"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelTotalGutters") + ": " + PlayerPrefs.GetInt ("Player0TotalGutters"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelConsecutiveStrikes") + ": " + PlayerPrefs.GetInt ("Player0ConsecutiveStrikes"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelConsecutiveSpares") + ": " + PlayerPrefs.GetInt ("Player0ConsecutiveSpares"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelCareerAverage") + ": " + PlayerPrefs.GetInt ("Player0AverageScore"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelTotalFramesPlayed") + ": " + PlayerPrefs.GetInt ("Player0FramesBowled"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelCoinsEarned") + ": " + PlayerPrefs.GetInt ("TotalCoinsThisGame"));
		strings.Add (FutileMain.instance.Localisation.GetString ("LabelCoinsTotal") + ": " + PlayerPrefs.GetInt ("TotalCoinsInGame"));
	}

	private void SetupLabel () {
		float offset = 0;
		float offsetMultiplier = 2f;
		// The spacing step is the panel height divided by the line count plus two, so ten lines
		// get a twelfth of the panel each, leaving room for the two wider gaps.
		float maxLabelSpace = background.height / (strings.Count + offsetMultiplier);

		for (int i = 0; i < strings.Count; i++) {
			label.Add (new FLabel (FutileMain.instance.fontGeneral, strings [i]));
			label [i].color = Color.blue;
			label [i].SetAnchor (anchorPoint);
			label [i].scale = 0.8f;
			// Lines are left-anchored 40 percent of the panel width left of centre, starting 42.5
			// percent of its height above centre.
			label [i].SetPosition (-(background.width * 0.4f), background.GetPosition ().y + (background.height * 0.425f) + offset);
			AddChild (label.Last ());

			// After the sixth and eighth lines the gap grows to 1.5 steps, which splits the list
			// into groups.
			if (i == 5 || i == 7) {
				offset -= maxLabelSpace * 1.5f;
			} else {
				offset -= maxLabelSpace;
			}
		}
	}
}
