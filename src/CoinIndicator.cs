/*
 * Shows a coin icon in the top-left corner with the stored coin total beside it.
 * UpdateCoinIndicator writes a new number and starts a flash: the label grows to 1.25 after half a
 * second, then shrinks back to 1, and while coinFlash is set the per-frame update alternates its
 * colour between yellow and the flash colour. The second tween's completion clears the flag and
 * restores yellow.
 */
using UnityEngine;

public class CoinIndicator : FContainer
{
	FSprite sprite;
	FLabel label;
	bool coinFlash;
	Color flashColor;
	int frameCount;
	
	public CoinIndicator ()
	{		
		ListenForUpdate(HandleUpdate);
		
		coinFlash = false;
		// create coin and number for total accumulation.
		sprite = new FSprite("Coin");
		AddChild(sprite);
		
		sprite.SetAnchor(0.5f,0.5f);
		
		sprite.SetPosition(-Futile.screen.halfWidth + (sprite.width*0.55f), Futile.screen.halfHeight - (sprite.height*0.55f));
		
		//get prefs value and create label
		label = new FLabel(FutileMain.instance.fontGeneral, PlayerPrefs.GetInt("TotalCoinsInGame").ToString());
		label.SetAnchor(0, 0.5f);
		label.color = new Color(0.99609375f, 0.917968f, 0.03125f);
		label.SetPosition(sprite.x + ((sprite.width*0.5f) + 5), sprite.y + (sprite.height * 0.1f));		
		AddChild(label);
		
		flashColor = new Color(1,1,1);
	}
	
	public void UpdateLabel(){
		label.text = PlayerPrefs.GetInt("TotalCoinsInGame").ToString();
	}
	
	public void UpdateCoinIndicator(int amount){
		label.text = "" + amount;
		FlashCoinIndicator(Color.white);
	}
	
	public void FlashCoinIndicator(Color flashColor){
		this.flashColor = flashColor;
		//Scale up text
		Go.to(label, 0.3f, new GoTweenConfig().setDelay(0.5f).floatProp("scale", 1.25f).setEaseType(GoEaseType.BackOut).onComplete(HandleScaleCoinLabelComplete));
		coinFlash = true;
	}
	
	void HandleScaleCoinLabelComplete (AbstractGoTween tween)
	{			
		Go.to((tween as GoTween).target, 1, new GoTweenConfig().setDelay(0.2f).floatProp("scale", 1).setEaseType(GoEaseType.BackOut).onComplete(HandleScaleFinishedCoinLabelComplete));
	}
	
	void HandleScaleFinishedCoinLabelComplete (AbstractGoTween tween)
	{
		coinFlash = false;
		label.color = new Color(0.99609375f, 0.917968f, 0.03125f);
	}
	
	protected void HandleUpdate(){
		if(coinFlash){
			// Out of every 30 counted frames the first 10 are yellow and the other 20 show the
			// flash colour; frameCount is not reset between flashes, so a new flash may start
			// mid-cycle.
			if(frameCount%30 < 10){
				label.color = new Color(0.99609375f, 0.917968f, 0.03125f);
			}else{
				label.color = flashColor;
			}
			frameCount ++;
			
		}
	}
}
