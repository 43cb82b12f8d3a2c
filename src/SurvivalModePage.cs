/*
 * Survival ladder screen. On construction it sets the survival flag and loads two atlases. It then
 * shows the player's current rung and its neighbours as profile panels, with a Vs sprite, a Play
 * button and the store, settings and info items. The opponents come from the saved ordering array
 * and level in PlayerPrefs. The play button and the back button both unload the atlases. The back
 * button, which also clears the survival flag, is left out when arriving from the pass-and-play
 * game-over page.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ActionBowling;

public class SurvivalModePage : AB2Page
{
    private FContainer mainButtonContainer;
    private SecondaryMenuItems secondaryMenuItems;

    private FSprite Vs;

    private List<SurvivalModePanel> survivalModePanel = new List<SurvivalModePanel>();

    private FButton startGame;
   
    public SurvivalModePage()
    {
        TempAdCenterHandler.ShowBannerAd();
        // This flag stays set until back is pressed, the pause menu goes home, or
        // AlleyBallSelectPage clears it.
        PlayerPrefsX.SetBool(SaveDataTags.survivialMode, true);
        Futile.atlasManager.LoadAtlas("Atlases/SurvivalAtlas");
        Futile.atlasManager.LoadAtlas("Atlases/PurchaseBowlingBallsAtlas");
    }

    public override void Start()
    {
        SetupMainMenuButtons();

        SetupSurvivalPanels();

        secondaryMenuItems = new SecondaryMenuItems(
            AB2PageType.SurvivalModePage,
            new object[]
            {
                SecondaryItems.Store,
                SecondaryItems.Settings,
                SecondaryItems.Info
            });

        AddChild(secondaryMenuItems);
        // The secondary items go 3.5 button heights below the container at y -20.
        secondaryMenuItems.SetPosition(
            secondaryMenuItems.GetPosition().x, 
            mainButtonContainer.GetPosition().y - 
                startGame.sprite.height * 3.5f);

        // With GameOverPP in the stack there is no back button, so the atlases are unloaded only
        // through Play.
        if (!FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.GameOverPP))
        {
            //background back button
            BackButton backButton = new BackButton();
            AddChild(backButton);
            backButton.Button.SignalRelease += HandleExtraBackButtonRelease;
            backButton.Button.SignalRelease += HandleUnloadAtlas;
        }

        // Play's handlers run in subscription order: start the game, play audio, then unload the
        // atlases.
        startGame.SignalRelease += HandleUnloadAtlas;
    }

    private void SetupMainMenuButtons()
    {
        mainButtonContainer = new FContainer();

        startGame = new FButton("MenuButton", "MenuButtonDown");
        // The play button sits 1.9 button heights below the container origin.
        startGame.SetPosition(0, -(startGame.sprite.height * 1.9f));
        startGame.AddLabel(FutileMain.instance.fontGeneral,
                             FutileMain.instance.Localisation.GetString("MenuPlay"),
                             Color.green);
        mainButtonContainer.AddChild(startGame);
        startGame.SignalRelease += HandleStartGameButtonRelease;
        startGame.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
        AddChild(mainButtonContainer);
        mainButtonContainer.SetPosition(0, -20);
    }

    private void SetupSurvivalPanels()
    {
        ActionBowling.Utilities.CheckSurvivalSetup();//check for only first time

        string[] playerOrder = PlayerPrefsX.GetStringArray(SaveDataTags.survivalOrdering);
        if (playerOrder.Length > 0)
        {
            // Passes the last index of the ordering, or 0 when the array is empty.
            ActionBowling.Utilities.CheckCurrentLevel(playerOrder.Length - 1);
        }
        else
        {
            ActionBowling.Utilities.CheckCurrentLevel(0);
        }

        playerOrder = null;

        // The ordering is read again after the checks rather than reusing the first array.
        playerOrder = PlayerPrefsX.GetStringArray(SaveDataTags.survivalOrdering);
        int playerLevel = PlayerPrefs.GetInt(SaveDataTags.survivialModeLevel);
        
        // Side panels are offset 50 units on x. All panels sit 2.5 button heights above the
        // container.
        Vector2 position = new Vector2(50, mainButtonContainer.GetPosition().y + startGame.sprite.height * 2.5f);
        float defaultScale = 0.9f;

        //if first level just instantiate the two profiles
        if (playerLevel == 0)
        {
            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel + 1])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(position.x, position.y);
            survivalModePanel.Last<SurvivalModePanel>().scale = defaultScale;
            
            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(0, position.y);
        }
        else if (playerLevel == playerOrder.Length - 1)//last
        {
            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel - 1])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(-position.x, position.y);
            survivalModePanel.Last<SurvivalModePanel>().scale = defaultScale;
            
            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(0, position.y);
        }
        else//instantiate the three profiles
        {
            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel - 1])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(-position.x, position.y);
            survivalModePanel.Last<SurvivalModePanel>().scale = defaultScale;

            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel + 1])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(position.x, position.y);
            survivalModePanel.Last<SurvivalModePanel>().scale = defaultScale;

            survivalModePanel.Add(new SurvivalModePanel(ActionBowling.Utilities.PlayerProfile(playerOrder[playerLevel])));
            AddChild(survivalModePanel.Last<SurvivalModePanel>());
            survivalModePanel.Last<SurvivalModePanel>().SetPosition(0, position.y);
        }

        Vs = new FSprite("Vs");
        // The first panel added is a side panel in every branch, and it gives the Vs position.
        Vs.SetPosition(survivalModePanel.First<SurvivalModePanel>().VSPosition());
        AddChild(Vs);
    }

    private void HandleExtraBackButtonRelease(FButton button)
    {
        PlayerPrefsX.SetBool(SaveDataTags.survivialMode, false);
    }

    private void HandleStartGameButtonRelease(FButton button)
    {
        // Survival play always starts a two-player game, using the same preference handoff as
        // pass-and-play.
        PlayerPrefs.SetInt("numberOfPlayers", 2);
        PlayerPrefs.SetString("Paused", "true");
        PlayerPrefs.SetString("MultiplayerActive", "false");
        NativeWrapper.FlurryLogEvent("VS New Game");
        Application.LoadLevelAsync("main");
    }

    private void HandleUnloadAtlas(FButton button)
    {
        // Unloads both atlases that the constructor loaded.
        Futile.atlasManager.UnloadAtlas("Atlases/SurvivalAtlas");
        Futile.atlasManager.UnloadAtlas("Atlases/PurchaseBowlingBallsAtlas");
    }
}
