/*
 * The multiplayer lobby menu, drawn with Unity's immediate-mode GUI on top of NewBaseMenu. On each
 * OnGUI pass it looks up the "MultiplayerGameHandler" object and reads its currentMenu to choose
 * one of four button layouts: no match, your turn, their turn or game over. When that object is
 * missing, nothing is drawn. Buttons that leave the menu switch _currentMode to MoveOut so they
 * act once, tear down the handler through DestroyCarousel, and start a coroutine. The coroutine
 * writes PlayerPrefs flags, sets FutileMain.instance.MultiplayerState and MatchID, and additively
 * loads the "main" scene. State is shared with other code through PlayerPrefs keys such as
 * "MultiplayerMoving", "LoaderActive", "CurMatch" and "MultiplayerActive".
 */
using UnityEngine;
using System.Collections;
using Stores;
using System.Collections.Generic;
using System;
public class NewGameCenterMenu : NewBaseMenu {

	/// <summary>
	/// The Y of the middle button row. The other two rows sit 1.1 button heights above and below
	/// it.
	/// </summary>
	private float _buttonYPos;

	/// <summary>
	/// The match ID handed from StartMultiplayerGame or StartRematch to the coroutine, which copies
	/// it into FutileMain.instance.MatchID.
	/// </summary>
	private string _matchToLoad;

	/// <summary>
	/// Localised button labels, fetched once in CustomStart and reused on every GUI pass.
	/// </summary>
	private string _startGame;
	private string _exitGame;
	private string _newGame;
	private string _rematch;
	private string _removeGame;
	private string _mainMenu;

	protected override void CustomStart ()
	{
		NativeWrapper.HideAd();
		NativeWrapper.InMenu(true);

		// Rows are anchored at 82% of the screen height, and buttons start two button widths past
		// the right edge. For example, a screen width of 1024 and a button width of 200 give an
		// origin of 1424.
		_buttonYPos = _screenHeight*.82f;
		_originPosition  =_screenWidth + (_buttonWidth * 2);
		_currentPosition  = _originPosition;

		// Both flags are reset so NoMatchMenu draws its button. The load coroutines set them back
		// to true.
		PlayerPrefs.SetString("MultiplayerActive", "false");

		PlayerPrefsX.SetBool("LoaderActive",false);

		// es, de, fr, it and ru share Roboto-Bold, while ja, ko and zh-CHS each get their own font
		// and top padding. Korean and Chinese also switch to top-centred text at size 36. Any
		// other language keeps the style's existing font.
		if (FutileMain.instance.Localisation.SystemLanguage().Equals("es")
		    || FutileMain.instance.Localisation.SystemLanguage().Equals("de")
		    || FutileMain.instance.Localisation.SystemLanguage().Equals("fr")
		    || FutileMain.instance.Localisation.SystemLanguage().Equals("it")
		    || FutileMain.instance.Localisation.SystemLanguage().Equals("ru"))
			_menuButtons.button.font = Resources.Load("Roboto-Bold") as Font;
		else if (FutileMain.instance.Localisation.SystemLanguage().Equals("ja")) {
			_menuButtons.button.font = Resources.Load("HiraginoKakuGothicStd") as Font;
			_menuButtons.button.padding.top = 25;
		} else if (FutileMain.instance.Localisation.SystemLanguage().Equals("ko")) {
			_menuButtons.button.font = Resources.Load("AdobeGothicStd-Bold") as Font;
			_menuButtons.button.padding.bottom = 0;
			_menuButtons.button.padding.top = 15;
			_menuButtons.button.alignment = TextAnchor.UpperCenter;
			_menuButtons.button.fontSize = 36;
		} else if (FutileMain.instance.Localisation.SystemLanguage().Equals("zh-CHS")) { 
			_menuButtons.button.font = Resources.Load("AdobeHeitiStd-Regular") as Font;
			_menuButtons.button.padding.bottom = 0;
			_menuButtons.button.padding.top = 15;
			_menuButtons.button.alignment = TextAnchor.UpperCenter;
			_menuButtons.button.fontSize = 36;				
		}

		_startGame = FutileMain.instance.Localisation.GetString("MenuStartGame");
		_exitGame = FutileMain.instance.Localisation.GetString("MenuExitGame");
		_newGame = FutileMain.instance.Localisation.GetString("MenuNewGame");
		_rematch = FutileMain.instance.Localisation.GetString("MenuRematch");
		_removeGame = FutileMain.instance.Localisation.GetString("MenuRemoveMatch");
		_mainMenu = FutileMain.instance.Localisation.GetString("MenuMainMenu");
	}
	
