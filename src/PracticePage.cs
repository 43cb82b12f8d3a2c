/*
 * Practice-mode overlay that hides ads, loads its own atlas and shows a top-right pause button and
 * a pin indicator selector. Pressing pause, or calling PublicStartButtonRelease from elsewhere,
 * pushes this page on the back stack, opens the in-game pause page, enables the indicator's pins
 * and pauses the game state.
 */
using UnityEngine;

public class PracticePage : AB2Page
{
    FButton _pauseButton;

    PinIndicatorSelector _pinIndicator;

    public PracticePage()
    {
        NativeWrapper.HideAd();
        Futile.atlasManager.LoadAtlas("Atlases/PracticeAtlas");
    }

    public PinIndicatorSelector PinIndicator
    {
        get
        {
            return _pinIndicator;
        }
    }

    public override void Start()
    {

        SetupPauseButton();

        _pinIndicator = new PinIndicatorSelector();
        AddChild(_pinIndicator);
    }

    void HandleStartButtonRelease(FButton button)
    {
        PublicStartButtonRelease();
    }

    public void PublicStartButtonRelease()
    { 
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.Practice);
        FutileMain.instance.GoToPage(AB2PageType.InGamePausePage);
        // The indicator is created in Start, so this call needs Start to have run first.
        _pinIndicator.EnablePins();

        GameState.instance.PauseGame();
    }

    void SetupPauseButton()
    {
        _pauseButton = new FButton("ButtonPause");
        AddChild(_pauseButton);
        _pauseButton.SignalRelease += HandleStartButtonRelease;
        
        _pauseButton.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
        // Anchors the button in the top-right corner, inset by 0.55 of its sprite size from each
        // screen edge.
        _pauseButton.SetPosition(Futile.screen.halfWidth-(_pauseButton.sprite.width*0.55f),Futile.screen.halfHeight-(_pauseButton.sprite.height*0.55f));
    }
}
