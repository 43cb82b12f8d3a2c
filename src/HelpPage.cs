/*
 * Shows the single-player help panel near the top of the screen, with a return button, social
 * items and a background back button under it. The return button's label and destination come from
 * the back record: the main menu when the title page is in it, or else the pause menu when a game
 * or pause page is in it. Both the return button and the back button unload the help atlas.
 */
using UnityEngine;

public class HelpPage : AB2Page
{
	public HelpPage()
    {
	}

    public override void Start()
    {
        HelpPanel helpPanel = new HelpPanel((int)HelpType.SinglePlayer);
        // Places the panel so its button's top edge is 50 units below the top of the screen: y =
        // halfHeight - 50 - half the button height.
        helpPanel.SetPosition(0, Futile.screen.halfHeight - 50 - 
                                 (helpPanel.Button.sprite.height * 0.5f));
        AddChild(helpPanel);

        FButton pauseMenuButton = new FButton("MenuButton", "MenuButtonDown");
        pauseMenuButton.SetPosition(0, helpPanel.GetPosition().y -
                            (helpPanel.Button.sprite.height * 0.5f) - pauseMenuButton.sprite.height);
        AddChild(pauseMenuButton);

        // The title check comes first, so if both title and game pages are in the stack, the
        // button goes to the main menu. If neither is found, the button gets no label and no
        // navigation, but it still unloads the atlas and plays audio.
        if (FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.TitlePage))
        {
            pauseMenuButton.AddLabel(FutileMain.instance.fontGeneral,
                                     FutileMain.instance.Localisation.GetString("MenuMainMenu"),
                                     Color.green);
            pauseMenuButton.SignalRelease += HandlePauseHomeButtonRelease;
        }
        else if (FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.InGamePage) ||
                 FutileMain.instance.BackRecord.DoesStackContain(AB2PageType.InGamePausePage))
        {
            pauseMenuButton.AddLabel(FutileMain.instance.fontGeneral,
                                     FutileMain.instance.Localisation.GetString("MenuPauseMenu"),
                                     Color.green);
            pauseMenuButton.SignalRelease += HandelPauseInGameButtonRelease;
        }

        // Subscribed after any navigation handler, so it runs after it.
        pauseMenuButton.SignalRelease += HandleExtraBackButtonRelease;
        pauseMenuButton.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        SocialMenuItems socialItems = new SocialMenuItems();
        AddChild(socialItems);
        socialItems.SetPosition(0, pauseMenuButton.GetPosition().y - pauseMenuButton.sprite.height * 1.5f);

        //background back button
        BackButton backButton = new BackButton();
        AddChild(backButton);
        backButton.Button.SignalRelease += HandleExtraBackButtonRelease;
    }

    private void HandleExtraBackButtonRelease(FButton button)
    {
        Futile.atlasManager.UnloadAtlas("Atlases/HelpAtlas");
    }

    private void HandlePauseHomeButtonRelease(FButton button)
    {
        // The back record is cleared, so the destination starts with no history.
        FutileMain.instance.BackRecord.Clear();
        FutileMain.instance.GoToPage(AB2PageType.TitlePage);
    }

    private void HandelPauseInGameButtonRelease(FButton button)
    {
        FutileMain.instance.BackRecord.Clear();
        FutileMain.instance.GoToPage(AB2PageType.InGamePausePage);
    }
}
