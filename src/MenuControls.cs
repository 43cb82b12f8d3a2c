/*
 * Menu widgets for choosing which bowling pins stand and for showing purchase buttons.
 * PinIndicatorSelector lays out ten PinNumberToggle buttons as a pin triangle and pauses the game
 * while the rack is open. Each toggle press activates or deactivates the matching pin GameObject.
 * Done resumes play and shrinks the rack into a corner, and tapping the small rack opens it again.
 * BuyButton and BuyButtonIAP each register a per-frame update that, every tenth frame, reads
 * PlayerPrefs keys written elsewhere (a highlighted item index and a moving flag) to decide which
 * button is visible; presses hand off to page navigation or to purchase handlers.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ActionBowling;

/// <summary>
/// Pin picker overlay. It keeps two modes: full size, where pin toggles respond, and scaled down in
/// a corner (_scaledDown true), where toggles are ignored and locked and only a tap on the triangle
/// reopens it. Implements multi-touch so that tap can be detected.
/// </summary>
public class PinIndicatorSelector : FContainer, FMultiTouchableInterface
{
    private FContainer _pinContainer;
    private FSprite _pinTriangle;
    private FButton _done;

    /// <summary>
    /// The ten toggles in pin order; index i holds pin i + 1.
    /// </summary>
    private List<PinNumberToggle> _pinNumberToggle = new List<PinNumberToggle>();
    
    private bool _scaledDown;
    /// <summary>
    /// Set when a touch begins on the shrunken triangle, and consumed when that touch ends.
    /// </summary>
    private bool _canSelectPinTriangle;
    /// <summary>
    /// Pin objects sorted by name, so they line up with the toggle numbers.
    /// </summary>
    private List<GameObject> _pins;
    
    public PinIndicatorSelector ()
    {
        // Holds both the toggles and the triangle, so the Done and reopen tweens move and scale
        // them together.
        _pinContainer = new FContainer();
        
        SetupPinNumbers();
        SetupPinTriangle();
        AddChild(_pinContainer);
        
        // _done is positioned from the triangle's position and size, so SetupPinTriangle must
        // already have run.
        _done = new FButton("ButtonBuy", "ButtonDownBuy");
        _done.SetPosition(_pinTriangle.GetPosition().x + _pinTriangle.width * 0.4f, _pinTriangle.GetPosition().y - _pinTriangle.height * 0.4f);
        _done.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuDone"), Color.green);
        _done.label.scale = 0.8f;
        AddChild(_done);
        _done.SignalRelease += HandleDoneButtonRelease;
        _done.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
        
        SetupPinObjects();
        
        // The game stays paused while the rack is open; HandleDoneButtonRelease resumes it.
        GameState.instance.PauseGame();
        EnableMultiTouch();
    }
    
    private void SetupPinNumbers ()
    {
        FSprite temp = new FSprite("ButtonPinIndicator");
        // Every offset below is written as a multiple of this full width.
        float buttonWidth = temp.width;

        // Places pins 1 to 10 as a triangle with pin 1 at the bottom, one button width higher per
        // row. For example, with width 100, pin 1 sits at (0, -150), pins 2 and 3 at (±60, -50),
        // pins 4 to 6 at (-110, 0, 110) on y 50, and pins 7 to 10 at (±170, ±60) on y 150.
        for (int i = 0; i < 10; i++)
        {
            if (i == 0) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(0, -(buttonWidth * 1.5f)), i + 1));
            } 
            else if (i == 1) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(-(buttonWidth * 0.6f), -(buttonWidth * 0.5f)), i + 1));
            } 
            else if (i == 2) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2((buttonWidth * 0.6f), -(buttonWidth * 0.5f)), i + 1));
            } 
            else if (i == 3) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(-(buttonWidth * 1.1f), buttonWidth * 0.5f), i + 1));
            } 
            else if (i == 4) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(0, buttonWidth * 0.5f), i + 1));
            } 
            else if (i == 5) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(buttonWidth * 1.1f, buttonWidth * 0.5f), i + 1));
            } 
            else if (i == 6) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(-(buttonWidth * 1.7f), buttonWidth * 1.5f), i + 1));
            } 
            else if (i == 7) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(-(buttonWidth * 0.6f), buttonWidth * 1.5f), i + 1));
            } 
            else if (i == 8) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2((buttonWidth * 0.6f), buttonWidth * 1.5f), i + 1));
            } 
            else if (i == 9) 
            {
                _pinNumberToggle.Add(new PinNumberToggle(new Vector2(buttonWidth * 1.7f, buttonWidth * 1.5f), i + 1));
            }
            
            // Every toggle shares one release handler, which finds the pin from the toggle's label
            // text.
            _pinNumberToggle.Last().SignalRelease += HandlePinNumberButtonRelease;
            _pinContainer.AddChild(_pinNumberToggle.Last());
        }
    }

    private void SetupPinTriangle ()
    {
        _pinTriangle = new FSprite("PracticePinTriangle");
        _pinContainer.AddChild(_pinTriangle);
    }

    private void SetupPinObjects ()
    {
        _pins = new List<GameObject> (Utilities.FindGameObjectsWithTagAndSortByName(Tags.pin));
    }

    /// <summary>
    /// Ignores presses while the rack is shrunk, so pins can only change while it is open at full
    /// size and the game is paused.
    /// </summary>
    private void HandlePinNumberButtonRelease (FButton button)
    {
        if (!_scaledDown)
        {
            ((PinNumberToggle) button).Toggle();
            // The toggle state is read after Toggle() has flipped it, so a pin stands exactly when
            // its toggle reports IsPinStanding. The label text is the 1-based pin number, so
            // subtracting 1 indexes _pins, which is sorted by name.
            _pins[int.Parse(button.label.text) - 1].SetActive(((PinNumberToggle) button).IsPinStanding());
        }
    }

    /// <summary>
    /// Resumes play and tweens the rack to half scale at the left edge. With halfWidth 512 and a
    /// triangle 400 wide, x = -512 + 100 + 10 = -402. At scale 0.5 the triangle's half width on
    /// screen is 100, so its left edge lands 10 units in from the screen edge.
    /// </summary>
    private void HandleDoneButtonRelease (FButton button)
    {
        GameState.instance.ResumeGame();

        Go.to(_pinContainer, 0.2f, new GoTweenConfig()
           .onStart(delegate {
                // Hides Done as the shrink starts, so it cannot be pressed again mid-tween.
                ScaleDone(0);
            })
            .floatProp("x", -Futile.screen.halfWidth + _pinTriangle.width * 0.25f + 10)
            .floatProp("scale", 0.5f)
            .setEaseType(GoEaseType.BackOut)
            .onComplete (delegate 
            {
                 // Only after the tween finishes does the rack count as shrunk; until then a tap
                 // on the triangle is not armed.
                 _scaledDown = true;
                 LockPinIndicatorToggle (true);
            })
        );
    }
    
    /// <summary>
    /// Tweens Done's scale, then flips its visibility rather than setting it. Calls must therefore
    /// alternate: 0 hides the visible button, 1 shows it again. When growing, the button stays
    /// invisible until the tween ends.
    /// </summary>
    private void ScaleDone (int scaleAmount)
    {
        Go.to (_done, 0.2f, new GoTweenConfig()
           .floatProp ("scale", scaleAmount)
           .setEaseType (GoEaseType.BackIn)
            .onComplete (delegate 
            {
                _done.isVisible = !_done.isVisible;
            })
        );
    }
    
    /// <summary>
    /// Turns a tap on the shrunken triangle into a reopen. The touch has to both begin and end
    /// inside the triangle's texture rectangle.
    /// </summary>
    public void HandleMultiTouch (FTouch[] touches) 
    {
        foreach (FTouch touch in touches) 
        {
            switch (touch.phase) 
            {
                case TouchPhase.Began:
                    // GlobalToLocal accounts for the container's half scale, so textureRect can be
                    // tested in the sprite's own coordinates.
                    Vector2 beganLocalPos = _pinTriangle.GlobalToLocal(touch.position);
                    // Arms only when the rack is shrunk and both the triangle and the current page
                    // are visible, so taps on a hidden page do nothing.
                    if (_pinTriangle.textureRect.Contains(beganLocalPos) && _scaledDown && _pinTriangle.isVisible && FutileMain.instance.currentPage.isVisible) 
                    {
                        _canSelectPinTriangle = true;
                    }
                    break;
                case TouchPhase.Moved:
                    
                    break;
                case TouchPhase.Ended:
                    Vector2 endedLocalPos = _pinTriangle.GlobalToLocal(touch.position);
                    // A touch that began outside the triangle, or while it was full size, leaves
                    // _canSelectPinTriangle false and is ignored.
                    if (_pinTriangle.textureRect.Contains(endedLocalPos) && _canSelectPinTriangle) 
                    {
                        // Pauses again because the rack is about to reopen for editing.
                        GameState.instance.PauseGame();
                        FutileMain.instance.Audio.PlaySound("Menu/button_menu_22k");
                        Go.to(_pinContainer, 0.2f, new GoTweenConfig()
                            .onStart(delegate {
                                // Clears _scaledDown as soon as the grow tween starts, so toggle
                                // presses work again from this point on.
                                _scaledDown = false;
                                ScaleDone(1);
                            })
                            .floatProp("x", 0)
                            .floatProp("scale", 1)
                            .setEaseType(GoEaseType.BackOut)
                            .onComplete (delegate 
                            {
                                // The toggle artwork unlocks only once the rack is back at full
                                // size.
                                LockPinIndicatorToggle (false);
                            })
                        );
                    }
                    // Disarms after every ended touch, whether or not it reopened the rack, so the
                    // next tap must start over.
                    _canSelectPinTriangle = false;
                    break;
            }
        }
    }
    
    /// <summary>
    /// Applies the locked or unlocked artwork to every toggle; it has no effect on _scaledDown.
    /// </summary>
    private void LockPinIndicatorToggle (bool lockToggle)
    {
        for (int i = 0; i < _pinNumberToggle.Count; i++) 
        {
           _pinNumberToggle[i].LockToggle (lockToggle); 
        }
    }
    
    /// <summary>
    /// Sets every pin GameObject active, whatever state its toggle is in.
    /// </summary>
    public void EnablePins ()
    {
        foreach (GameObject pin in _pins) 
        {
            pin.SetActive(true);
        }
    }
}

/// <summary>
/// A numbered pin button whose ToggleState records whether its pin was removed. Button images are
/// swapped with SetElements to show the state.
/// </summary>
public class PinNumberToggle : FButton
{
    private ToggleState _toggleState;

    private enum ToggleState
    {
        Enabled,
        Disabled
    }

    /// <summary>
    /// The label shows the 1-based pin number. PinIndicatorSelector parses that text to find the
    /// pin, so it must stay a plain number.
    /// </summary>
    public PinNumberToggle (Vector2 position, int number) : base ("ButtonPinIndicator", "ButtonDownPinIndicator")
    {
        _toggleState = ToggleState.Disabled;
        SetPosition(position);
        SetAnchor(0.5f, 0.5f);
        AddLabel(FutileMain.instance.fontArial, number.ToString(), Color.black);
        label.scale = 1.5f;
        label.SetAnchor(0.5f, 0.35f);
    }
    
    /// <summary>
    /// The state names are inverted: Disabled means the pin is standing, Enabled means the pin has
    /// been removed. Every toggle starts Disabled, so all pins begin standing.
    /// </summary>
    public bool IsPinStanding ()
    {
        switch (_toggleState) 
        {
            case ToggleState.Disabled:
                return true;
            case ToggleState.Enabled:
                return false;
            default:
                return false;
        }
    }
    
    /// <summary>
    /// Flips the state. Removing a pin plays the remove sound and shows the down image in every
    /// button state; placing it back plays the place sound and restores the normal up/down images.
    /// </summary>
    public void Toggle ()
    {
        switch(_toggleState)
        {
            case ToggleState.Disabled:
                FutileMain.instance.Audio.PlaySound("Menu/remove_pin_22k");
                SetPinHiddenEnabled();
                _toggleState = ToggleState.Enabled;
                break;
            
            case ToggleState.Enabled:
                FutileMain.instance.Audio.PlaySound("Menu/place_pin_22k");
                SetDefault();
                _toggleState = ToggleState.Disabled;
                break;
        }
    }
    
    private void SetDefault ()
    {
        // Standing look: up image normally, down image while pressed.
        SetElements("ButtonPinIndicator", "ButtonDownPinIndicator", "ButtonPinIndicator");
    }
    
    private void SetPinHiddenEnabled ()
    {
        // Removed look: the down image in every state, so the button always looks pressed.
        SetElements("ButtonDownPinIndicator", "ButtonDownPinIndicator", "ButtonDownPinIndicator");
    }
    
    private void SetScaledDown ()
    {
        // Locked standing look: the up image in every state, so pressing shows no change.
        SetElements("ButtonPinIndicator", "ButtonPinIndicator", "ButtonPinIndicator");
    }
    
    public void LockToggle (bool lockToggle)
    {
        if (lockToggle) 
        {
            FreezeToggle();
        } 
        else 
        {
            UnFreezeToggle();
        }
    }
    
    /// <summary>
    /// Removed pins keep their look. Standing pins switch to the no-feedback look, so locked
    /// buttons don't seem to react.
    /// </summary>
    private void FreezeToggle ()
    {
        switch (_toggleState) 
        {
            case ToggleState.Enabled:
                SetPinHiddenEnabled ();
                break;
            case ToggleState.Disabled:
                SetScaledDown ();
                break;
        }
    }
    
    /// <summary>
    /// Standing pins get their normal pressed feedback back; removed pins keep the down image.
    /// </summary>
    private void UnFreezeToggle ()
    {
        switch (_toggleState)
        {
            case ToggleState.Enabled:
                SetPinHiddenEnabled ();
                break;
            case ToggleState.Disabled:
                SetDefault();
                break;
        }
    }
}

/// <summary>
/// A buy button for a carousel item. Every tenth frame it shows itself only when the highlighted
/// item is not unlocked and the carousel is not moving.
/// </summary>
public class BuyButton : FContainer
{
    private FButton _buy;
    
    /// <summary>
    /// Counts frames so the PlayerPrefs checks run every tenth frame, not every frame.
    /// </summary>
    private int _frameCount;
    
    /// <summary>
    /// PlayerPrefs key names that come from the caller: one holds the highlighted item index, the
    /// other the carousel's moving flag as "true" or "false" text.
    /// </summary>
    private string _hilighted;
    private string _isMovingName;
    
    private bool _isMoving;
    
    private GameObject _carousel;

    private bool _canPurchase;
    
    private PurchaseType _purchaseType;
    
    public BuyButton (GameObject carousel, string hilighted, string isMovingName, PurchaseType purchaseType)
    {
        _carousel = carousel;
        _hilighted = hilighted;
        _isMovingName = isMovingName;
        _purchaseType = purchaseType;
        // Starts hidden; HandleUpdate decides visibility from the first frame on.
        isVisible = false;
        ListenForUpdate(HandleUpdate);
        
        _buy = new FButton("ButtonBuy", "ButtonDownBuy");
        _buy.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuBuy"), Color.green);
        AddChild(_buy);
        _buy.SignalRelease += HandleBuyButtonRelease;
        _buy.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
    }
    
    public float Width
    {
        get 
        {
            return _buy.sprite.width;
        }
    }
    
    public float Height
    {
        get 
        {
            return _buy.sprite.height;
        }
    }
    
    /// <summary>
    /// Stores what is being bought for the purchase page to read. It records the alley/ball select
    /// page as the back target before navigating, so going back returns there.
    /// </summary>
    private void HandleBuyButtonRelease (FButton button)
    {
        FutileMain.instance.PurchaseRequest = _purchaseType;
        
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.AlleyBallSelectPage);
        FutileMain.instance.GoToPage(AB2PageType.PurchaseWindowPage);
    }
    
    protected void HandleUpdate ()
    {
        // Runs on frames 0, 10, 20 and so on. Visibility changes only on these frames.
        if (_frameCount % 10 == 0)
		{
            CheckIfCanDisplay();
            if (_canPurchase && !_isMoving)
    		{
                isVisible = true;
            }
            else 
            {
                isVisible = false;
            }
        } 
		
		_frameCount++;
    }
    
    /// <summary>
    /// Refreshes _canPurchase and _isMoving from PlayerPrefs.
    /// </summary>
    private void CheckIfCanDisplay ()
    {
        _canPurchase = IsPurchable();
    
        try 
        {
            // A missing key reads as an empty string, and bool.Parse throws on that. The catch
            // then leaves _isMoving at its last value, which starts false.
            if(bool.Parse(PlayerPrefs.GetString(_isMovingName))) 
            {
                _isMoving = true;
            } else 
            {
                _isMoving = false;
            }
        } catch 
        {
            //do nothing need to blanket catch
        }
    }
    
    /// <summary>
    /// Reads the highlighted index and asks the carousel's ItemListHandler whether it is unlocked.
    /// Returns true only for an item that is still locked; if reading the key throws, it returns
    /// false.
    /// </summary>
    private bool IsPurchable ()
    {
        int item = 0;
        try 
        {
            item = PlayerPrefs.GetInt(_hilighted);
        } 
        catch 
        {
            return false;
        }
    
        // Requires an ItemListHandler on the carousel object passed to the constructor.
        if(_carousel.GetComponent<ItemListHandler>().UnlockedItem(item)) 
        {
            return false;
        } 
        
        return true;
    }
}

/// <summary>
/// The store's button strip. Four buttons (buy, like, subscribe, restore) share one container;
/// every tenth frame at most one is shown, chosen from the highlighted store item index.
/// </summary>
public class BuyButtonIAP : FContainer
{
    private FContainer _buttonContainer;

    private FButton _buy;
    private FButton _like;
    private FButton _subscribe;
    private FButton _restore;

    private int _frameCount;

    private string _hilighted;
    private string _isMovingName;

    private bool _isMoving;

    private GameObject _carousel;

    private IAPType _iapType;

    /// <summary>
    /// Stays false until the setup tween completes, holding back TimedUpdate.
    /// </summary>
    private bool _canUpdate;

    public BuyButtonIAP ()
    {
        // The carousel object is found by name and key names are fixed here, unlike BuyButton,
        // which takes them from its caller.
        _carousel = GameObject.Find ("IAPSelect");
        _hilighted = "IAPSelected";
        _isMovingName = "IAPMoving";

        SetupButtons ();

		ListenForUpdate(HandleUpdate);
    }

    public float Width
    {
        get 
        {
            return _buy.sprite.width;
        }
    }

    public float Height
    {
        get 
        {
            return _buy.sprite.height;
        }
    }

    private void SetupButtons ()
    {
        _buttonContainer = new FContainer();

        _buy = new FButton("ButtonBuy", "ButtonDownBuy");
        _buy.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuBuy"), Color.green);
        _buttonContainer.AddChild(_buy);
        _buy.SignalRelease += HandleBuyButtonRelease;
        _buy.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        _like = new FButton("ButtonBuy", "ButtonDownBuy");
        _like.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuLike"), Color.green);
        // Shrinks some localized labels for the listed language codes; other languages keep the
        // default label scale.
        if(FutileMain.instance.Localisation.SystemLanguage().Equals("de") || FutileMain.instance.Localisation.SystemLanguage().Equals("ru"))
        {
            _like.label.scale = 0.9f;
        }
        _buttonContainer.AddChild(_like);
        _like.SignalRelease += HandleLikeButtonRelease;
        _like.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        _subscribe = new FButton("ButtonBuy", "ButtonDownBuy");
        _subscribe.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuSubscribe"), Color.green);
        if(FutileMain.instance.fontGeneral.Equals("Posterboy") || FutileMain.instance.Localisation.SystemLanguage().Equals("de"))
        {
            _subscribe.label.scale = 0.8f;
        }
        else if (FutileMain.instance.Localisation.SystemLanguage().Equals("fr"))
        {
            _subscribe.label.scale = 0.9f;
        }
        else if (FutileMain.instance.Localisation.SystemLanguage().Equals("ja"))
        {
            _subscribe.label.scale = 0.5f;
        }
        else if(FutileMain.instance.Localisation.SystemLanguage().Equals("ru"))
        {
            _subscribe.label.scale = 0.7f;
        }
        _buttonContainer.AddChild(_subscribe);
        _subscribe.SignalRelease += HandleSubscribeButtonRelease;
        _subscribe.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        _restore = new FButton("ButtonBuy", "ButtonDownBuy");
        _restore.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuRestore"), Color.green);
        if(FutileMain.instance.Localisation.SystemLanguage().Equals("es"))
        {
            _restore.label.scale = 0.8f;
        }
        else if(FutileMain.instance.Localisation.SystemLanguage().Equals("de"))
        {
            _restore.label.scale = 0.6f;
        }
        else if (FutileMain.instance.Localisation.SystemLanguage().Equals("ru"))
        {
            _restore.label.scale = 0.7f;
        }
        _buttonContainer.AddChild(_restore);
        _restore.SignalRelease += HandleRestoreButtonRelease;
        _restore.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        // All four buttons share one spot below the container origin. They overlap, and
        // EnableButton keeps only one visible.
        _buttonContainer.SetPosition(0, -165);
        AddChild(_buttonContainer);

        // Everything starts hidden until the first TimedUpdate picks a button.
        for (int i = 0; i < _buttonContainer.GetChildCount(); i++) 
        {
            _buttonContainer.GetChildAt(i).isVisible = false;
        }
        
        // The completion callback sets _canUpdate, so no button appears during the first half
        // second.
        Go.to (_buttonContainer, 0.5f, new GoTweenConfig ()
            .floatProp ("scale", 1)
            .onComplete (delegate 
            {
                _canUpdate = true;
            })
        );
    }

    protected void HandleUpdate ()
    {
        // Every tenth frame once _canUpdate is set. Frames keep counting before that, so the first
        // check falls on the next multiple of ten.
        if (_frameCount % 10 == 0 && _canUpdate)
        {
            TimedUpdate ();
        }
        _frameCount++;
    }

    /// <summary>
    /// Ad removal goes through the non-consumable purchase. Every other type passes its enum value
    /// as an int to the consumable purchase.
    /// </summary>
    private void HandleBuyButtonRelease (FButton button)
    {
        switch (_iapType) 
        {
            case IAPType.Ads:
                PurchaseHandler.BuyNonConsumable();
                break;
            default:
                PurchaseHandler.BuyConsumable((int) _iapType);
                break;
        }
    }

    /// <summary>
    /// Marks the player as having liked, so TimedUpdate stops offering Like. It adds 50000 coins,
    /// refreshes the coin label and opens an external page. The cast requires the current page to
    /// be a StorePage, or it throws.
    /// </summary>
    private void HandleLikeButtonRelease (FButton button)
    {
        PlayerPrefsX.SetBool("PlayerLiked", true);
        PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 50000);
        ((StorePage) FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
        
        Application.OpenURL("http://facebook.com/ActionBowling");
        DisableButtons();
    }

    /// <summary>
    /// Like the Like handler, but it grants 500 coins, sets the subscribed flag and opens a mail
    /// link. It also expects a StorePage.
    /// </summary>
    private void HandleSubscribeButtonRelease (FButton button)
    {
        PlayerPrefsX.SetBool("PlayerSubscribed", true);
        PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 500);
        ((StorePage) FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();

        Application.OpenURL("mailto:mailinglist@studio.example?subject=Action%20Bowling%202&body=Subscribe%20to%20the%20Studio%20mailing%20list.");
        DisableButtons();
    }

    private void HandleRestoreButtonRelease (FButton button)
    {
        // Only starts a restore; buttons are not hidden here.
        NativeWrapper.RestorePurchases();
    }

    /// <summary>
    /// Maps the highlighted index to a button: 9 restore, 8 subscribe, 7 like, 0 remove ads, 1 to 6
    /// buy coin packs 1 to 6. numberOfExtraItems is 0, so each comparison is against the plain
    /// index. For example, index 3 shows Buy and sets CoinPack3.
    /// </summary>
    private void TimedUpdate ()
    {
        int item = PlayerPrefs.GetInt (_hilighted);

        int numberOfExtraItems = 0;

        // Buttons show only while the carousel is not moving and the shop is not marked inactive.
        // A missing ShopActive key reads as an empty string and counts as active.
        if (PlayerPrefs.GetString("IAPMoving") == "false" && PlayerPrefs.GetString("ShopActive") != "false") 
        {
            if (item == 9 + numberOfExtraItems) 
            {
                EnableButton (_restore);
            }
            else if (item == 8 + numberOfExtraItems) 
            {
                if (!PlayerPrefsX.GetBool ("PlayerSubscribed")) 
                {
                    EnableButton (_subscribe);
                }
            }
            else if (item == 7 + numberOfExtraItems) 
            {
                if (!PlayerPrefsX.GetBool ("PlayerLiked")) 
                {
                    EnableButton (_like);
                }
            }
            else if (item == 0 + numberOfExtraItems)
            {
                if (!PlayerPrefsX.GetBool("AdsRemoved")) 
                {
                    // _iapType is set just before showing Buy, so HandleBuyButtonRelease knows
                    // which purchase to start.
                    _iapType = IAPType.Ads;
                    EnableButton (_buy);
                }
            }
            else
            {
                EnableButton (_buy);
                if (item == 1 + numberOfExtraItems) 
                {
                    _iapType = IAPType.CoinPack1;
                }
                else if (item == 2 + numberOfExtraItems) 
                {
                    _iapType = IAPType.CoinPack2;
                }
                else if(item == 3 + numberOfExtraItems) 
                {
                    _iapType = IAPType.CoinPack3;
                }
                else if (item == 4 + numberOfExtraItems) 
                {
                    _iapType = IAPType.CoinPack4;
                }
                else if (item == 5 + numberOfExtraItems) 
                {
                    _iapType = IAPType.CoinPack5;
                }
                else if(item == 6 + numberOfExtraItems) 
                {
                    _iapType = IAPType.CoinPack6;
                }
            }
        }
        else
        {
            DisableButtons ();
        }
    }

    /// <summary>
    /// Shows the given button and hides every other child, so at most one button is visible.
    /// </summary>
    private void EnableButton (FButton enableButton) 
    {
        for (int i = 0; i < _buttonContainer.GetChildCount(); i++) 
        {
            if(enableButton.Equals(_buttonContainer.GetChildAt(i))) 
            {
                _buttonContainer.GetChildAt(i).isVisible = true;
            } 
            else 
            {
                _buttonContainer.GetChildAt(i).isVisible = false;
            }
        }
    }

    /// <summary>
    /// Hides all four. Used while the carousel moves or the shop is inactive, and right after Like
    /// or Subscribe until the next timed check.
    /// </summary>
    private void DisableButtons ()
    {
        for (int i = 0; i < _buttonContainer.GetChildCount(); i++) 
        {
            _buttonContainer.GetChildAt(i).isVisible = false;
        }
    }
}
