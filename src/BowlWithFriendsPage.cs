/*
 * Menu with pass-and-play and versus-computer buttons, with the store, settings and info items
 * placed under them. Each handler sets the global PassAndPlay and IsMultiplayer flags, pushes this
 * page onto the back record, then navigates. The next page can therefore branch on both the flags
 * and the back record's top entry.
 */
using UnityEngine;

public class BowlWithFriendsPage : AB2Page 
{
    private FContainer mainButtonContainer;
    private FButton multiplayer, passAndPlay, vsCPU;
    private SecondaryMenuItems secondaryMenuItems;

    public BowlWithFriendsPage()
    {
        TempAdCenterHandler.ShowBannerAd();
    }
    
    public override void Start()
    {
        BackButton backButton = new BackButton();
        AddChild(backButton);

        // Must run before the secondary items are positioned, since that step reads
        // mainButtonContainer and passAndPlay.
        SetupButtons();

        secondaryMenuItems = new SecondaryMenuItems(
            AB2PageType.BowlingWithFriendsPage,
            new object[]
            {
                SecondaryItems.Store,
                SecondaryItems.Settings,
                SecondaryItems.Info,
            });
        AddChild(secondaryMenuItems);
        // The secondary items go 3.25 button heights below the container. With the container at y
        // -30 and a height of 60, y = -30 - 195 = -225.
        secondaryMenuItems.SetPosition(
            secondaryMenuItems.GetPosition().x, 
            mainButtonContainer.GetPosition().y - 
                passAndPlay.sprite.height * 3.25f);
    }

    private void SetupButtons()
    {
        mainButtonContainer = new FContainer();

        passAndPlay = new FButton("MenuButton", "MenuButtonDown");
        passAndPlay.AddLabel(FutileMain.instance.fontGeneral,
                             FutileMain.instance.Localisation.GetString("MenuPassAndPlay"),
                             Color.green);
        mainButtonContainer.AddChild(passAndPlay);
        passAndPlay.SignalRelease += HandlePassAndPlayButtonRelease;


        vsCPU = new FButton("MenuButton", "MenuButtonDown");
        vsCPU.AddLabel(FutileMain.instance.fontGeneral,
                       FutileMain.instance.Localisation.GetString("LabelVSComputer"),
                       Color.green);
        mainButtonContainer.AddChild(vsCPU);
        vsCPU.SignalRelease += HandleVSButtonRelease;

        passAndPlay.SetPosition(0, 0);
        // passAndPlay sits at the container origin and vsCPU 1.5 heights below it.
        vsCPU.SetPosition(0, -(vsCPU.sprite.height * 1.5f));

        AddChild(mainButtonContainer);
        mainButtonContainer.SetPosition(0, -30);
    } 

    private void HandleVSButtonRelease(FButton button)
    {
        // Versus computer goes straight to the survival ladder with multiplayer and pass-and-play
        // off.
        FutileMain.instance.PassAndPlay = false;
        FutileMain.instance.IsMultiplayer = false;
        // Pushed before GoToPage, so that back returns here and the target page sees this page as
        // Peak.
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.BowlingWithFriendsPage);
        FutileMain.instance.GoToPage(AB2PageType.SurvivalModePage);
    }

    private void HandlePassAndPlayButtonRelease(FButton button)
    {
        // With PassAndPlay set, AlleyBallSelectPage shows its multiplayer button set.
        FutileMain.instance.PassAndPlay = true;
        FutileMain.instance.IsMultiplayer = false;
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.BowlingWithFriendsPage);
        FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
    }

    private void HandleMultiplayerButtonRelease(FButton button)
    {
        // Sets IsMultiplayer only and leaves PassAndPlay as it was.
        FutileMain.instance.IsMultiplayer = true;
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.BowlingWithFriendsPage);
        FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
    }
}
