/*
 * On Awake, reuses an existing Futile object or creates one from _futilePrefab. If the object
 * exists, the menu objects are destroyed, the in-game help page is shown, and the multiplayer
 * state chooses which native match call runs.
 */
using UnityEngine;

public class CheckFutileMenu : MonoBehaviour {

	// Public
	public GameObject _futilePrefab;

	void Awake()
	{
		if(GameObject.Find("Futile"))
		{
			GameObject.DestroyImmediate(GameObject.Find("NewGameCenterMenu"));
			FutileMain.instance.GoToPage(AB2PageType.InGameHelp);
			GameObject.DestroyImmediate(GameObject.Find("MainMenuCamera"));

			// Each case shows loading, then starts, creates or rematches a match and leaves menu
			// mode; other states do nothing.
			switch(FutileMain.instance.MultiplayerState)
			{
				case MultiplayerState.StartGame:
				NativeWrapper.ShowLoading();
				NativeWrapper.LoadMatch(FutileMain.instance.MatchID);
				NativeWrapper.InMenu(false);
				break;
				case MultiplayerState.NewGame:
				NativeWrapper.ShowLoading();
				NativeWrapper.LoadMultiplayer();
				NativeWrapper.InMenu(false);
				break;
				case MultiplayerState.Rematch:
				NativeWrapper.ShowLoading();
				NativeWrapper.CreateRematch(FutileMain.instance.MatchID);
				NativeWrapper.InMenu(false);
				break;
			}
		}
		else
		{
			Instantiate(_futilePrefab);
		}
	}
}
