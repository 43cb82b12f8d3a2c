/*
 * Builds a page of two stacked menu buttons that open the native achievements and leaderboard
 * screens, plus a back button and a row of store, settings and info shortcuts. Construction
 * requests a video ad, and Start does all the layout. Each button's release signal is wired to its
 * own handler and to the shared menu-click audio handler.
 */
using UnityEngine;

public class AchievementsPage : AB2Page
{
    FButton achievements;
    FButton leaderBoards;
    SecondaryMenuItems secondaryMenuItems;

    public AchievementsPage()
    {
        TempAdCenterHandler.ShowVideoAd();
    }

    public override void Start()
    {
        BackButton backButton = new BackButton();
        AddChild(backButton);

        achievements = new FButton("MenuButton","MenuButtonDown");
        achievements.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuAchievements"),Color.green);
        // Offsets are multiples of the button sprite height, so the column scales with the art;
        // this button sits 0.85 heights below the page centre.
        achievements.SetPosition(0,-(achievements.sprite.height*0.85f));
        AddChild(achievements);
        achievements.SignalRelease += HandleAchievementsButtonRelease;
        achievements.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        leaderBoards = new FButton("MenuButton","MenuButtonDown");
        leaderBoards.AddLabel(FutileMain.instance.fontGeneral,FutileMain.instance.Localisation.GetString("MenuLeaderboards"),Color.green);
        // Placed 1.5 of its own heights below the achievements button, so that button must be
        // positioned first.
        leaderBoards.SetPosition(0,achievements.GetPosition().y-leaderBoards.sprite.height*1.5f);
        AddChild(leaderBoards);
        leaderBoards.SignalRelease += HandleLeaderBoardsButtonRelease;
        leaderBoards.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;

        secondaryMenuItems = new SecondaryMenuItems(AB2PageType.AchievementsPage,SecondaryItems.Store,SecondaryItems.Settings,SecondaryItems.Info);
        AddChild(secondaryMenuItems);
        // Keeps the row's own x and sets its y to four button heights below the page centre.
        secondaryMenuItems.SetPosition(secondaryMenuItems.GetPosition().x,-(leaderBoards.sprite.height*4f));
    }

    void HandleAchievementsButtonRelease(FButton button)
    {
        NativeWrapper.LoadAchievements();
    }

    void HandleLeaderBoardsButtonRelease(FButton button)
    {
        NativeWrapper.LoadScoreboard();
    }
}
