/*
 * Pause menu with three stacked buttons (resume, main menu, alley and ball select), store,
 * settings and info items below them, and a back button. Resume returns to whichever of the game
 * or practice page the back record holds. Main menu leaves the Futile page flow by loading the
 * MainMenu scene. Alley and ball select pushes this page, so AlleyBallSelectPage recognises the
 * pause context through Peak.
 */
using UnityEngine;

public class InGamePausePage : AB2Page
{
    private FContainer mainButtonContainer;
    private SecondaryMenuItems secondaryMenuItems;
    private FButton resumeGame, mainMenu, alleyBallSelect;

    public InGamePausePage()
    {
        TempAdCenterHandler.ShowBannerAd();
    }

    public override void Start()
    {
        SetupMainMenuButtons();

        secondaryMenuItems = new SecondaryMenuItems(
            AB2PageType.InGamePausePage,
            new object[]
            {
                SecondaryItems.Store,
                SecondaryItems.Settings,
                SecondaryItems.Info
            });

        AddChild(secondaryMenuItems);
        // The secondary items go below the container by its child count plus a quarter of a button
        // height. With three buttons, a height of 60 and the container at -30, y = -30 - 60 * 3.25
        // = -225.
        secondaryMenuItems.SetPosition(
            secondaryMenuItems.GetPosition().x,
            mainButtonContainer.GetPosition().y -
            resumeGame.sprite.height * (mainButtonContainer.GetChildCount() + 0.25f));

        BackButton backButton = new BackButton();
        AddChild(backButton);
    }

    private void HandleResumeButtonRelease(FButton button)
    {
        //if resume pressed go to either game or practice
        if (FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.InGamePage))
        {
            FutileMain.instance.GoToPage(AB2PageType.InGamePage);
        }
        else if (FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.Practice))
        {
            FutileMain.instance.GoToPage(AB2PageType.Practice);
        }
    }

    private void HandleMainMenuButtonRelease(FButton button)
    {
        if (FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.Practice))
        {
            // The practice atlas is unloaded only when practice is in the stack, before the scene
            // is left.
            Futile.atlasManager.UnloadAtlas("Atlases/PracticeAtlas");
        }

        TempAdCenterHandler.ShowInterstitialAd();
        // Clears the survival flag so the main menu doesn't start in survival mode.
        PlayerPrefsX.SetBool(SaveDataTags.survivialMode, false);
        Application.LoadLevelAsync("MainMenu");
    }

    private void HandleAlleyBallSelectionButtonRelease(FButton button)
    {
        // AlleyBallSelectPage needs this page as Peak to record the current preferences and show
        // its in-game buttons.
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.InGamePausePage);
        FutileMain.instance.GoToPage(AB2PageType.AlleyBallSelectPage);
    }

    private void SetupMainMenuButtons()
    {
        mainButtonContainer = new FContainer();

        resumeGame = new FButton("MenuButton", "MenuButtonDown");
        // The buttons sit at +1.5, 0 and -1.5 heights in the container.
        resumeGame.SetPosition(0, resumeGame.sprite.height * 1.5f);
        resumeGame.AddLabel(FutileMain.instance.fontGeneral, 
                            FutileMain.instance.Localisation.GetString("MenuResumeGame"),
                            Color.green);
        mainButtonContainer.AddChild(resumeGame);
        resumeGame.SignalRelease += HandleResumeButtonRelease;

        mainMenu = new FButton("MenuButton", "MenuButtonDown");
        mainMenu.AddLabel(FutileMain.instance.fontGeneral, 
                            FutileMain.instance.Localisation.GetString("MenuMainMenu"),
                            Color.green);
        mainButtonContainer.AddChild(mainMenu);
        mainMenu.SignalRelease += HandleMainMenuButtonRelease;

        alleyBallSelect = new FButton("MenuButton", "MenuButtonDown");
        alleyBallSelect.SetPosition(0, -(alleyBallSelect.sprite.height * 1.5f));
        alleyBallSelect.AddLabel(FutileMain.instance.fontGeneral,
                            FutileMain.instance.Localisation.GetString("MenuAlleyBallSelect"),
                            Color.green);
        mainButtonContainer.AddChild(alleyBallSelect);
        alleyBallSelect.SignalRelease += HandleAlleyBallSelectionButtonRelease;

        AddChild(mainButtonContainer);
        mainButtonContainer.SetPosition(0, -30);
    }
}
