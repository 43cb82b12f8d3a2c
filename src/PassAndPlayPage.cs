/*
 * Lets the player pick two, three or four players. Each button logs an analytics event, writes the
 * player count and game flags to PlayerPrefs, then loads the "main" scene asynchronously. Those
 * preference values are how the choice reaches the game scene.
 */
using UnityEngine;

public class PassAndPlayPage : AB2Page
{
    private FContainer mainButtonContainer;
    private FButton _2players, _3players, _4players;
    private SecondaryMenuItems secondaryMenuItems;

    public PassAndPlayPage()
    {
        NativeWrapper.HideAd();
    }

    public override void Start()
    {
        BackButton backButton = new BackButton();
        AddChild(backButton);

        SetupMenuButtons();

        // This page shows only settings and info, with no store.
        secondaryMenuItems = new SecondaryMenuItems(
            AB2PageType.PassAndPlayPage,
            new object[] 
            {
                SecondaryItems.Settings,
                SecondaryItems.Info
            });

        AddChild(secondaryMenuItems);
        // With three buttons of height 60 and the container at -30, this gives -30 - 60 * 3.25 =
        // -225.
        secondaryMenuItems.SetPosition(
            secondaryMenuItems.GetPosition().x,
            mainButtonContainer.GetPosition().y - 
                _2players.sprite.height * 
                    (mainButtonContainer.GetChildCount() + 0.25f));
    }

    private void SetupMenuButtons()
    {
        mainButtonContainer = new FContainer();

        _2players = new FButton("MenuButton", "MenuButtonDown");
        // The buttons for two, three and four players sit at +1.5, 0 and -1.5 heights.
        _2players.SetPosition(0, _2players.sprite.height * 1.5f);
        _2players.AddLabel(FutileMain.instance.fontGeneral,
                            "2 " + FutileMain.instance.Localisation.GetString("LabelPlayers"),
                            Color.green);
        mainButtonContainer.AddChild(_2players);
        _2players.SignalRelease += Handel2PlayerButtonRelease;
        // Each of the three buttons logs the same "PP New Game" event as its second handler.
        _2players.SignalRelease += HandleFlurrEvent;

        _3players = new FButton("MenuButton", "MenuButtonDown");
        _3players.AddLabel(FutileMain.instance.fontGeneral,
                            "3 " + FutileMain.instance.Localisation.GetString("LabelPlayers"),
                            Color.green);
        mainButtonContainer.AddChild(_3players);
        _3players.SignalRelease += Handel3PlayerButtonRelease;
        _3players.SignalRelease += HandleFlurrEvent;

        _4players = new FButton("MenuButton", "MenuButtonDown");
        _4players.SetPosition(0, -(_4players.sprite.height * 1.5f));
        _4players.AddLabel(FutileMain.instance.fontGeneral,
                            "4 " + FutileMain.instance.Localisation.GetString("LabelPlayers"),
                            Color.green);
        mainButtonContainer.AddChild(_4players);
        _4players.SignalRelease += Handel4PlayerButtonRelease;
        _4players.SignalRelease += HandleFlurrEvent;

        AddChild(mainButtonContainer);
        mainButtonContainer.SetPosition(0, -30);
    }

    private void HandleFlurrEvent(FButton button)
    {
        NativeWrapper.FlurryLogEvent("PP New Game");
    }
    private void Handel2PlayerButtonRelease(FButton button)
    {
        // The flags are stored as the strings "true" and "false", not as booleans, so readers must
        // compare strings.
        PlayerPrefs.SetInt("numberOfPlayers", 2);
        PlayerPrefs.SetString("Paused", "true");
        PlayerPrefs.SetString("MultiplayerActive", "false");
        Application.LoadLevelAsync("main");
    }

    private void Handel3PlayerButtonRelease(FButton button)
    {
        PlayerPrefs.SetInt("numberOfPlayers", 3);
        PlayerPrefs.SetString("Paused", "true");
        PlayerPrefs.SetString("MultiplayerActive", "false");
        Application.LoadLevelAsync("main");
    }

    private void Handel4PlayerButtonRelease(FButton button)
    {
        PlayerPrefs.SetInt("numberOfPlayers", 4);
        PlayerPrefs.SetString("Paused", "true");
        PlayerPrefs.SetString("MultiplayerActive", "false");
        Application.LoadLevelAsync("main");
    }
}
