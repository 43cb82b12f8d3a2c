/*
 * Builds a menu of five stacked buttons in a container, plus secondary shortcuts and a back
 * button, and requests a video ad on construction. All five release handlers do the same two
 * steps: they push this page on the back stack and open VLFinalPage. Each button also plays the
 * shared menu-click audio.
 */
using UnityEngine;

public class VirtualLeaguePage : AB2Page
{
    FContainer mainButtonContainer;
    SecondaryMenuItems secondaryMenuItems;
    FButton noob;
    FButton casual;
    FButton semiPro;
    FButton professional;
    FButton extreme;
    
    public VirtualLeaguePage()
    {
        TempAdCenterHandler.ShowVideoAd();
    }

    public override void Start()
    {
        // Must run first, because the shortcut row is positioned from the container and the bottom
        // button's height.
        SetupMainMenuButtons();

        secondaryMenuItems = new SecondaryMenuItems(AB2PageType.VirtualLeaguePage,SecondaryItems.Store,SecondaryItems.Settings,SecondaryItems.Info);
        AddChild(secondaryMenuItems);
        // Lands 3.5 button heights below the container origin, beneath the bottom button at -1.9
        // heights.
        secondaryMenuItems.SetPosition(secondaryMenuItems.GetPosition().x,mainButtonContainer.GetPosition().y-extreme.sprite.height*3.5f);

        BackButton backButton = new BackButton();
        AddChild(backButton);
    }

    void SetupMainMenuButtons()
    {
        mainButtonContainer = new FContainer();

        noob = new FButton("MenuButton","MenuButtonDown");
        // Rows are 1.25 button heights apart, at +3.15, +1.9, +0.65, -0.65 and -1.9 heights, which
        // leaves a quarter-height gap between neighbouring buttons of equal size.
        noob.SetPosition(0, (noob.sprite.height*3.15f));
        noob.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelNoob"),Color.green);
        mainButtonContainer.AddChild(noob);
        noob.SignalRelease += HandleNoobButtonRelease;
        noob.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        casual = new FButton("MenuButton","MenuButtonDown");
        casual.SetPosition(0, (casual.sprite.height*1.9f));
        casual.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelCasual"),Color.green);
        mainButtonContainer.AddChild(casual);
        casual.SignalRelease += HandleCasualButtonRelease;
        casual.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        semiPro = new FButton("MenuButton","MenuButtonDown");
        semiPro.SetPosition(0, (semiPro.sprite.height*0.65f));
        semiPro.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelSemiPro"),Color.green);
        mainButtonContainer.AddChild(semiPro);
        semiPro.SignalRelease += HandleSemiProButtonRelease;
        semiPro.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        professional = new FButton("MenuButton","MenuButtonDown");
        professional.SetPosition(0, -(professional.sprite.height*0.65f));
        professional.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelProfessional"),Color.green);
        mainButtonContainer.AddChild(professional);
        professional.SignalRelease += HandleProfessionalButtonRelease;
        professional.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        extreme = new FButton("MenuButton","MenuButtonDown");
        extreme.SetPosition(0, -(extreme.sprite.height*1.9f));
        extreme.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("LabelExtreme"),Color.green);
        mainButtonContainer.AddChild(extreme);
        extreme.SignalRelease += HandleExtremeButtonRelease;
        extreme.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        AddChild(mainButtonContainer);
        // Lowers the whole column by 20 units.
        mainButtonContainer.SetPosition(0,-20);
    }

    void HandleNoobButtonRelease(FButton button)
    {
        // Pushed before navigating so going back returns to this page; the four handlers below
        // repeat these two steps.
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VirtualLeaguePage);
        FutileMain.instance.GoToPage(AB2PageType.VLFinalPage);
    }

    void HandleCasualButtonRelease(FButton button)
    {
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VirtualLeaguePage);
        FutileMain.instance.GoToPage(AB2PageType.VLFinalPage);
    }

    void HandleSemiProButtonRelease(FButton button)
    {
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VirtualLeaguePage);
        FutileMain.instance.GoToPage(AB2PageType.VLFinalPage);
    }

    void HandleProfessionalButtonRelease(FButton button)
    {
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VirtualLeaguePage);
        FutileMain.instance.GoToPage(AB2PageType.VLFinalPage);
    }

    void HandleExtremeButtonRelease(FButton button)
    {
        FutileMain.instance.BackRecord.AddBackRecord(AB2PageType.VirtualLeaguePage);
        FutileMain.instance.GoToPage(AB2PageType.VLFinalPage);
    }
}
