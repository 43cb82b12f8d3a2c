/*
 * Shows a help panel once per game mode when play begins, with the game paused while it is up. The
 * static Activation flags outlive each page instance, so once a mode's help has been dismissed
 * that mode skips straight back to play. Start works out the mode, picks the help, and then either
 * exits at once or shows the panel and wires its button.
 */
using UnityEngine;

public static class Activation
{
	/// <summary>
	/// Each flag becomes true when that mode's help button is pressed, and nothing here sets it
	/// back.
	/// </summary>
	public static bool isActiveSingle = false;
	public static bool isActiveMultiplayer;
	public static bool isActivePractice;
}

public class InGameHelpPage : AB2Page
{
	enum GameType
	{
		singlePlayer,
		multiPlayer,
		practice
	}

	HelpPanel helpPanel;
	bool isActive;
	GameType gameType;

	public InGameHelpPage () {
		// The game is paused as the page is built; leaving through ExitHelp hands control back to
		// the play page.
		GameState.instance.PauseGame ();
	}
	
	public override void Start ()
	{
		SetupMatchTypeHelp ();

		HelpType helpType = PickHelp ();

		//If there's no Help don't show Help
		if (helpType == HelpType.None) {
			ExitHelp ();
			return;
		}

		//Show Help instead
		Futile.atlasManager.LoadAtlas ("Atlases/HelpAtlas");
		helpPanel = new HelpPanel ((int)helpType);
		AddChild (helpPanel);
		SetupHandlerButtonRelease ();
	}

	public bool SetupMatchTypeHelp () {
		
		//Multiplayer
		if (PlayerPrefs.GetInt ("numberOfPlayers") > 1) {
			gameType = GameType.multiPlayer;
			isActive = !Activation.isActiveMultiplayer;
		} else if (GameObject.FindObjectOfType (typeof(GameController))) {
			//Single Player
			gameType = GameType.singlePlayer;
			isActive = !Activation.isActiveSingle;
		} else {
			//Practice
			gameType = GameType.practice;
			isActive = !Activation.isActivePractice;
		}
		
		return isActive;
	}

	#region HelpSelection

	private HelpType PickHelp() {
		if (gameType == GameType.singlePlayer) {
			if (!Activation.isActiveSingle) {
				return HelpType.SinglePlayer;
			}
		} else if (gameType == GameType.multiPlayer) {
			if (!Activation.isActiveMultiplayer) {
				return HelpType.Multiplayer;
			}
		} else {
			if (!Activation.isActivePractice) {
				return HelpType.Practice;
			}
		}

		return HelpType.None;
	}

	#endregion

	#region Setup Button

	private void SetupHandlerButtonRelease() {
		// The exit handler is subscribed first, so it runs before the handler that marks this
		// mode's help as seen.
		helpPanel.Button.SignalRelease += HandleHelpButtonRelease;
		
		if (gameType == GameType.singlePlayer) {
			if (!Activation.isActiveSingle) {
				helpPanel.Button.SignalRelease += HandleSingleButtonRelease;
			}
		} else if (gameType == GameType.multiPlayer) {
			if (!Activation.isActiveMultiplayer) {
				helpPanel.Button.SignalRelease += HandleMultiplayerButtonRelease;
			}
		} else {
			if (!Activation.isActivePractice) {
				helpPanel.Button.SignalRelease += HandlePracticeButtonRelease;
			}
		}
	}
	
	public void ExitHelp () {
		Futile.atlasManager.UnloadAtlas ("Atlases/HelpAtlas");

		if (gameType == GameType.singlePlayer) {
			FutileMain.instance.GoToPage (AB2PageType.InGamePage);
		} else if (gameType == GameType.multiPlayer) {
			FutileMain.instance.GoToPage (AB2PageType.InGamePage);
		} else if (gameType == GameType.practice) {
			FutileMain.instance.GoToPage (AB2PageType.Practice);
		}

		// Multiplayer and single player then both need an object tagged as the game controller
		// that carries a GameController; practice skips this step.
		if (PlayerPrefs.GetInt ("numberOfPlayers") > 1 || GameObject.FindObjectOfType (typeof(GameController))) {
			FutileMain.instance.SetPageVisible (false);
			GameObject.FindGameObjectWithTag (Tags.gameController).GetComponent<GameController> ().TextLoaderWithoutDelay ();
		}
	}

	private void HandleHelpButtonRelease (FButton button) {
		ExitHelp ();
	}

	private void HandleSingleButtonRelease (FButton button) {
		Activation.isActiveSingle = true;
		isActive = false;
	}

	private void HandleMultiplayerButtonRelease (FButton button) {
		Activation.isActiveMultiplayer = true;
		isActive = false;
	}

	private void HandlePracticeButtonRelease (FButton button) {
		Activation.isActivePractice = true;
		isActive = false;
	}

	#endregion
}
