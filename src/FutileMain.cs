/*
 * Acts as the app's entry point and page router. Start sets up localisation first, because its
 * returned font name is needed by FutileSetup, which publishes the static instance, starts Futile
 * and loads atlases and fonts; only then are BackRecord, the callback handler and Audio created
 * and the first page opened. GoToPage builds the requested page, slides the old one out and calls
 * CreatePage, which puts the new one on the stage and starts it. Update maps Escape to per-page
 * back handling, and the string methods relay messages to CallBackHandler.
 */
using UnityEngine;

public class FutileMain : MonoBehaviour {
	
	/// <summary>
	/// Set in FutileSetup; other classes read fonts, audio, localisation and BackRecord through it,
	/// so they must not be constructed before Start has run.
	/// </summary>
	public static FutileMain instance;
	[HideInInspector]public string fontArial;
	[HideInInspector]public string fontEnglish;
	[HideInInspector]public string fontGeneral;
	[HideInInspector]public Audio Audio;
	/// <summary>
	/// Page opened at startup unless the saved network-game flag redirects to NetworkGame.
	/// </summary>
	public AB2PageType _initalPageType;
	/// <summary>
	/// Starts at the enum's default value; if _initalPageType equals that value, the first GoToPage
	/// returns at once and no page is shown.
	/// </summary>
	private AB2PageType _currentPageType;
	private AB2Page _currentPage;
	private FStage _stage;
	/// <summary>
	/// Seconds for each slide tween, used both for sliding out and sliding in.
	/// </summary>
	private float _transitionDuration = 0.1f;
	
	private BackRecord _backRecord;
	private PurchaseType _purchaseRequest;
	
	
	private bool _isMultiplayer;
	private CallBackHandler _callBackHandler;
	private MultiplayerState _multiplayerState;
	private string _matchID;
	
	
	//Localisation
	private Localisation _localisation;
	
	// passandplay user interface.
	public bool PassAndPlay;
	
	public AB2Page currentPage{get{return _currentPage;}}
	public BackRecord BackRecord{get{return _backRecord;}}
	public PurchaseType PurchaseRequest{get{return _purchaseRequest;} set{_purchaseRequest = value;}}
	/// <summary>
	/// Read when the multiplayer select container is built, so changing it afterwards does not
	/// rewire that container's button.
	/// </summary>
	public bool IsMultiplayer{get{return _isMultiplayer;} set{_isMultiplayer = value;}}
	public CallBackHandler CallBackHandler{get{return _callBackHandler;}}
	public MultiplayerState MultiplayerState{get{return _multiplayerState;} set{_multiplayerState = value;}}
	
	
	public string MatchID{get{return _matchID;} set{_matchID = value;}}
	
	public Localisation Localisation{get{return _localisation;}}
	
	private void Start()
	{
		// Created before FutileSetup because SetupLocalisation returns the general font name that
		// FutileSetup loads.
		_localisation = ScriptableObject.CreateInstance("Localisation") as Localisation;
		
		fontGeneral = _localisation.SetupLocalisation();
		// Compared with fontGeneral in FutileSetup so the same font is not loaded twice.
		fontEnglish = "Posterboy";
		
		//	necessary futile setup, also loads all resources.
		FutileSetup();
		
		_backRecord = ScriptableObject.CreateInstance("BackRecord") as BackRecord;
		_callBackHandler = ScriptableObject.CreateInstance("CallBackHandler") as CallBackHandler;
		
		//	create all audio for the game which is available at a global level.
		Audio = ScriptableObject.CreateInstance("Audio") as Audio;
		
		// Reached only after Audio and BackRecord exist, since GoToPage and CreatePage use both.
		// The saved network flag is cleared as it is read, so the next launch opens the initial
		// page again.
		if(PlayerPrefsX.GetBool(SaveDataTags.AB2NetworkGamePage)){
			PlayerPrefsX.SetBool(SaveDataTags.AB2NetworkGamePage, false);
			GoToPage(AB2PageType.NetworkGame);
		}else{
			GoToPage(_initalPageType);
		}
		
		// The check works because, with no current page, GoToPage calls CreatePage directly, so
		// _currentPageType already holds the first page's type here.
		if(_currentPageType == AB2PageType.InGamePage){
		
			// hide the pages by default so not to spoil the surprise for other bowlers.
			SetPageVisible(false);
		}
	}
	
