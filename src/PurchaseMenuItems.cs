/*
 * Lays out a row of purchase actions for a purchase window: "no" at the left, buy-coins in the
 * centre and confirm at the right, each 35% of the given background width from centre. Buy-coins
 * clears the stored window flag and leaves for the store, recording the ball-select page as the
 * way back. "No" clears the same flag, returns to the last recorded page and unloads the purchase
 * atlas for the current request type. Confirm gets no handler here, so the owner attaches one
 * through the Confirm property.
 */
using UnityEngine;

public class PurchaseMenuItems : FContainer
{
	private FButton no;
	private FButton buyCoins;
	private FButton video;
	private FButton confirm;
	
	private bool scaling;
	
	public PurchaseMenuItems(float backgroundWidth)
	{
		buyCoins = new FButton("ButtonBuyCoins", "ButtonDownBuyCoins");
		buyCoins.SetPosition(0, 0);
		AddChild(buyCoins);
		buyCoins.SignalRelease += HandleBuyCoinsButtonRelease;
		
		no = new FButton("ButtonNO", "ButtonDownNO");
		no.SetPosition(-(backgroundWidth * 0.35f), 0);
		AddChild(no);
		no.SignalRelease += HandleNoButtonRelease;
		
		confirm = new FButton("ButtonConfirm", "ButtonDownConfirm");
		confirm.SetPosition(backgroundWidth * 0.35f, 0);
		AddChild(confirm);
	}
	
	public FButton Confirm
	{
		get{return confirm;}
		set{confirm = value;}
	}
	
	private void HandleBuyCoinsButtonRelease(FButton button)
	{
		PlayerPrefsX.SetBool("PurchaseWindowActive", false);

		// Pushed before navigating so that going back from the store returns to the ball-select
		// page.
		FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.AlleyBallSelectPage);
		FutileMain.instance.GoToPage(AB2PageType.StorePage);
		// Turns off the first two children of the scene object named "Selection"; that object must
		// exist with at least two children, or Find or GetChild fails.
		GameObject.Find("Selection").transform.GetChild(0).gameObject.SetActiveRecursively(false);
		GameObject.Find("Selection").transform.GetChild(1).gameObject.SetActiveRecursively(false);
	}
	
	public void HandleNoButtonRelease(FButton button)
	{
		PlayerPrefsX.SetBool("PurchaseWindowActive", false);

		// Pops the back record, so each "no" consumes one entry pushed earlier.
		FutileMain.instance.GoToPage(FutileMain.instance.BackRecord.PopBackRecord());
		
		switch(FutileMain.instance.PurchaseRequest)
		{
			case PurchaseType.Alley		 :	Futile.atlasManager.UnloadAtlas("Atlases/PurchaseAlleysAtlas"); break;
			case PurchaseType.BowlingBall:	Futile.atlasManager.UnloadAtlas("Atlases/PurchaseBowlingBallsAtlas"); break;
			default:break;
		}
	}
	
	private void HandleV4VCButtonRelease(FButton button)
	{
		Debug.Log("Thing!");
	}
	
	public void HighlightButtonBuyCoins()
	{
		// The flag blocks a second tween while one is running. One call scales to 1.25 and back
		// twice (4 ping-pong passes of 0.2 s, 0.8 s total), and the completion callback clears the
		// flag.
		if(!scaling)
		{
			Go.to(buyCoins, 0.2f, new GoTweenConfig()
				.setIterations(4, GoLoopType.PingPong)
				.floatProp("scale", 1.25f, false)
				.onComplete(delegate(AbstractGoTween theTween)
				{
					scaling = false;
				}
			));
			scaling = true;
		}
	}
}
