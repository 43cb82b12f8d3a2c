using UnityEngine;

public class AlleyBallSelectItemsMultiplayer : FContainer
{
	
	FButton okay;
	
	public AlleyBallSelectItemsMultiplayer()
	{
		//	set up simple navigation buttons.
		okay 	= new FButton("MenuButton", "MenuButtonDown");
		
		//	each string needs to be retrieved via getstring and then replace the title from the buttons.
		okay.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuOkay"), Color.green);
		
		okay.SetPosition(0, 0);
		
		AddChild(okay);
		

		// The handler is fixed when the object is built, so later changes to IsMultiplayer don't
		// affect it.
		if (!FutileMain.instance.IsMultiplayer){
			okay.SignalRelease 			+= HandleOkayButtonRelease;
		}else{ //is MULTIPLAYER
			okay.SignalRelease 			+= HandleOkayMultiplayerButtonRelease;					
			
		}
		
		//	add delegates to buttons.
		okay.SignalRelease 			+= FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

		SetPosition(0, -(Futile.screen.halfHeight*0.5f));
}
	
	public FButton Okay{get{return okay;}}
	


	
	
	//	Event Handlers.
	private void HandleOkayButtonRelease(FButton button){
		// Records this page so back from the next page returns here.
		FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.AlleyBallSelectPage);
		FutileMain.instance.GoToPage(AB2PageType.PassAndPlayPage);
	}
	
	private void HandleOkayMultiplayerButtonRelease(FButton button){
		FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.AlleyBallSelectPage);
		FutileMain.instance.GoToPage(AB2PageType.NetworkGame);
	}
}