	protected override void CustomUpdate ()
	{
		switch (_currentMode){
		case Mode.MoveIn:

			break;
		case Mode.Stationary:
			break;
		case Mode.MoveOut:
			break;

			
		}
	}
	

	protected override void CustomOnGUI()
	{
		// Once DestroyCarousel has destroyed this object, the check fails and no buttons are drawn
		// from then on, so no further clicks can arrive while the scene loads. A currentMenu
		// outside 0 to 3 also draws nothing.
		if (GameObject.Find("MultiplayerGameHandler")){
			switch(GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>().currentMenu)
			{
			case 0:
				NoMatchMenu();
				break;
			case 1:
				YourTurnMenu();
				break;
			case 2:
				TheirTurnMenu();
				break;
			case 3:
				GameOverMenu();
				break;
				
			default:
				break;	
			}
		}
	}
	
	public void NoMatchMenu(){
		// The unbraced if wraps the whole button, so New Game is hidden while LoaderActive is
		// true. That is the case after a load coroutine has set it.
		if (!PlayerPrefsX.GetBool("LoaderActive"))
		if (GUI.Button(new Rect(_currentPosition, (_buttonYPos + (_buttonHeight* 1.1F)), _buttonWidth, _buttonHeight ), _newGame)){
			// Once MoveOut is set, further clicks on leave buttons are ignored, so a new game is
			// started at most once.
			if (_currentMode != Mode.MoveOut){
				_animationTime = 0;
				_currentMode = Mode.MoveOut;
				NativeWrapper.InMenu(false);
				
				NativeWrapper.HideLoading();	
					
				NativeWrapper.FlurryLogEvent("MP New Game");
				
				FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
				FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
				
				DestroyCarousel();
				StartCoroutine(NewMultiplayerGame());	
			}	
		}
	}	
	
	public void YourTurnMenu(){
		MultiplayerGameHandler multiplayerGameHandler = GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>();
		if (GUI.Button(new Rect(_currentPosition, _buttonYPos - (_buttonHeight* 1.1F), _buttonWidth, _buttonHeight ), _startGame)){
			// Start and Exit act only while "MultiplayerMoving" is exactly the string "false". A
			// missing key reads as an empty string, so the buttons then do nothing.
			if (PlayerPrefs.GetString("MultiplayerMoving") == "false"){
				if (_currentMode != Mode.MoveOut){
					_animationTime = 0;
					_currentMode = Mode.MoveOut;
					NativeWrapper.InMenu(false);
					
					NativeWrapper.HideLoading();	
					
					NativeWrapper.FlurryLogEvent("MP Player Turn");
					
					FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
					FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
				
					// The match is read and stored in CurMatch before DestroyCarousel removes the
					// handler that supplied it.
					string match = multiplayerGameHandler.ReturnMatch();
					PlayerPrefs.SetString("CurMatch", match);
					DestroyCarousel();
					StartMultiplayerGame(match);
				}
			}
		}
		
		if (GUI.Button(new Rect(_currentPosition, _buttonYPos, _buttonWidth, _buttonHeight ), _exitGame)){
			if (PlayerPrefs.GetString("MultiplayerMoving") == "false"){
				FutileMain.instance.Audio.PlaySound("Menu/button_menu_22k");
				// Exit writes the string "false" to CurMatch and lets the handler end the match.
				// No MoveOut is set, so the menu stays up and these buttons remain clickable.
				PlayerPrefs.SetString("CurMatch", "false");
				multiplayerGameHandler.EndGame();
			}
		}
		
		// This is the same new-game flow as in NoMatchMenu, but without the LoaderActive check.
		if (GUI.Button(new Rect(_currentPosition, (_buttonYPos + (_buttonHeight* 1.1F)), _buttonWidth, _buttonHeight ), _newGame)){
			if (_currentMode != Mode.MoveOut){
				_animationTime = 0;
				_currentMode = Mode.MoveOut;
				NativeWrapper.InMenu(false);
				
				NativeWrapper.HideLoading();	
					
				NativeWrapper.FlurryLogEvent("MP New Game");
				
				FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
				FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
				
				DestroyCarousel();
				StartCoroutine(NewMultiplayerGame());	
			}	
		}
	}	
	
