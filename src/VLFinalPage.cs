/*
 * Builds a page with one menu button in a container, a secondary shortcut row and a back button,
 * and requests a banner ad on construction. SetupMainMenuButtons must run first, because the
 * shortcut row is positioned from the container and the button's sprite height.
 */
using UnityEngine;

public class VLFinalPage : AB2Page
{
    FContainer mainButtonContainer;
    SecondaryMenuItems secondaryMenuItems;
    FButton startGame;
    
    public VLFinalPage()
    {
        TempAdCenterHandler.ShowBannerAd();
    }

    public override void Start()
    {
        SetupMainMenuButtons();

        secondaryMenuItems = new SecondaryMenuItems(AB2PageType.VLFinalPage,SecondaryItems.Store,SecondaryItems.Settings,SecondaryItems.Info);
        AddChild(secondaryMenuItems);
        // The row lands 3.5 button heights below the container origin.
        secondaryMenuItems.SetPosition(secondaryMenuItems.GetPosition().x,mainButtonContainer.GetPosition().y-startGame.sprite.height*3.5f);

        BackButton backButton = new BackButton();
        AddChild(backButton);
    }

    void SetupMainMenuButtons()
    {
        mainButtonContainer = new FContainer();

        startGame = new FButton("MenuButton","MenuButtonDown");
        // Sits 1.9 button heights below the container, which is itself moved to y -20.
        startGame.SetPosition(0, -(startGame.sprite.height*1.9f));
        startGame.AddLabel(FutileMain.instance.fontGeneral,"INSERT VL PANEL",Color.green);
        mainButtonContainer.AddChild(startGame);
        startGame.SignalRelease += HandleStartGameButtonRelease;
        startGame.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        AddChild(mainButtonContainer);
        mainButtonContainer.SetPosition(0,-20);
    }

    void HandleStartGameButtonRelease(FButton button)
    {
    }
}
