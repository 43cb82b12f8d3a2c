/*
 * Builds a settings panel with two horizontal sliders, for music and sound-effect volume, each
 * made of a rail sprite and a draggable dot, along with labels, secondary shortcuts and a back
 * button. Slider values are fractions from 0 to 1 stored in player prefs. SetSliderFromSaveData
 * turns a saved fraction into a dot position when the panel is built, and SetSliderAmount turns a
 * dot position back into a fraction during a drag. Pressing a dot sets a flag, multi-touch moves
 * then drag the flagged dot within its rail, and a touch end clears the flag, restarting music for
 * the music slider.
 */
using UnityEngine;

public class SettingsPage : AB2Page,FMultiTouchableInterface
{
    BackButton backButton;

    FContainer panelContainer;
    FSprite background;
    
    FLabel labelMusic;
    FSprite slideMusic;
    FButton slideButtonMusic;

    FLabel labelSound;
    FSprite slideSound;
    FButton slideButtonSound;

    FContainer secondaryMenuItems;

    bool moveButtonMusic = false;
    bool moveButtonSound = false;

    public SettingsPage()
    {
        TempAdCenterHandler.ShowBannerAd();
        // Multi-touch is switched on so HandleMultiTouch receives the drags; the alley/ball
        // selection handler switches it off before leaving the page.
        EnableMultiTouch();
    }

    public override void Start()
    {
        SetupMainPanel();
        
        secondaryMenuItems = new SecondaryMenuItems(AB2PageType.SettingPage,SecondaryItems.Store,SecondaryItems.Info);
        AddChild(secondaryMenuItems);
        // The row is placed 0.7 panel heights below the panel container, so SetupMainPanel must
        // run first.
        secondaryMenuItems.SetPosition(secondaryMenuItems.GetPosition().x,panelContainer.GetPosition().y-(background.height*0.7f));
        
        BackButton backButton = new BackButton();
        AddChild(backButton);
    }