	public void TheirTurnMenu(){
		MultiplayerGameHandler multiplayerGameHandler = GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>();
		// The top button returns to the MainMenu scene. Unlike the other leave buttons, it does
		// not call DestroyCarousel first.
		if (GUI.Button(new Rect(_currentPosition, _buttonYPos - (_buttonHeight* 1.1F), _buttonWidth, _buttonHeight ), _mainMenu)){
			if (PlayerPrefs.GetString("MultiplayerMoving") == "false"){
				if (_currentMode != Mode.MoveOut){
					_animationTime = 0;
					_currentMode = Mode.MoveOut;
					NativeWrapper.InMenu(false);
					
					NativeWrapper.HideLoading();		
					
					FutileMain.instance.Audio.PlaySound("Menu/button_menu_22k");
					FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
					// LoadLevelAsync replaces the loaded scenes, whereas the coroutines below load
					// "main" additively and keep this scene.
					Application.LoadLevelAsync("MainMenu");
				}
			}
		}
		
		if (GUI.Button(new Rect(_currentPosition, _buttonYPos, _buttonWidth, _buttonHeight ), _exitGame)){
			if (PlayerPrefs.GetString("MultiplayerMoving") == "false"){
				FutileMain.instance.Audio.PlaySound("Menu/button_menu_22k");
				PlayerPrefs.SetString("CurMatch", "false");
				multiplayerGameHandler.EndGame();
			}
		}
					
		if (GUI.Button(new Rect(_currentPosition, (_buttonYPos + (_buttonHeight* 1.1F)), _buttonWidth, _buttonHeight ), _newGame)){
			if (_currentMode != Mode.MoveOut){
				_animationTime = 0;
				_currentMode = Mode.MoveOut;
				NativeWrapper.InMenu(false);					
				NativeWrapper.HideLoading();
				
				NativeWrapper.FlurryLogEvent("MP New Game");
				
				FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
				FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
					
				DestroyCarousel();					
				StartCoroutine(NewMultiplayerGame());	
			}	
		}
	}	
	
	public void GameOverMenu(){
		MultiplayerGameHandler multiplayerGameHandler = GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>();
		// The rematch button appears only when both the canRematch field and MatchCanRematch() are
		// true. Otherwise the top row stays empty.
		if (multiplayerGameHandler.canRematch){
			if (multiplayerGameHandler.MatchCanRematch()){
				if (GUI.Button(new Rect(_currentPosition, _buttonYPos - (_buttonHeight* 1.1F), _buttonWidth, _buttonHeight ), _rematch)){
					if (PlayerPrefs.GetString("MultiplayerMoving") == "false"){
						if (_currentMode != Mode.MoveOut){
							_animationTime = 0;
							_currentMode = Mode.MoveOut;
							NativeWrapper.InMenu(false);							
							NativeWrapper.HideLoading();	
							
							NativeWrapper.FlurryLogEvent("MP New Game");
							
							FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
							FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
							
							
							string match = multiplayerGameHandler.ReturnMatch();
							DestroyCarousel();
							StartRematch(match);
						}
					}
				}
			}
		}
		// Remove clears CurMatch and asks the handler to remove the match. The menu stays in
		// place.
		if (GUI.Button(new Rect(_currentPosition, _buttonYPos, _buttonWidth, _buttonHeight ), _removeGame)){
			if (PlayerPrefs.GetString("MultiplayerMoving") == "false"){
				FutileMain.instance.Audio.PlaySound("Menu/button_menu_22k");
				PlayerPrefs.SetString("CurMatch", "false");
				multiplayerGameHandler.RemoveGame();
			}
		}
		if (GUI.Button(new Rect(_currentPosition, (_buttonYPos + (_buttonHeight* 1.1F)), _buttonWidth, _buttonHeight ), _newGame)){
			if (_currentMode != Mode.MoveOut){
				_animationTime = 0;
				_currentMode = Mode.MoveOut;
				NativeWrapper.InMenu(false);
				
				NativeWrapper.HideLoading();	
				
				NativeWrapper.FlurryLogEvent("MP New Game");
				
				FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
				FutileMain.instance.Audio.PlaySound("Menu/slideout_22k");
				
				DestroyCarousel();
				StartCoroutine(NewMultiplayerGame());	
			}	
		}
	}	
	