	private void FutileSetup()
	{
		instance = this;
		fontArial = "ArialBlack";	
		
				//	create the different levels of resolution.
		FutileParams fParams = new FutileParams(false, false, true, true);
		
		// Futile picks one level by screen size; its suffix, such as _Scale2 shared by the 960,
		// 1024 and 1136 levels, is appended to the atlas and font names loaded below.
		fParams.AddResolutionLevel(480.0f,		1.0f,	1.0f, 	"_Scale1");
		fParams.AddResolutionLevel(960.0f,		2.0f,	2.0f, 	"_Scale2");
		fParams.AddResolutionLevel(1024.0f,		2.0f,	2.0f, 	"_Scale2");
		fParams.AddResolutionLevel(1136.0f,		2.0f,	2.0f, 	"_Scale2");
		fParams.AddResolutionLevel(2048.0f,		4.0f,	4.0f,	"_Scale4");
		
		//	assing and init those levels.
		fParams.origin = new Vector2(0.5f, 0.5f);
		
		//	initialise futile.
		Futile.instance.Init(fParams);
		
		Futile.atlasManager.LoadAtlas("Atlases/MainAtlas");
		
		// The _Scale4 font atlas is split over two files; every other scale uses a single file.
		if(Futile.resourceSuffix.Equals("_Scale4")){
			Futile.atlasManager.LoadAtlas("Atlases/FontAtlas_Part1");
			Futile.atlasManager.LoadAtlas("Atlases/FontAtlas_Part2");
		}else{
			Futile.atlasManager.LoadAtlas("Atlases/FontAtlas");
		}
		
		// Font names carry the chosen suffix, e.g. at scale 2 ArialBlack is registered from
		// ArialBlack_Scale2 in FontAtlases/ArialBlack_Scale2.
		Futile.atlasManager.LoadFont(fontArial, fontArial + Futile.resourceSuffix, "FontAtlases/" + fontArial + Futile.resourceSuffix, 0.0f, -4.0f);
		Futile.atlasManager.LoadFont(fontGeneral, fontGeneral + Futile.resourceSuffix, "FontAtlases/" + fontGeneral + Futile.resourceSuffix, 0.0f, -4.0f);
		
		// When the localised font is already Posterboy, the second load is skipped.
		if(!fontGeneral.Equals(fontEnglish)){
			Futile.atlasManager.LoadFont(fontEnglish, fontEnglish + Futile.resourceSuffix, "FontAtlases/" + fontEnglish + Futile.resourceSuffix, 0.0f, -4.0f);
		}
		
		
		Go.defaultEaseType = GoEaseType.Linear;
		// A new tween on a property another tween is animating takes that property from the
		// running one, so quick repeated page changes do not fight over x.
		Go.duplicatePropertyRule = GoDuplicatePropertyRuleType.RemoveRunningProperty;
		_stage = Futile.stage;
		
		//Setup initial game prefs
		if(!PlayerPrefsX.GetBool(SaveDataTags.firstTimePlaying)){
			PlayerPrefs.SetFloat(SaveDataTags.trackVolume, 0.5f);
			PlayerPrefs.SetFloat(SaveDataTags.sfxVolume, 0.5f);
			PlayerPrefsX.SetBool(SaveDataTags.firstTimePlaying, true);
		}
		
		//Setup Survival mode first time
		ActionBowling.Utilities.CheckSurvivalSetup();
		
	}
	
	/// <summary>
	/// Brings the next page onto the screen, and makes the previous screen disappear.
	/// </summary>
	
