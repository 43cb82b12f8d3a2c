/*
 * Shows one back button in the top-right corner; releasing it plays the back sound and opens the
 * page popped from the shared BackRecord history.
 */
using UnityEngine;

public class BackButton : FContainer
{
	private FButton back;
	
	public BackButton ()
	{
		back 				= new FButton("ButtonBack", "ButtonDownBack");
		back.SetAnchor(0.5f,0.5f);
		// Offsets of 0.55 of the button size keep its centred anchor just inside the screen
		// corner.
		SetPosition(Futile.screen.halfWidth - (back.sprite.width*0.55f), Futile.screen.halfHeight - (back.sprite.height*0.55f));
		
		AddChild(back);
		//add the actual delegate method event handlers for OnRelease:
		back.SignalRelease 			+= HandleBackButtonRelease;
	}
	
	public FButton Button{get{return back;}}
	
	// Event Handlers.
	private void HandleBackButtonRelease(FButton button){
		FutileMain.instance.Audio.PlaySound("Menu/back_22k");
		FutileMain.instance.GoToPage(FutileMain.instance.BackRecord.PopBackRecord());
	}
}
