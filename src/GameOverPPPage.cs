/*
 * Builds the results screen after a multiplayer or survival match from the scores saved in
 * PlayerPrefs, and in survival mode it also updates the run's saved statistics. Start lays out the
 * buttons and panel, then calls the setup helpers in a fixed order: header plate, player icons,
 * name and score lines, and then the winner line and trophies. The order matters because later
 * steps read what earlier ones built. The labels are placed beside the last icon, and the result
 * line sits under backgroundContainer's second child, which is the header plate. The winner list
 * filled last decides whether a survival run continues or resets, and which handler the play-again
 * button gets.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using TinyJSON;
using ActionBowling;

public class GameOverPPPage : AB2Page
{
	/// <summary>
	/// Holds the panel, header plate, icons, labels, result line and trophies; SetupResult relies
	/// on child 1 being the header plate sprite.
	/// </summary>
	FContainer backgroundContainer;
	FSprite background;
	FSprite gameOver;
	FButton playAgain;
	/// <summary>
	/// Holds the player icons in player order, so SetupTrophy can find player i's icon as child i.
	/// </summary>
	FContainer iconsContainer;

	List<FSprite> icons = new List<FSprite> ();
	/// <summary>
	/// Two labels per player, name then score, so player n's name line is label[2n]; survival mode
	/// rewrites label 0 and label 2.
	/// </summary>
	List<FLabel> label = new List<FLabel> ();
	Vector2 anchorPoint;
	FLabel result;
	List<string> strings = new List<string>();
	/// <summary>
	/// Zero-based indices of each player whose score no other player beats; more than one entry
	/// means a tie.
	/// </summary>
	List<int> wonPlayers = new List<int> ();

	public GameOverPPPage ()
	{
		TempAdCenterHandler.ShowVideoAd ();
		// The multiplayer atlas loaded here is unloaded by both handlers that leave for another
		// scene.
		Futile.atlasManager.LoadAtlas ("Atlases/MultiplayerAtlas");
	}
	
	public override void Start ()
	{
		anchorPoint = new Vector2 (0.0f, 0.5f); 

		FButton mainMenu = new FButton ("MenuButton", "MenuButtonDown");
		mainMenu.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuMainMenu"), Color.green);
		// Buttons hang below the screen centre: main menu 4 sprite heights down, play again 2.75
		// down.
		mainMenu.SetPosition (0, - (mainMenu.sprite.height * 4));
		AddChild (mainMenu);
		mainMenu.SignalRelease += HandleMainMenuRelease;
		mainMenu.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

		playAgain = new FButton ("MenuButton", "MenuButtonDown");
		// The label starts empty because its text depends on the mode and result decided at the
		// end of Start.
		playAgain.AddLabel (FutileMain.instance.fontGeneral, string.Empty, Color.green);
		playAgain.SetPosition (0, - (playAgain.sprite.height * 2.75f));
		AddChild (playAgain);

		backgroundContainer = new FContainer ();

		background = new FSprite ("BackgroundPanel");
		// The panel's centre is one button height plus half its own height above the play-again
		// button's centre, so the panel sits just above it.
		background.SetPosition (0, playAgain.GetPosition ().y + playAgain.sprite.height + background.height * 0.5f);
		backgroundContainer.AddChild (background);

		// Call order matters: the plate must become child 1 of backgroundContainer, icons must
		// exist before labels are positioned, and wonPlayers is only filled by SetupResult.
		SetupPlate ("NetworkGameOver");
		SetupPlayerIcons ();
		SetupPlayerScore ();
		SetupLabel ();
		SetupResult ();

		AddChild (backgroundContainer);

		if (PlayerPrefsX.GetBool (SaveDataTags.survivialMode)) {

			bool isPlayerWinner = false;

			// A tie that includes the local player (index 0) also counts as a win.
			for (int i = 0; i < wonPlayers.Count; i++) {

				if (wonPlayers [i] == 0) {
					isPlayerWinner = true;
				}
			}

			// level indexes the saved challenger order, so it must stay below that array's length;
			// it grows by one on each win and returns to 0 on a loss.
			string[] survivalArray = PlayerPrefsX.GetStringArray (SaveDataTags.survivalOrdering);
			int level = PlayerPrefs.GetInt (SaveDataTags.survivialModeLevel);
			Variant challenger = Utilities.PlayerProfile (survivalArray[level]);
			// The first and second players' name lines are relabelled as the local player and the
			// challenger.
			label [0].text = FutileMain.instance.Localisation.GetString ("LabelYou");
			label [2].text = challenger [JSONKeys.image].ToString ();

			// The second icon is hidden but stays in iconsContainer, and its list entry is swapped
			// for the challenger's icon at the old second icon's spot. Trophies were already
			// placed by SetupResult before this swap.
			icons [1].isVisible = false;
			icons.RemoveAt (1);
			icons.Add (new FSprite (challenger [JSONKeys.icon].ToString ()));
			iconsContainer.AddChild (icons.Last ());
			icons.Last ().SetPosition (-(background.width * 0.2f), background.GetPosition ().y);

			// The three survival stat lines step down from y 0 in 15-unit steps. They get their ':
			// value' suffix only once the outcome below is known.
			float stringOffset = 0f;

			FLabel labelChallengerDefeated = new FLabel (FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString ("LabelChallengersDefeated"));
			labelChallengerDefeated.color = Color.blue;
			labelChallengerDefeated.scale = 0.6f;
			labelChallengerDefeated.SetPosition (0, stringOffset);
			backgroundContainer.AddChild (labelChallengerDefeated);

			stringOffset -= 15f;

			FLabel labelSurvivalScore = new FLabel (FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString ("LabelSurvivalScore"));
			labelSurvivalScore.color = Color.blue;
			labelSurvivalScore.scale = 0.6f;
			labelSurvivalScore.SetPosition (0, stringOffset);
			backgroundContainer.AddChild (labelSurvivalScore);

			stringOffset -= 15f;

			FLabel labelAverage = new FLabel (FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString ("LabelAverage"));
			labelAverage.color = Color.blue;
			labelAverage.scale = 0.6f;
			labelAverage.SetPosition (0, stringOffset);
			backgroundContainer.AddChild (labelAverage);

			if (isPlayerWinner) {

				result.text = FutileMain.instance.Localisation.GetString ("LabelWinner") + ": " + FutileMain.instance.Localisation.GetString ("LabelYou");

				// Totals are saved before the labels read them back, so the labels show figures
				// that include this win.
				PlayerPrefs.SetInt (SaveDataTags.survivalChallengersDefeated, PlayerPrefs.GetInt (SaveDataTags.survivalChallengersDefeated) + 1);
				PlayerPrefs.SetInt (SaveDataTags.survivalScore, PlayerPrefs.GetInt (SaveDataTags.survivalScore) + PlayerPrefs.GetInt ("Player" + 0 + "TotalScore"));

				// The record keeps at most the last 21 winning scores, because a full list drops
				// its oldest entry before the new score is added. Scores 150, 160 and 171 total
				// 481 and average 160.33, which is stored as 160.
				List<int> averageArray = new List<int> (PlayerPrefsX.GetIntArray (SaveDataTags.survivalAverageRecord));

				if (averageArray.Count == 21) {
					averageArray.RemoveAt (0);
				}

				averageArray.Add (PlayerPrefs.GetInt ("Player" + 0 + "TotalScore"));

				int total = 0;

				for (int i = 0; i < averageArray.Count; i++) {
					total += averageArray [i];
				}

				float average = (float)total / averageArray.Count;

				PlayerPrefs.SetInt (SaveDataTags.survivalAverage, Convert.ToInt32 (Mathf.Round (average)));
				PlayerPrefsX.SetIntArray (SaveDataTags.survivalAverageRecord, averageArray.ToArray ());
				labelChallengerDefeated.text = labelChallengerDefeated.text + ": " + PlayerPrefs.GetInt (SaveDataTags.survivalChallengersDefeated);
				labelSurvivalScore.text = labelSurvivalScore.text + ": " + PlayerPrefs.GetInt (SaveDataTags.survivalScore);
				labelAverage.text = labelAverage.text + ": " + PlayerPrefs.GetInt (SaveDataTags.survivalAverage);

				// Advancing the level makes the next match use the next entry in the saved
				// challenger order.
				PlayerPrefs.SetInt (SaveDataTags.survivialModeLevel, PlayerPrefs.GetInt (SaveDataTags.survivialModeLevel) + 1);
				playAgain.label.text = FutileMain.instance.Localisation.GetString ("LabelNextChallenger");
				// The old plate is hidden rather than removed, so it stays child 1 of
				// backgroundContainer, and SetupPlate adds the new header as a further child.
				gameOver.isVisible = false;
				gameOver = null;
				SetupPlate ("Winner");
				playAgain.SignalRelease += HandleNexOpponentRelease;
				playAgain.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

			} else {

				result.text = FutileMain.instance.Localisation.GetString ("LabelWinner") + ": " + challenger [JSONKeys.image].ToString ();
				// On a loss the labels show the run's totals as they stood before this match. Then
				// every survival statistic is zeroed and the score record deleted, so the next run
				// starts from nothing.
				labelChallengerDefeated.text = labelChallengerDefeated.text + ": " + PlayerPrefs.GetInt (SaveDataTags.survivalChallengersDefeated);
				labelSurvivalScore.text = labelSurvivalScore.text + ": " + PlayerPrefs.GetInt (SaveDataTags.survivalScore);
				labelAverage.text = labelAverage.text + ": " + PlayerPrefs.GetInt (SaveDataTags.survivalAverage);

				PlayerPrefs.SetInt (SaveDataTags.survivalChallengersDefeated, 0);
				PlayerPrefs.SetInt (SaveDataTags.survivalScore, 0);
				PlayerPrefs.SetInt (SaveDataTags.survivialModeLevel, 0);
				PlayerPrefs.SetInt (SaveDataTags.survivalDifficulty, 0);
				PlayerPrefs.SetInt (SaveDataTags.survivalAverage, 0);
				PlayerPrefs.DeleteKey (SaveDataTags.survivalAverageRecord);

				playAgain.label.text = FutileMain.instance.Localisation.GetString ("MenuNewGame");
				gameOver.isVisible = false;
				gameOver = null;
				SetupPlate ("YouLose");
				playAgain.SignalRelease += HandlePlayAgainRelease;
				playAgain.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
			}
		} else {
			// Outside survival mode the button simply replays a normal match.
			playAgain.SignalRelease += HandlePlayAgainRelease;
			playAgain.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

			playAgain.label.text = FutileMain.instance.Localisation.GetString ("MenuPlayAgain");
		}

	}
	
	private void HandleMainMenuRelease (FButton button) {
		MainMenuRelease ();
	}

	public void MainMenuRelease () {
		// Clearing the survival flag here stops a later match from being treated as part of a
		// survival run.
		PlayerPrefsX.SetBool (SaveDataTags.survivialMode, false);
		FutileMain.instance.Audio.PlaySound ("Menu/button_menu_22k");
		Application.LoadLevelAsync ("MainMenu");
		Futile.atlasManager.UnloadAtlas ("Atlases/MultiplayerAtlas");
		TempAdCenterHandler.ShowVideoAd ();

	}
	
	private void HandlePlayAgainRelease (FButton button) {
		FutileMain.instance.Audio.PlaySound ("Menu/start_game_22k");
		PlayerPrefs.SetString ("Paused", "false");
		Application.LoadLevelAsync ("main");
		Futile.atlasManager.UnloadAtlas ("Atlases/MultiplayerAtlas");

		// Only the main-menu path clears the survival flag, so it is still set here and the
		// analytics event can tell a restarted survival run from a normal match.
		if (PlayerPrefsX.GetBool (SaveDataTags.survivialMode)) {
			NativeWrapper.FlurryLogEvent ("Survival New Game");
		} else {
			NativeWrapper.FlurryLogEvent ("PP New Game");
		}
	}

	private void HandleNexOpponentRelease (FButton button) {
		NativeWrapper.FlurryLogEvent ("VS Next Opponent");
		// Records this page so that back navigation from the survival page returns here.
		FutileMain.instance.BackRecord.AddBackRecord (AB2PageType.GameOverPP);
		FutileMain.instance.GoToPage (AB2PageType.SurvivalModePage);
	}

	private void SetupPlate (string header) {
		gameOver = new FSprite (header);
		// The header sits 40 percent of the panel height above the panel's centre.
		gameOver.SetPosition (0, background.GetPosition ().y + (background.height * 0.4f));
		backgroundContainer.AddChild (gameOver);
	}

	private void SetupPlayerIcons () {
		// Sprite names are one-based, so player index 0 uses Player1_icon.
		int players = PlayerPrefs.GetInt ("numberOfPlayers");
		iconsContainer = new FContainer ();

		for (int i = 0; i < players; i++) {
			icons.Add (new FSprite ("Player" + (i + 1) + "_icon"));
			iconsContainer.AddChild (icons.Last ());
		}

		backgroundContainer.AddChild (iconsContainer);

		// Icons form a column 20 percent of the panel width left of centre, 1.25 icon heights
		// apart, running from 1.25 heights above the panel centre to 2.5 below. Icons after the
		// fourth get no position.
		for (int i = 0; i < icons.Count; i++) {
			if (i == 0)
				icons [i].SetPosition (-(background.width * 0.2f), background.GetPosition ().y + (icons [i].height * 1.25f));
			else if (i == 1)
				icons [i].SetPosition (-(background.width * 0.2f), background.GetPosition ().y - (icons [i].height * 0f));
			else if (i == 2)
				icons [i].SetPosition (-(background.width * 0.2f), background.GetPosition ().y - (icons [i].height * 1.25f));
			else if (i == 3)
				icons [i].SetPosition (-(background.width * 0.2f), background.GetPosition ().y - (icons [i].height * 2.5f));
		}

	}

	private void SetupPlayerScore () {
		int players = PlayerPrefs.GetInt ("numberOfPlayers");

		// Each player adds two strings: the player label with the one-based number, then the score
		// label and score. The prefs keys stay zero-based.
		for (int i = 0; i < players; i++) {	
			int score = PlayerPrefs.GetInt ("Player" + i + "TotalScore");
			string scoreString = "Score" + (i + 1);
			strings.Add (FutileMain.instance.Localisation.GetString ("LabelPlayer") + " " + (i + 1));
			strings.Add (FutileMain.instance.Localisation.GetString ("LabelScore") + ": " + score.ToString ());
		}
	}

	private void SetupLabel () {
		float offset = 0;
		float offsetMultiplier = 2f;
		float labelSpacing = 15f;

		// Lines are left-anchored one icon width right of the last icon. After index 1, 3 or 5 (a
		// score line) the gap is 15 × 1.65 = 24.75, otherwise it is 15. So two players' four lines
		// sit at offsets 0, -15, -39.75 and -54.75.
		for (int i = 0; i < strings.Count; i++) {
			label.Add (new FLabel (FutileMain.instance.fontGeneral, strings [i]));
			label [i].color = Color.blue;
			label [i].SetAnchor (anchorPoint);
			label [i].scale = 0.7f;
			label [i].SetPosition (icons.Last ().GetPosition ().x + (icons.Last ().width * 1f), background.GetPosition ().y + (background.height * 0.185f) + offset);

			backgroundContainer.AddChild (label.Last ());	

			if (i == 1 || i == 3 || i == 5) {
				offset -= labelSpacing * 1.65f;
			} else {
				offset -= labelSpacing;
			}

		}
	}

	private void SetupResult () {
		int players = PlayerPrefs.GetInt ("numberOfPlayers");

		// A player wins if no other player has a strictly higher score, so ties give several
		// winners; scores 120, 150 and 150 give wonPlayers [1, 2].
		for (int i = 0; i < players; i++) {
			int score = PlayerPrefs.GetInt ("Player" + i + "TotalScore");
			bool isWinner = true;

			for (int j = 0; j < players; j++) {
				if (i != j) {
					int otherPlayerScore = PlayerPrefs.GetInt ("Player" + j + "TotalScore");

					if (otherPlayerScore > score) {
						isWinner = false;
					}
				}
			}

			if (isWinner) {
				wonPlayers.Add (i);
			}

		}


		if (wonPlayers.Count == 1) {
			string playerString = string.Format (FutileMain.instance.Localisation.GetString ("LabelPlayer") + " {0}", wonPlayers [0] + 1);
			string resultString = string.Format (FutileMain.instance.Localisation.GetString ("LabelWinner") + ": {0}", playerString);

			result = new FLabel (FutileMain.instance.fontGeneral, resultString);
			result.color = Color.blue;
			result.scale = 0.8f;


			// Child 1 of backgroundContainer is the header plate, so the result sits 0.9 plate
			// heights below the plate's centre; the cast fails if that child order changes.
			result.SetPosition (0f, backgroundContainer.GetChildAt (1).GetPosition ().y - (((FSprite)backgroundContainer.GetChildAt (1)).height * 0.9f));

			backgroundContainer.AddChild (result);
			SetupTrophy (wonPlayers);
		} else {
			// Each tied winner is listed as 'P' plus the one-based number, so indices 1 and 2 give
			// 'P2 P3 ' after the tie label.
			string resultString = FutileMain.instance.Localisation.GetString ("LabelTie") + ": ";

			for (int i = 0; i < wonPlayers.Count; i++) {
				string playerString = "P" + (wonPlayers [i] + 1) + " ";
				resultString += playerString;
			}

			result = new FLabel (FutileMain.instance.fontGeneral, resultString);
			result.color = Color.blue;
			result.scale = 0.8f;
			result.SetPosition (0f, backgroundContainer.GetChildAt (1).GetPosition ().y - (((FSprite)backgroundContainer.GetChildAt (1)).height * 0.9f));

			backgroundContainer.AddChild (result);
			SetupTrophy (wonPlayers);
		}
	}

	private void SetupTrophy (List<int> players) {
		// Player indices above 3 get no trophy. Each winner's trophy sits 1.25 icon widths left of
		// that player's icon, looked up in iconsContainer by index.
		for (int i = 0; i < 4; i++) {
			for (int j = 0; j < players.Count; j++) {
				if (i == players [j]) {
					FSprite trophyIcon = new FSprite ("NetworkTrophyIcon");
					trophyIcon.SetPosition (iconsContainer.GetChildAt (i).GetPosition ().x - ((FSprite)iconsContainer.GetChildAt (i)).width * 1.25f, iconsContainer.GetChildAt (i).GetPosition ().y);
					backgroundContainer.AddChild (trophyIcon);
				}
			}
		}

	}
}