	public void GoToPage(AB2PageType pageType)
	{
		
		// Asking for the page already shown does nothing: no sound and no rebuild.
		if(_currentPageType == pageType){
			return;
		}
		
		// Stays null for types not listed below; then the call only plays the slide-out sound and
		// leaves the current page in place.
		AB2Page pageToCreate = null;
		
		//	generate a new page.
		if(pageType == AB2PageType.TitlePage){
			pageToCreate = new TitlePage();
			PassAndPlay = false;
			Audio.PlayMusic("MenuMusic", MusicScene.MainMenu);
		}else if(pageType == AB2PageType.InGamePage){
			pageToCreate = new InGamePage();
			
			//	set the game state to playing.
			GameState.instance.ResumeGame();
		}else if(pageType == AB2PageType.Practice){
			pageToCreate = new PracticePage();
			
			//	music only for the practice page as there is no multiplayer event for it.
			Audio.PlayMusic("GameMusic", MusicScene.InGame);
			
		}else if(pageType == AB2PageType.AlleyBallSelectPage){
			pageToCreate = new AlleyBallSelectPage();
		}else if(pageType == AB2PageType.BowlingWithFriendsPage){
			pageToCreate = new BowlWithFriendsPage();
		}else if(pageType == AB2PageType.VSComputerPage){
			pageToCreate = new VSComputerPage();
		}else if(pageType == AB2PageType.SurvivalModePage){
			pageToCreate = new SurvivalModePage();
		}else if(pageType == AB2PageType.VirtualLeaguePage){
			pageToCreate = new VirtualLeaguePage();
		}else if(pageType == AB2PageType.VLFinalPage){
			pageToCreate = new VLFinalPage();
		}else if(pageType == AB2PageType.StatisticsPage){
			pageToCreate = new StatisticsPage();
		}else if(pageType == AB2PageType.PassAndPlayPage){
			pageToCreate = new PassAndPlayPage();
		}else if(pageType == AB2PageType.NetworkGame){
			pageToCreate = new NetworkGamePage();
		} else if(pageType == AB2PageType.InGameHelp){
			pageToCreate = new InGameHelpPage();
			Audio.PlayMusic("GameMusic", MusicScene.InGame);
		} else if(pageType == AB2PageType.InGamePausePage){
			pageToCreate = new InGamePausePage();
		} else if(pageType == AB2PageType.StorePage){
			pageToCreate = new StorePage();
		} else if(pageType == AB2PageType.SettingPage){
			pageToCreate = new SettingsPage();
		}else if(pageType == AB2PageType.InfoPage){
			pageToCreate = new InfoPage();
		}else if(pageType == AB2PageType.AchievementsPage){
			pageToCreate = new AchievementsPage();
		}else if(pageType == AB2PageType.HelpPage){
			pageToCreate = new HelpPage();
		}else if(pageType == AB2PageType.PurchaseWindowPage){
			pageToCreate = new PurchaseWindowPage();
		} 
		else if(pageType == AB2PageType.GameOver){
			pageToCreate = new GameOverPage();
			Audio.PlayMusic("MenuMusic", MusicScene.GameOver);
		} 
		else if(pageType == AB2PageType.GameOverPP){
			pageToCreate = new GameOverPPPage();
			Audio.PlayMusic("MenuMusic", MusicScene.GameOver);
		} 

		// Played on every call that passes the early return, even when no page gets created.
		Audio.PlaySound("Menu/slideout_22k");
		// page head back to Title and remove current page from display.
		if(pageType == AB2PageType.TitlePage || pageToCreate != null){
			
			// With no page on the stage, as on the first call, the new page is created at once
			// without a slide-out.
			if(_currentPage != null){
				
				// Leaving the pause page always slides it out, even toward the in-game page that
				// the next branch would otherwise switch to instantly.
				if(_currentPageType == AB2PageType.InGamePausePage){

					// The old page tweens its x one screen width to the right; only on completion
					// is it removed and the new page created, so the new page appears after
					// _transitionDuration.
					Go.to(instance.currentPage, _transitionDuration, new GoTweenConfig().
						onStart(delegate(AbstractGoTween theTween) {
					}).floatProp("x", Futile.screen.width).
						onComplete(delegate(AbstractGoTween theTween) {

						_stage.RemoveChild(_currentPage);
	
						CreatePage(pageToCreate, pageType);
					}));

				}else
				//	if user is going to the game or high score, dont animate the screen, just show it.
				//  if the back record contains inGame too then don't animate.
				if(pageType ==  AB2PageType.InGamePage ||
				   pageType ==  AB2PageType.Practice   ||
				   pageType ==  AB2PageType.InGameHelp ||
				   BackRecord.Peak() == AB2PageType.InGamePage ||
				   BackRecord.Peak() == AB2PageType.Practice){
					// Game pages swap instantly; Peak reads the top of the history, so a menu
					// opened from over InGamePage or Practice also appears without a slide.
					_stage.RemoveChild(_currentPage);
					CreatePage(pageToCreate, pageType);
				}else{
					// Same slide-out; _currentPage is read at completion and still holds the old
					// page, since CreatePage has not yet run.
					Go.to(instance.currentPage, _transitionDuration, new GoTweenConfig().
						floatProp("x", Futile.screen.width).
						onComplete(delegate(AbstractGoTween theTween) {

							_stage.RemoveChild(_currentPage);
		
							CreatePage(pageToCreate, pageType);
					}));
				}
				
			}else{
				CreatePage(pageToCreate, pageType);
			}
		}
	}
	
	
	/// <summary>
	/// Updates the current type and page only when given a page; with null it just plays the
	/// slide-in sound.
	/// </summary>
	private void CreatePage(AB2Page pageToCreate, AB2PageType pageType){
		
		Audio.PlaySound("Menu/slidein_22k");
		if(pageToCreate != null)
		{
			_currentPageType = pageType;
			// Saved as true only while the title page is current.
			PlayerPrefsX.SetBool("HomeMenu", pageType == AB2PageType.TitlePage);
			_currentPage = pageToCreate;		
			_stage.AddChild(_currentPage);
		
			//	same as above, don't animate for in game.
			
			//	the AB2Page has an overridden start method that will deal with callling childs Starts.
			if(pageType ==  AB2PageType.InGamePage || 
				pageType == AB2PageType.Practice   ||
				pageType == AB2PageType.InGameHelp){
				// Game pages are started at once and stay where they were added, with no slide-in.
				_currentPage.Start();
			}else{
				//	create a tween that animates the page making it appear to slide into view.
				Go.to(instance.currentPage, _transitionDuration, new GoTweenConfig()
					.onStart(delegate(AbstractGoTween theTween){
					
					//	ask the page to start (this creates all child objects).
					_currentPage.Start();
					// Runs inside onStart after the page's Start, so the page begins one screen
					// width to the right before its x tweens to 0.
					_currentPage.SetPosition(Futile.screen.width, 0);
					
				}).floatProp("x", 0));
			}
		}
	}
	
