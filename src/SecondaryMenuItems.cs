/*
 * Builds a horizontal row of menu buttons from the items passed in, in the order given. A first
 * pass creates each button and wires its handler and the shared menu click sound. A second pass
 * places the buttons left to right, and the container then shifts itself to centre the row.
 * Navigation handlers push the owning page onto the back record before changing page, so going
 * back returns to the page that built this row.
 */
using UnityEngine;

public class SecondaryMenuItems : FContainer
{
	/// <summary>
	/// The page to return to after leaving through one of these buttons.
	/// </summary>
	private AB2PageType parentPage;
	private FButton store;
	private FButton settings;
	private FButton info;
	private FButton video;
	private FButton achievements;
	
    /// <summary>
    /// Every arg is cast to SecondaryItems by the foreach, so an argument of any other type throws.
    /// </summary>
    public SecondaryMenuItems(AB2PageType parentPage, params object[] args)
    {
		this.parentPage = parentPage;
		
		foreach(SecondaryItems item in args)
		{
			switch (item)
			{
				case SecondaryItems.Store:
					store = new FButton("ButtonShop", "ButtonDownShop");
					AddChild(store);
    				store.SignalRelease += HandleStoreButtonRelease;
					store.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
					break;
				case SecondaryItems.Settings:
					settings = new FButton("ButtonSettings", "ButtonDownSettings");
					AddChild(settings);
    				settings.SignalRelease += HandleSettingsButtonRelease;
					settings.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
					break;
				case SecondaryItems.Info:
					info = new FButton("ButtonHelp", "ButtonDownHelp");
					AddChild(info);
    				info.SignalRelease += HandleInfoButtonRelease;
					info.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
					break;
				case SecondaryItems.Video:
					video = new FButton("ButtonFilm", "ButtonDownFilm");
					AddChild(video);
    				video.SignalRelease += HandleV4VCButtonRelease;
					video.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
					break;
				case SecondaryItems.Achievements:
					achievements = new FButton("ButtonAchievements", "ButtonDownAchievements");
					AddChild(achievements);
    				achievements.SignalRelease += HandleAchievementsButtonRelease;
					achievements.SignalRelease += FutileMain.instance.Audio.HandleMenuButtonAudioRelease;
					break;
			}
		}
		
		// Positions need each button's sprite width, which is why placement runs after every
		// button is created. Each step advances by 1.1 times the button's width, leaving a 10%
		// gap.
		float offset = 0;
		foreach(SecondaryItems item in args)
		{
			switch (item)
			{
				case SecondaryItems.Store:
					store.SetPosition(offset, 0);
					offset += store.sprite.width * 1.1f;
					break;
				case SecondaryItems.Settings:
					settings.SetPosition(offset, 0);
					offset += settings.sprite.width * 1.1f;
					break;
				case SecondaryItems.Info:
					info.SetPosition(offset, 0);
					offset += info.sprite.width * 1.1f;
					break;
				case SecondaryItems.Video:
					video.SetPosition(offset, 0);
					offset += video.sprite.width * 1.1f;
					break;
				case SecondaryItems.Achievements:
					achievements.SetPosition(offset, 0);
					offset += achievements.sprite.width * 1.1f;
					break;
			}
		}
		
		// Multiplication binds first, so x = firstX - lastX * 0.5. With three 100-wide buttons at
		// 0, 110 and 220, x = -110 and the row spans -110 to 110 around the parent's origin. At
		// least one item is required, since an empty row has no child 0.
		SetPosition((GetChildAt(0).GetPosition().x - GetChildAt(GetChildCount() - 1).GetPosition().x * 0.5f),0);
    }
	
	private void HandleStoreButtonRelease(FButton button)
	{
		FutileMain.instance.BackRecord.AddBackRecord(parentPage);
		FutileMain.instance.GoToPage(AB2PageType.StorePage);
	}
	
	private void HandleSettingsButtonRelease(FButton button)
	{
		FutileMain.instance.BackRecord.AddBackRecord(parentPage);
		FutileMain.instance.GoToPage(AB2PageType.SettingPage);
	}
	
	private void HandleV4VCButtonRelease(FButton button)
	{
		// Only shows an ad; no back record is pushed because the page does not change.
		TempAdCenterHandler.ShowIncentivisedAd();
	}
	
	private void HandleInfoButtonRelease(FButton button)
	{
		FutileMain.instance.BackRecord.AddBackRecord(parentPage);
		FutileMain.instance.GoToPage(AB2PageType.InfoPage);
	}
	
	private void HandleAchievementsButtonRelease(FButton button)
	{
		FutileMain.instance.BackRecord.AddBackRecord(parentPage);
		FutileMain.instance.GoToPage(AB2PageType.AchievementsPage);
	}
}
