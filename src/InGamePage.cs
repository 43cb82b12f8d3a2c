/*
 * Draws the in-game overlay: a coin counter at the top left, a pause button at the top right and a
 * pin indicator. When the coin count changes, two chained tweens grow the label and shrink it
 * back. Meanwhile a per-frame handler flashes the label's colour until the second tween finishes.
 */
using UnityEngine;

public class InGamePage : AB2Page
{
	FSprite coinSprite;
	FLabel coinLabel;
	bool coinFlash;
	
	FButton pauseButton;
	
	PinIndicator pinIndicator;
	int frameCount;

	public InGamePage () {
		NativeWrapper.HideAd();
		// HandleUpdate runs every frame, but it only does work while coinFlash is set.
		ListenForUpdate (HandleUpdate);
	}

	public PinIndicator PinIndicator {
		get {return pinIndicator;}
	}
	
	public override void Start ()
	{
		SetupCoinIcon ();
		SetupPauseButton ();
		
		pinIndicator = new PinIndicator ();
		AddChild (pinIndicator);
	}
	
	private void HandleStartButtonRelease (FButton button) {
		GameState.instance.PauseGame ();
		FutileMain.instance.BackRecord.AddBackRecord (AB2PageType.InGamePage);
		FutileMain.instance.GoToPage (AB2PageType.InGamePausePage);
	}

	private void SetupCoinIcon () {
		coinSprite = new FSprite ("Coin");
		AddChild (coinSprite);
		coinSprite.SetAnchor (0.5f, 0.5f);
		// The coin is centred 0.55 of its width and height in from the top-left corner, leaving a
		// small margin.
		coinSprite.SetPosition (-Futile.screen.halfWidth + coinSprite.width * 0.55f, (Futile.screen.halfHeight) - coinSprite.height * 0.55f);
		
		coinLabel = new FLabel (FutileMain.instance.fontGeneral, "0");
		coinLabel.SetAnchor (0f, 0.5f);
		coinLabel.color = new Color (0.99609375f, 0.917968f, 0.03125f);
		coinLabel.SetPosition (coinSprite.x + (coinSprite.width * 0.5f + 5), coinSprite.y + (coinSprite.height * 0.1f));
		
		AddChild (coinLabel);
	}

	private void SetupPauseButton () {
		pauseButton = new FButton ("ButtonPause");
		AddChild (pauseButton);
		pauseButton.SignalRelease += HandleStartButtonRelease;
		pauseButton.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
		pauseButton.SetPosition (Futile.screen.halfWidth - pauseButton.sprite.width * 0.55f, Futile.screen.halfHeight - pauseButton.sprite.height * 0.55f);
	}
	
	public void UpdateCoinIndicator (int amount) {
		coinLabel.text = string.Empty + amount;
		
		// The label scales to 1.25 over 0.3 seconds after a 0.5 second delay. Its completion
		// handler scales it back to 1 over a second after a 0.2 second delay, and only that second
		// completion stops the flashing.
		Go.to (coinLabel, 0.3f, new GoTweenConfig ().setDelay (0.5f).floatProp ("scale", 1.25f, false).setEaseType (GoEaseType.BackOut).onComplete (HandleScaleCoinLabelComplete));
		
		coinFlash = true;
	}
	
	private void HandleScaleCoinLabelComplete (AbstractGoTween tween) {
		Go.to ((tween as GoTween).target, 1f, new GoTweenConfig ().setDelay (0.2f).floatProp ("scale", 1.0f, false).setEaseType (GoEaseType.BackOut).onComplete (HandleScaleFinishedCoinLabelComplete));
	}
	
	private void HandleScaleFinishedCoinLabelComplete (AbstractGoTween tween) {
		coinFlash = false;
		coinLabel.color = new Color (0.99609375f, 0.917968f, 0.03125f);
	}
	
	protected void HandleUpdate () {
		if (coinFlash) {
			// Each 30-frame cycle shows 10 frames of yellow, then 20 of white. frameCount is never
			// reset, so a new flash picks up wherever the last one stopped.
			if (frameCount % 30 < 10) {
				coinLabel.color = new Color (0.99609375f, 0.917968f, 0.03125f); //Yellow
			} else {
				coinLabel.color = new Color (255f/255, 255f / 255, 255f / 255); //White
			}
			
			frameCount++;
		}
	}
}