	public void SetPageVisible(bool isVisible){
		_currentPage.isVisible = isVisible;
	}
	
	
	public void DestroyGameObject(GameObject destroyGameObject){
		// DestroyImmediate removes the object at once rather than at the end of the frame as
		// Destroy would.
		DestroyImmediate(destroyGameObject);	
	}
	
	
	// resolve the android back button press and exit app, move to previous page etc...
	void Update()
	{
		// While the current page is hidden, such as the in-game page hidden at startup, Escape is
		// ignored.
		if(!instance.currentPage.isVisible){
			return;
		}
		
		CheckBackButton(Input.GetKeyDown(KeyCode.Escape));
	}
	
	void CheckBackButton(bool backPressed){
		
		if(!backPressed){
			return;
		}
		
		//	special case for pausing, if back is hit on the in game page, go to pause page instead.
		if(_currentPageType == AB2PageType.InGamePage){
			
			// InGamePage is pushed before pausing so that back from the pause page pops to the
			// game.
			BackRecord.AddBackRecord(AB2PageType.InGamePage);
			GoToPage(AB2PageType.InGamePausePage);
			
		}else if(_currentPageType == AB2PageType.TitlePage){
			// Back on the title page quits the app.
			Application.Quit();
			
		}else if(_currentPageType == AB2PageType.AlleyBallSelectPage){
			((AlleyBallSelectPage) currentPage).CarouselButton();
			
			// On the carousel and store pages the page's own back handler runs before the usual
			// back sound and pop.
			Audio.PlaySound("Menu/back_22k");
			GoToPage(BackRecord.PopBackRecord());
			
		}else if(_currentPageType == AB2PageType.StorePage){
			((StorePage) currentPage).ShopBackButton();
			
			Audio.PlaySound("Menu/back_22k");
			GoToPage(BackRecord.PopBackRecord());
		}else if(_currentPageType == AB2PageType.Practice){
			((PracticePage)currentPage).PublicStartButtonRelease();
		}else if(_currentPageType == AB2PageType.InGameHelp){
			((InGameHelpPage)currentPage).ExitHelp();
		}else if(_currentPageType == AB2PageType.GameOver){
			((GameOverPage)currentPage).MainMenuRelease();
		}
		else if(_currentPageType == AB2PageType.GameOverPP){
			((GameOverPPPage)currentPage).MainMenuRelease();
		}
		else{
			// Any other page plays the back sound and opens the popped page, which is TitlePage
			// when the history is empty.
			Audio.PlaySound("Menu/back_22k");
			GoToPage(BackRecord.PopBackRecord());
		}
	}
	
	/// <summary>
	/// The message is ignored; this runs the same handling as Escape but skips Update's visibility
	/// check.
	/// </summary>
	public void BackButtonPressed(string message){
		
		CheckBackButton(true);
		
	}
	
	
	
	
	/// <summary>
	/// Accepts a message and does nothing with it.
	/// </summary>
	public void ShopCallback(string message){}
	
	/// <summary>
	/// This and each method below pass their message string unchanged to the CallBackHandler
	/// created in Start.
	/// </summary>
	public void CallIntoGame(string message)
	{
		_callBackHandler.CallIntoGame(message);
	}

	
	
	public void MultiplayerCallback(string message)
	{
		_callBackHandler.MultiplayerCallback(message);
	}
	
	
	public void GameData(string message)
	{
		_callBackHandler.GameData(message);
	}
	
	public void AppOperations(string message)
	{
		_callBackHandler.AppOperations(message);
	}
	
	public void PlayerData(string message)
	{
		_callBackHandler.PlayerData(message);
	}
	
	public void ImageData(string message)
	{
		_callBackHandler.ImageData(message);
	}

	
	public void SingleData(string message)
	{
		_callBackHandler.SingleData(message);
	}
	
	public void MultiplayerMatch(string message)
	{
		_callBackHandler.MultiplayerMatch(message);
	}
	
	public void CurrentAssociatedGame(string message)
	{
		_callBackHandler.CurrentAssociatedGame(message);
	}
		
	public void GameCenterID(string message)
	{
		_callBackHandler.GameCenterID(message);
	}

	public void LoadingHUD(string message){
		_callBackHandler.LoadingHUD(message);
	}
}
