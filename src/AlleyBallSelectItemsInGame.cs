using UnityEngine;

public class AlleyBallSelectItemsInGame : FContainer
{
	
	FButton resume;
	
	public AlleyBallSelectItemsInGame()
	{
		//	set up simple navigation buttons.
		resume 			= new FButton("MenuButton", "MenuButtonDown");
		
		//	each string needs to be retrieved via getstring and then replace the title from the buttons.
		resume.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuResumeGame"), Color.green);
		
		resume.SetPosition(0, -(resume.sprite.height*1.5f));
		
		AddChild(resume);
		//	add delegates to buttons.
		resume.SignalRelease 			+= HandleResumeButtonRelease;
		resume.SignalRelease 			+= FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

		// Lowers the group to a quarter of the screen height below centre.
		SetPosition(0, -(Futile.screen.halfHeight*0.5f));
	}
	
	public FButton Resume{get{return resume;}}
	
	//	Event Handlers.
	private void HandleResumeButtonRelease(FButton button){
		PlayerPrefs.SetString("Paused", "false");
		
		//	Assign bowling ball sptie (incase it swtiched in the in game pause page)
		GameObject.FindGameObjectWithTag(Tags.bowlingBall).GetComponent<TextureBowlingBall>().ApplyMaterial();
	
		//	Assign alley sprite
		GameObject.FindGameObjectWithTag(Tags.alley).GetComponent<AlleySelection>().ApplyMaterial();
		
		if(FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.Practice)){
			FutileMain.instance.BackRecord.Clear();
			FutileMain.instance.GoToPage(AB2PageType.Practice);
		}else{
			FutileMain.instance.BackRecord.Clear();
			FutileMain.instance.GoToPage(AB2PageType.InGamePage);
		}
	}
}