    void HandleAlleyBallSelectionButtonRelease(FButton button)
    {
        DisableMultiTouch();
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.SettingPage);
        FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
    }

    void HandleSlideMusicButtonPress(FButton button)
    {
        // Only the press is handled here; the drag itself arrives through HandleMultiTouch, which
        // reads this flag.
        moveButtonMusic = true;
    }

    void HandleSlideSoundButtonPress(FButton button)
    {
        moveButtonSound = true;
    }
    
    void SetupMainPanel()
    {
        panelContainer = new FContainer();

        background = new FSprite("BackgroundPanel");
        panelContainer.AddChild(background);

        // The rails must exist before the labels, which are positioned from the rails.
        SetupSliders();

        labelMusic = new FLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelMusic"));
        labelMusic.color = Color.blue;
        labelMusic.scale = 0.85f;
        // Right-anchored, so whatever the length of the localized text, each label ends 0.05 rail
        // widths left of its rail's left end, half a rail height above the rail centre.
        labelMusic.SetAnchor(1,0.5f);
        labelMusic.SetPosition(slideMusic.GetPosition().x-(slideMusic.width*0.55f),slideMusic.GetPosition().y+(slideMusic.height*0.5f));
        panelContainer.AddChild(labelMusic);

        labelSound = new FLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelSoundFX"));
        labelSound.color = Color.blue;
        labelSound.scale = 0.85f;
        labelSound.SetAnchor(1,0.5f);
        labelSound.SetPosition(slideSound.GetPosition().x-(slideSound.width*0.55f),slideSound.GetPosition().y+(slideSound.height*0.5f));
        panelContainer.AddChild(labelSound);

        AddChild(panelContainer);
        panelContainer.SetPosition(0,25);
    }

    void SetupSliders()
    {
        // Rails sit right of centre at 0.2 of the panel width, music at +0.15 panel height and
        // sound mirrored at -0.15. Each dot starts at its rail's centre until the saved value
        // moves it.
        Vector2 railPosition = new Vector2(background.width*0.2f,background.height*0.15f);

        slideMusic = new FSprite("SliderRail");
        slideMusic.SetPosition(railPosition.x,railPosition.y);
        panelContainer.AddChild(slideMusic);

        slideButtonMusic =  new FButton("SliderDot","SliderDotDown");
        slideButtonMusic.SetPosition(railPosition.x,railPosition.y);
        panelContainer.AddChild(slideButtonMusic);
        slideButtonMusic.SignalPress += HandleSlideMusicButtonPress;

        slideSound = new FSprite("SliderRail");
        slideSound.SetPosition(railPosition.x,-railPosition.y);
        panelContainer.AddChild(slideSound);

        slideButtonSound = new FButton("SliderDot","SliderDotDown");
        slideButtonSound.SetPosition(railPosition.x,-railPosition.y);
        panelContainer.AddChild(slideButtonSound);
        slideButtonSound.SignalPress += HandleSlideSoundButtonPress;

        // Runs after all four sprites exist, because it reads both rail and dot sizes.
        SetSliderFromSaveData(SaveDataTags.trackVolume,slideMusic,slideButtonMusic);
        SetSliderFromSaveData(SaveDataTags.sfxVolume,slideSound,slideButtonSound);
    }

    public void HandleMultiTouch(FTouch [] touches)
    {
        // A touch moves only the flagged slider; if both flags are set, the music slider wins.
        foreach(FTouch touch in touches)
        {
            if(touch.phase==TouchPhase.Moved)
            {
                
                // Touches arrive in screen space; converting them to the panel's local space
                // matches the coordinates the dots are placed in.
                Vector2 touchPosition = panelContainer.GlobalToLocal(touch.position);  
                touchPosition.x = KeepSlideButtonWithSlider(touchPosition.x);
                
                if(moveButtonMusic)
                {
                    slideButtonMusic.SetPosition(touchPosition.x,slideButtonMusic.GetPosition().y);
                    SetSliderAmount(SaveDataTags.trackVolume,slideMusic,slideButtonMusic);
                    // Music stays stopped during the drag and is restarted only when the touch
                    // ends.
                    FSoundManager.StopMusic();
                }
                else if(moveButtonSound)
                {
                    slideButtonSound.SetPosition(touchPosition.x,slideButtonSound.GetPosition().y);
                    SetSliderAmount(SaveDataTags.sfxVolume,slideSound,slideButtonSound);
                }
                
            }
            else if(touch.phase==TouchPhase.Ended)
            {
                
                Vector2 touchPosition = panelContainer.GlobalToLocal(touch.position);  
                touchPosition.x = KeepSlideButtonWithSlider(touchPosition.x);
                
                if(moveButtonMusic)
                {
                    slideButtonMusic.SetPosition(touchPosition.x,slideButtonMusic.GetPosition().y);
                    SetSliderAmount(SaveDataTags.trackVolume,slideMusic,slideButtonMusic);

                    // Restarts the menu track when the title page is on the back stack, and the
                    // game track otherwise.
                    if(FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.TitlePage))
                    {
                        FutileMain.instance.Audio.PlayMusic("MenuMusic",MusicScene.SettingsScene);
                    }
                    else 
                    {
                        FutileMain.instance.Audio.PlayMusic("GameMusic",MusicScene.SettingsScene);
                    }

                    moveButtonMusic = false;                    
                }
                else if(moveButtonSound)
                {
                    slideButtonSound.SetPosition(touchPosition.x,slideButtonSound.GetPosition().y);
                    SetSliderAmount(SaveDataTags.sfxVolume,slideSound,slideButtonSound);
                    moveButtonSound = false;
                }
            }
        }
    }

    /// <summary>
    /// Keeps the dot's edges inside the rail by limiting its centre to between the rail's left end
    /// plus half a dot and the right end minus half a dot. Example: a rail at x 100 that is 200
    /// wide, with a dot 20 wide, gives limits of 10 and 190. Both rails share the same x and
    /// sprite, so the music slider's limits serve both.
    /// </summary>
    float KeepSlideButtonWithSlider(float positionX)
    {
        return Mathf.Clamp(positionX,(slideMusic.GetPosition().x-(slideMusic.width*0.5f)+(slideButtonMusic.sprite.width*0.5f)),(slideMusic.GetPosition().x+(slideMusic.width*0.5f)-(slideButtonMusic.sprite.width*0.5f)));
    }

    void SetSliderAmount(string key,FSprite slider,FButton sliderButton)
    {
        // The value is the fraction of usable travel covered, that is the distance from the left
        // limit divided by the travel length. With limits 10 and 190, a dot at 100 gives 90/180 =
        // 0.5.
        float value =   Mathf.Abs(slider.GetPosition().x-(slider.width*0.5f)+(sliderButton.sprite.width*0.5f)-sliderButton.GetPosition().x) 
            /
                (slider.GetPosition().x+(slider.width*0.5f)-(sliderButton.sprite.width*0.5f)-
                    ((slider.GetPosition().x-(slider.width*0.5f)+(sliderButton.sprite.width*0.5f))));

        PlayerPrefs.SetFloat(key,value);
    }

    void SetSliderFromSaveData(string key,FSprite slider,FButton sliderButton)
    {

        // Inverse of SetSliderAmount: the travel length times the saved fraction, added to the
        // left limit. A saved 0.25 with limits 10 and 190 puts the dot at 10 + 180 × 0.25 = 55. A
        // missing key reads as 0, which leaves the dot at the left limit.
        float value =   (slider.GetPosition().x+(slider.width*0.5f)-(sliderButton.sprite.width*0.5f)
                - ((slider.GetPosition().x-(slider.width*0.5f)+(sliderButton.sprite.width*0.5f))))* PlayerPrefs.GetFloat(key);
        
        float leftEnd =   (slider.GetPosition().x-(slider.width*0.5f)+(sliderButton.sprite.width*0.5f));
        
        sliderButton.SetPosition(value+leftEnd,sliderButton.GetPosition().y);
    }
}
