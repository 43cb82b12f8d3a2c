/*
 * Builds the title screen. Start lays out four main buttons in one container, with a row of Store,
 * Settings, Video and Info buttons just below them. Releasing Play, Vs or the pass-and-play button
 * sets FutileMain flags, records TitlePage in BackRecord and goes to a page. Practice instead
 * writes PlayerPrefs and loads a scene.
 */
using UnityEngine;

public class TitlePage : AB2Page
{
    private FContainer mainButtonContainer;
    private SecondaryMenuItems secondaryMenuItems;
    
    private FButton play;
    private FButton vs;
    private FButton bowlingWithFriends;
    private FButton practice;

    public TitlePage () 
    {
        TempAdCenterHandler.ShowBannerAd();
    }

    public override void Start()
    {
        // This must run first, because the row below is placed using mainButtonContainer's
        // position and play's sprite height, which are both set in SetupTitleMenu.
        SetupTitleMenu();

        // Achievements is left out, so the secondary row has four buttons.
        secondaryMenuItems = new SecondaryMenuItems(AB2PageType.TitlePage, new object[] {SecondaryItems.Store, SecondaryItems.Settings, SecondaryItems.Video, SecondaryItems.Info});
        AddChild(secondaryMenuItems);

        // Puts the row 3.25 play heights below the container: four children give 4 - 1 + 0.25. For
        // example, with a height of 50 and the container at y -30, the row lands at -30 - 162.5 =
        // -192.5, which is 1.75 heights under Practice at -1.5 heights. Adding or removing a main
        // button moves this row.
        secondaryMenuItems.SetPosition(secondaryMenuItems.GetPosition().x, mainButtonContainer.GetPosition().y - play.sprite.height * (mainButtonContainer.GetChildCount() - 1 + 0.25f));
    }

    private void SetupTitleMenu()
    {
        mainButtonContainer = new FContainer();

        play = new FButton("ButtonPlayVs", "ButtonPlayVsDown");
        // Play and Vs share the top row at 1.5 heights, each 0.5788 of a button width to one side
        // of the centre.
        play.SetPosition(-(play.sprite.width * 0.5788f), play.sprite.height * 1.5f);
        play.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuPlay"), Color.green);
        mainButtonContainer.AddChild(play);
        play.SignalRelease += HandlePlayButtonRelease;
        // The page handler is subscribed before the menu sound handler, so it runs first on each
        // release.
        play.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        vs = new FButton("ButtonPlayVs", "ButtonPlayVsDown");
        vs.SetPosition(play.sprite.width * 0.5788f, play.sprite.height * 1.5f);
        vs.AddLabel(FutileMain.instance.fontGeneral, "Vs", Color.green);
        mainButtonContainer.AddChild(vs);
        vs.SignalRelease += HandleVSButtonRelease;
        vs.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        // This button has no SetPosition, so it stays at the container origin in the middle row.
        // Its release is wired to the pass-and-play handler.
        bowlingWithFriends = new FButton("MenuButton", "MenuButtonDown");
        bowlingWithFriends.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuPassAndPlay"), Color.green);
        mainButtonContainer.AddChild(bowlingWithFriends);
        bowlingWithFriends.SignalRelease += HandlePassAndPlayButtonRelease;
        bowlingWithFriends.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        practice = new FButton("MenuButton", "MenuButtonDown");
        practice.SetPosition(0, -(practice.sprite.height * 1.5f));
        practice.AddLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("MenuPractice"), Color.green);
        mainButtonContainer.AddChild(practice);
        practice.SignalRelease += HandlePracticeButtonRelease;
        practice.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        AddChild(mainButtonContainer);
        mainButtonContainer.SetPosition(0, -30);
    }

    private void HandlePlayButtonRelease (FButton button)
    {
        FutileMain.instance.IsMultiplayer = false;
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.TitlePage);
        FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
    }

    private void HandleBowlWithFriendsButtonRelease (FButton button) 
    {
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.TitlePage);
        FutileMain.instance.GoToPage(AB2PageType.BowlingWithFriendsPage);
    }

    private void HandlePassAndPlayButtonRelease (FButton button) 
    {
        FutileMain.instance.PassAndPlay = true;
        FutileMain.instance.IsMultiplayer = false;
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.TitlePage);
        FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
    }

    private void HandleVSButtonRelease (FButton button)
    {
        FutileMain.instance.IsMultiplayer = false;
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.TitlePage);
        FutileMain.instance.GoToPage(AB2PageType.SurvivalModePage);
    }

    private void HandlePracticeButtonRelease (FButton button)
    {
        PlayerPrefs.SetString("Paused", "false"); //So the ball doesn't get stuck having 'StuckOnRamp' function called after going back to the game from a pause screen.
        PlayerPrefs.SetString("MultiplayerActive", "false");
        PlayerPrefs.SetInt("numberOfPlayers", 1);
        // Loads the Practice scene asynchronously instead of calling GoToPage, so no back record
        // is added.
        Application.LoadLevelAsync("Practice");
    }
}
