/*
 * Builds the versus-computer menu: survival mode and virtual league buttons stacked in a
 * container, a back button and a secondary shortcut row, with a banner ad requested on
 * construction. Each mode button pushes this page on the back stack before navigating to its mode
 * page, so going back returns here.
 */
using UnityEngine;

public class VSComputerPage : AB2Page
{
    FContainer mainButtonContainer;
    FButton survivialMode;
    FButton virtualLeague;

    SecondaryMenuItems secondaryMenuItems;
    
    public VSComputerPage()
    {
        TempAdCenterHandler.ShowBannerAd();
    }

    public override void Start()
    {
        BackButton backButton = new BackButton();
        AddChild(backButton);
        
        SetupMenuButtons();
        secondaryMenuItems = new SecondaryMenuItems(AB2PageType.VSComputerPage,SecondaryItems.Store,SecondaryItems.Settings,SecondaryItems.Info);
        AddChild(secondaryMenuItems);
        // Relies on SetupMenuButtons having run, because it reads the container position and the
        // survival button's height; the row is placed 3.25 heights lower.
        secondaryMenuItems.SetPosition(secondaryMenuItems.GetPosition().x,mainButtonContainer.GetPosition().y-survivialMode.sprite.height*3.25f);
    }

    void SetupMenuButtons()
    {
        mainButtonContainer = new FContainer();

        // Left at the container origin; the second button goes 1.5 button heights below it.
        survivialMode = new FButton("MenuButton","MenuButtonDown");
        survivialMode.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelSurvivialMode"),Color.green);
        mainButtonContainer.AddChild(survivialMode);
        survivialMode.SignalRelease += HandelSurvivalModeButtonRelease;
        survivialMode.SignalRelease += HandleFlurrEvent;

        virtualLeague = new FButton("MenuButton","MenuButtonDown");
        virtualLeague.SetPosition(0, -(virtualLeague.sprite.height*1.5f));
        virtualLeague.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelVirtualLeague"),Color.green);
        mainButtonContainer.AddChild(virtualLeague);
        virtualLeague.SignalRelease += HandelVirtualLeagueButtonRelease;
        virtualLeague.SignalRelease += HandleFlurrEvent;

        AddChild(mainButtonContainer);
        // Moves both buttons down 30 units together.
        mainButtonContainer.SetPosition(0,-30);
    }

    void HandleFlurrEvent(FButton button)
    {
    }

    void HandelSurvivalModeButtonRelease(FButton button)
    {
        // Pushed before navigating so the back stack returns to this page.
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VSComputerPage);
        FutileMain.instance.GoToPage(AB2PageType.SurvivalModePage);
    }

    void HandelVirtualLeagueButtonRelease(FButton button)
    {
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VSComputerPage);
        FutileMain.instance.GoToPage(AB2PageType.VirtualLeaguePage);
    }
}
