using UnityEngine;

public class AlleyBallSelectItemsTitle : FContainer
{
	
	FButton start;
	FButton statistics;
	
	public AlleyBallSelectItemsTitle()
	{
		//	set up simple navigation buttons.
		start 			= new FButton("MenuButton", "MenuButtonDown");
		
		//	each string needs to be retrieved via getstring and then replace the title from the buttons.
		start.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuStart"), Color.green);
		
		start.SetPosition(0, 0);
		
		AddChild(start);
		
		statistics 		= new FButton("MenuButton", "MenuButtonDown");
		
		//	each string needs to be retrieved via getstring and then replace the title from the buttons.
		statistics.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuStatistics"), Color.green);
		
		// This moves start up by one and a half button heights; statistics stays at the origin
		// below it.
		start.SetPosition(0, statistics.sprite.height*1.5f);
		
		AddChild(statistics);
		
		//	add delegates to buttons.
		start.SignalRelease 			+= HandleStartButtonRelease;
		start.SignalRelease 			+= FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
		statistics.SignalRelease 		+= HandleStatisticsButtonRelease;
		statistics.SignalRelease 		+= FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
		
		// With two children the group sits 1.75 button heights above the bottom of the screen.
		SetPosition(0, -Futile.screen.halfHeight+(start.sprite.height*(GetChildCount()-0.25f)));
	}
	
	public FButton Statistics{get{return statistics;}}
	
	//	Event Handlers.
	private void HandleStartButtonRelease(FButton button){
		FutileMain.instance.Audio.PlaySound("Menu/start_game_22k");
		
		// Sets the paused flag and a single local player before the main scene loads in the
		// background.
		PlayerPrefs.SetString("Paused", "true");
		
		PlayerPrefs.SetString("MultiplayerActive", "false");
		
		PlayerPrefs.SetInt("numberOfPlayers", 1);
		Application.LoadLevelAsync("main");
	}
	
	private void HandleStatisticsButtonRelease(FButton button){
		FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.AlleyBallSelectPage);
		FutileMain.instance.GoToPage(AB2PageType.StatisticsPage);
	}
}
