/*
 * Shows the alley and bowling-ball carousel scene object named "Selection", with two buy buttons
 * and a set of extra buttons that depends on the page the player came from (the top of the back
 * record). Start looks up the carousel first, because the buy buttons and the show and hide
 * helpers all work on its first two children. When the page is opened from the pause menu, the
 * alley and ball preferences in use are recorded, so that leaving through back can put them back.
 * Any extra button only hides the carousel.
 */
using UnityEngine;

public class AlleyBallSelectPage : AB2Page
{
    private CoinIndicator coinIndicator;
    private FContainer buyContainer;
    /// <summary>
    /// buyAlley wraps carousel child 1 and buyBall wraps child 0.
    /// </summary>
    private BuyButton buyAlley, buyBall;
    private GameObject carousel;

    /// <summary>
    /// These are set only when the page is entered from the pause page; otherwise they stay at the
    /// int default of 0.
    /// </summary>
    private int recordAlley, recordBall;

	public AlleyBallSelectPage()
    {
        NativeWrapper.HideAd();
    }

    public override void Start()
    {
        // Must come before SetupBuyButtons, which reads carousel's children.
        carousel = GameObject.Find("Selection");
        SetCarouselVisible(true);

        coinIndicator = new CoinIndicator();
        AddChild(coinIndicator);

        SetupBuyButtons();
        SetupButtons();

        BackButton backButton = new BackButton();
        AddChild(backButton);

        backButton.Button.SignalRelease += HandleCarouselOnButtonRelease;

        // Peak gives the page this one was opened from, because the previous page pushed itself
        // before navigating.
        if (FutileMain.instance.BackRecord.Peak() == AB2PageType.InGamePausePage)
        {
            recordAlley = PlayerPrefs.GetInt("AlleyInUse");
            recordBall = PlayerPrefs.GetInt("BowlingBallInUse");
        }
    }

    private void HandleCarouselOnButtonRelease(FButton button)
    {
        CarouselButton();
        // Runs after CarouselButton, so the carousel is hidden either way; preferences are
        // restored only when back has gone to the pause menu (the back button has popped it).
        if (FutileMain.instance.currentPage is InGamePausePage)
        {
            //revert to old data
            PlayerPrefs.SetInt("AlleyInUse", recordAlley);
            PlayerPrefs.SetInt("BowlingBallInUse", recordBall);
        }
    }

    public void CarouselButton()
    {
        // Hides both carousel children, the ball (0) and the alley (1), without the isVisible
        // parameter that SetCarouselVisible takes.
        carousel.transform.GetChild(0).gameObject.SetActiveRecursively(false);
        carousel.transform.GetChild(1).gameObject.SetActiveRecursively(false);
    }

    private void SetupBuyButtons()
    {
        buyContainer = new FContainer();
        buyAlley = new BuyButton(carousel.transform.GetChild(1).gameObject, 
                                 "AlleyHighlighted",
                                 "LevelSelectMoving",
                                 PurchaseType.Alley);
        // The alley button sits three heights above the container origin and the ball button 1.5
        // heights below it. For example, a height of 40 gives y values of 120 and -60.
        buyAlley.SetPosition(0, buyAlley.Height * 3);
        buyContainer.AddChild(buyAlley);

        buyBall = new BuyButton(carousel.transform.GetChild(0).gameObject, 
                                "BowlingBallHighlighted",
                                "BowlingBallMoving",
                                PurchaseType.BowlingBall);
        buyBall.SetPosition(0, -(buyBall.Height * 1.5f));
        buyContainer.AddChild(buyBall);

        AddChild(buyContainer);
    }

    private void SetupButtons()
    {
        // The order of the checks matters. From the title page with PassAndPlay on, this test
        // fails and control falls to the multiplayer branch, because that branch tests PassAndPlay
        // on its own.
        if (FutileMain.instance.BackRecord.Peak() == AB2PageType.TitlePage && !FutileMain.instance.PassAndPlay)
        {
            AlleyBallSelectItemsTitle buttons = new AlleyBallSelectItemsTitle();
            AddChild(buttons);
            buttons.Statistics.SignalRelease += HandleExtraCarouselButtonRelease;
            // The survival flag is cleared only in the title and friends branches. It is left as
            // it is when coming from the pause or survival pages.
            PlayerPrefsX.SetBool(SaveDataTags.survivialMode, false);
        }
        else if(FutileMain.instance.BackRecord.Peak() == AB2PageType.InGamePausePage)
        {
            AlleyBallSelectItemsInGame buttons = new AlleyBallSelectItemsInGame();
            AddChild(buttons);
            buttons.Resume.SignalRelease += HandleExtraCarouselButtonRelease;
        }
        else if (FutileMain.instance.BackRecord.Peak() == AB2PageType.BowlingWithFriendsPage ||
                 FutileMain.instance.PassAndPlay)
        {
            AlleyBallSelectItemsMultiplayer buttons = new AlleyBallSelectItemsMultiplayer();
            AddChild(buttons);
            buttons.Okay.SignalRelease += HandleExtraCarouselButtonRelease;
            PlayerPrefsX.SetBool(SaveDataTags.survivialMode, false);
        }
        else if (FutileMain.instance.BackRecord.Peak() == AB2PageType.SurvivalModePage)
        {
            // Survival mode reuses the multiplayer button set, but keeps the survival flag set.
            AlleyBallSelectItemsMultiplayer buttons = new AlleyBallSelectItemsMultiplayer();
            AddChild(buttons);
            buttons.Okay.SignalRelease += HandleExtraCarouselButtonRelease;
        }
        else if (FutileMain.instance.BackRecord.Peak() == AB2PageType.VLFinalPage)
        {

        }
    }

    private void HandleExtraCarouselButtonRelease(FButton button)
    {
        SetCarouselVisible(false);
    }

    private void SetCarouselVisible(bool isVisible)
    {
        carousel.transform.GetChild(0).gameObject.SetActiveRecursively(isVisible);
        carousel.transform.GetChild(1).gameObject.SetActiveRecursively(isVisible);
    }
}