	/// <summary>
	/// Ends the carousel, then destroys the handler object at once so CustomOnGUI stops finding it
	/// in the same frame. If the object is missing, Find returns null and the resulting exception
	/// is caught and ignored, so the call does nothing.
	/// </summary>
	public void DestroyCarousel(){
		try {
			GameObject.Find("MultiplayerGameHandler").GetComponent<MultiplayerGameHandler>().EndCarousel();
			DestroyImmediate(GameObject.Find("MultiplayerGameHandler"));
		} catch (Exception) {
			
		}
		
	}
	
	/// <summary>
	/// Moves the pending CurMultiCoin into TotalCoinsInGame and zeroes it, so a second call adds
	/// nothing. For example, a total of 500 and a pending 120 become 620 and 0.
	/// </summary>
	private void AddMultiCoins(){
		PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + PlayerPrefs.GetInt("CurMultiCoin"));
		PlayerPrefs.SetInt("CurMultiCoin", 0);
	}
	
	private void StartMultiplayerGame( string match){
		// The coroutine takes no arguments, so the match ID travels through _matchToLoad.
		_matchToLoad = match;
		StartCoroutine(LoadMultiplayerMatch());
	}
	
	private void StartRematch (string rematch){
		_matchToLoad = rematch;
		StartCoroutine(LoadRematch());
	}
	
	/// <summary>
	/// All three coroutines follow the same sequence and differ only in the MultiplayerState they
	/// set, and in whether they set MatchID. They remove "Selection", set Paused and
	/// MultiplayerActive to "true", set GameInitiated to "false" and LoaderActive to true, wait a
	/// quarter second of scaled time, and then load "main" additively. This one leaves MatchID at
	/// whatever value it already had.
	/// </summary>
	private IEnumerator NewMultiplayerGame(){
		DestroyImmediate(GameObject.Find ("Selection"));		
		PlayerPrefs.SetString("Paused","true");				
		PlayerPrefs.SetString("MultiplayerActive", "true");		
		PlayerPrefs.SetString("GameInitiated", "false");			
		PlayerPrefsX.SetBool("LoaderActive",true);
		FutileMain.instance.MultiplayerState = MultiplayerState.NewGame;		
		yield return new WaitForSeconds(.25F);
		AsyncOperation async = Application.LoadLevelAdditiveAsync("main");
		yield return async;
	}
	
	private IEnumerator LoadMultiplayerMatch(){
		DestroyImmediate(GameObject.Find ("Selection"));
		PlayerPrefs.SetString("Paused","true");				
		PlayerPrefs.SetString("MultiplayerActive", "true");		
		PlayerPrefs.SetString("GameInitiated", "false");			
		PlayerPrefsX.SetBool("LoaderActive",true);
		// The match chosen in YourTurnMenu reaches the loaded scene only through
		// FutileMain.instance.MatchID.
		FutileMain.instance.MultiplayerState = MultiplayerState.StartGame;	
		FutileMain.instance.MatchID = _matchToLoad;	
		yield return new WaitForSeconds(.25F);
		AsyncOperation async = Application.LoadLevelAdditiveAsync("main");
		yield return async;
	}

	private IEnumerator LoadRematch(){
		DestroyImmediate(GameObject.Find ("Selection"));
		PlayerPrefs.SetString("Paused","true");				
		PlayerPrefs.SetString("MultiplayerActive", "true");		
		PlayerPrefs.SetString("GameInitiated", "false");			
		PlayerPrefsX.SetBool("LoaderActive",true);
		// The rematch uses the ID of the finished match read from the handler in GameOverMenu.
		FutileMain.instance.MultiplayerState = MultiplayerState.Rematch;		
		FutileMain.instance.MatchID = _matchToLoad;	
		yield return new WaitForSeconds(.25F);
		AsyncOperation async = Application.LoadLevelAdditiveAsync("main");
		yield return async;
	}	
	

	
	
}
