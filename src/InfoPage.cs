/*
 * Builds the info menu: a container of three stacked buttons (help, support, rate), a social row
 * below them and a back button, with a banner ad requested on construction. Start must call
 * SetupMainMenuButtons first, because the social row is positioned from the container's position
 * and the rate button's sprite height. Help pushes this page on the back stack before navigating,
 * so going back returns here. Support opens a mail link through the platform URL handler, and rate
 * passes the request to the native wrapper.
 */
using UnityEngine;

public class InfoPage : AB2Page
{
    FContainer mainButtonContainer;
    SocialMenuItems socialMenuItems;
    FButton help;
    FButton moreGames;
    FButton support;
    FButton rateGame;
    
    public InfoPage()
    {
        TempAdCenterHandler.ShowBannerAd();
    }

    public override void Start()
    {
        SetupMainMenuButtons();

        socialMenuItems = new SocialMenuItems();
        AddChild(socialMenuItems);
        // The social row lands 3.5 button heights below the container origin, which sits at y -20.
        socialMenuItems.SetPosition(0,mainButtonContainer.GetPosition().y-rateGame.sprite.height*3.5f);

        BackButton backButton = new BackButton();
        AddChild(backButton);

    }

    void HandleHelpButtonRelease(FButton button)
    {
        // Pushed before navigating so the back stack can return to this page.
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.InfoPage);
        FutileMain.instance.GoToPage(AB2PageType.HelpPage);                
    }

    void HandleMoreGamesButtonRelease(FButton button)
    {
        NativeWrapper.LoadChartboostMoreGames();                
    }

    void HandleSupportButtonRelease(FButton button)
    {
        Application.OpenURL("mailto:support@studio.example?subject=Action%20Bowling%202&body=");

    }

    void HandleRateGameButtonRelease(FButton button)
    {
        NativeWrapper.RateGame();
    }

    void SetupMainMenuButtons()
    {
        mainButtonContainer = new FContainer();

        help = new FButton("MenuButton","MenuButtonDown");
        // Rows are 1.25 button heights apart, at +0.65, -0.65 and -1.9 heights relative to the
        // container.
        help.SetPosition(0, (help.sprite.height*0.65f));
        help.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuHelp"),Color.green);
        mainButtonContainer.AddChild(help);
        help.SignalRelease += HandleHelpButtonRelease;
        help.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        support = new FButton("MenuButton","MenuButtonDown");
        support.SetPosition(0, -(support.sprite.height*0.65f));
        support.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuSupport"),Color.green);
        mainButtonContainer.AddChild(support);
        support.SignalRelease += HandleSupportButtonRelease;
        support.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        rateGame = new FButton("MenuButton","MenuButtonDown");
        rateGame.SetPosition(0, -(rateGame.sprite.height*1.9f));
        rateGame.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuRateGame"),Color.green);
        mainButtonContainer.AddChild(rateGame);
        rateGame.SignalRelease += HandleRateGameButtonRelease;
        rateGame.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        AddChild(mainButtonContainer);
        // Moving the container shifts all three buttons together; Start reads this position to
        // place the social row.
        mainButtonContainer.SetPosition(0,-20);
    }
}
