/*
 * Receives string messages from native code and turns them into game state: shop purchases and
 * rating prompts update PlayerPrefs, and the multiplayer messages build a per-match table in
 * several passes. A full refresh is StartMatchIDUpdate, then one message per match ID, then
 * EndMatchIDUpdate. After that, GameData fills every match in ID order and wraps back to the first
 * match, and PlayerData appends the rest and sets initialUnityScoreSync at the end. ImageData
 * walks the same IDs with its own cursor, while CurrentAssociatedGame and SingleData refresh one
 * match, with _updatingMatch allowing only one refresh at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CallBackHandler : ScriptableObject 
{
	/// <summary>
	/// Match whose list GameData and PlayerData currently append to; it moves through matchIDs in
	/// list order.
	/// </summary>
	public string currentLoopingID;
	/// <summary>
	/// Separate cursor for ImageData, so image addresses advance independently of the match data
	/// cursor.
	/// </summary>
	public string imageLoopingID;
	public bool initialUnityScoreSync;
	public bool imageSync;
	/// <summary>
	/// Match being rewritten by SingleData, set by CurrentAssociatedGame.
	/// </summary>
	string _updatedGame;
	bool _updatingMatch = false;
	/// <summary>
	/// Next index that SingleData overwrites in that match's list.
	/// </summary>
	int _counter;
	public string gamecenterID;
	public List<string> matchIDs;
	/// <summary>
	/// For each match, entry 0 is the player count and later entries are the raw strings in arrival
	/// order.
	/// </summary>
	public Dictionary<string, List<string>> matchesData;
	public Dictionary<string, List<string>> imageAddresses;
	public bool UpdatingMatch { get{ return _updatingMatch;}set{ _updatingMatch = value;}}
	public CallBackHandler () : base()
	{
		initialUnityScoreSync = false;
		imageSync = false;
		_updatingMatch = false;
		matchIDs = new List<string>();
		matchesData = new Dictionary<string, List<string>>();
		imageAddresses = new Dictionary<string, List<string>>();
	}
	// Shop Callback
	public void ShopCallback(string message)
	{
		// Switch
		switch (message)
		{
			// No Ads
			case "NO_ADS":
			// Set Ads Removed True And Save Out
			PlayerPrefsX.SetBool("AdsRemoved", true);
			// Break
			break;
			// Coins 1
			case "COINS_1":
			// Combine Left Side With Right Side Integer Addition
			PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 2000);
			// Access the current page Public
			// Get the coin indicator
			// Update Label
			((StorePage)FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
			// Break
			break;
			// Coins 2
			case "COINS_2":
			// Combine Left Side With Right Side Integer Addition
			PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 4500);
			// Access the current page Public
			// Get the coin indicator
			// Update Label
			((StorePage)FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
			// Break
			break;
			// Coins 3
			case "COINS_3":
			// Combine Left Side With Right Side Integer Addition
			PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 7000);
			// Access the current page Public
			// Get the coin indicator
			// Update Label
			((StorePage)FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
			// Break
			break;
			// Coins 4
			case "COINS_4":
			// Combine Left Side With Right Side Integer Addition
			PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 15000);
			// Access the current page Public
			// Get the coin indicator
			// Update Label
			((StorePage)FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
			// Break
			break;
			// Coins 5
			case "COINS_5":
			// Combine Left Side With Right Side Integer Addition
			PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 30000);
			// Access the current page Public
			// Get the coin indicator
			// Update Label
			((StorePage)FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
			// Break
			break;
			// Coins 6
			case "COINS_6":
			// Combine Left Side With Right Side Integer Addition
			PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + 60000);
			// Access the current page Public
			// Get the coin indicator
			// Update Label
			((StorePage)FutileMain.instance.currentPage).CoinIndicator.UpdateLabel();
			// Break
			break;
			// Reactivate Shop
			case "ReactivateShop":
			// Set Shop Active True And Save Out
			PlayerPrefs.SetString("ShopActive", "true");
			// Break
			break;
			// Default
			default:
			// Break
			break;
		}
	}
	public void CallIntoGame(string message)
	{
		switch (message)
		{
			case "ExitedMoreApps":
			break;
			case "MoreAppsFailed":
			break;
			case "ActivateRateUs":
			NativeWrapper.RateGame();
			break;
			case "NeverRateUs":
			PlayerPrefsX.SetBool("NeverRate", true);
			break;
			default:
			break;
		}
	}
	/// <summary>
	/// Match ID list protocol: any message that is not one of the named commands is taken as a
	/// match ID.
	/// </summary>
	public void MultiplayerCallback(string message)
	{
		switch (message)
		{
			case "StartMatchIDUpdate":
			this._updatingMatch = true;
			this.matchIDs.Clear();
			this.matchesData.Clear();
			this.imageAddresses.Clear();
			break;
			case "EndMatchIDUpdate":
			// Each ID gets empty lists; Dictionary.Add throws if the same ID arrived twice.
			foreach (var id in this.matchIDs)
			{
				this.matchesData.Add(id, new List<string>());
				this.imageAddresses.Add(id, new List<string>());
			}
			// Both cursors start at the first ID before the native side is asked to stream all
			// match data.
			this.currentLoopingID = this.matchIDs[0];
			this.imageLoopingID = this.matchIDs[0];
			NativeWrapper.GetAllMatchesData();
			break;
			case "NoMatches":
			PlayerPrefsX.SetBool("LoaderActive", false);
			break;
			default:
			this.matchIDs.Add(message);
			break;
		}
	}
	/// <summary>
	/// Appends one value to the current match; entry 0 must parse as the player count, since it is
	/// read back on every call.
	/// </summary>
	public void GameData(string data)
	{
		this.matchesData[currentLoopingID].Add(data);
		int numPlayers = System.Convert.ToInt32(this.matchesData[currentLoopingID][0]);
		// Expected length after the game pass: with 2 players, 3 + 2 + 8 = 13 entries.
		int finalCount = 3 + numPlayers + (4 * numPlayers);
		if (this.currentLoopingID == this.matchIDs[matchIDs.Count - 1])
		{
			if (this.matchesData[currentLoopingID].Count == finalCount)
			{
				// Once the last match is complete, the cursor wraps to the first match, ready for
				// the PlayerData pass.
				this.currentLoopingID = this.matchIDs[0];
			}
		}
		else
		{
			if (this.matchesData[currentLoopingID].Count == finalCount)
			{
				// Otherwise the cursor moves to the next ID in list order.
				int index = this.matchIDs.FindIndex (delegate(string s) {
					return (s == this.currentLoopingID);
				});
				this.currentLoopingID = this.matchIDs[index + 1];
			}
		}
	}
	public void AppOperations(string message)
	{
		switch (message)
		{
			case "BackButtonPressed":
			// Back does nothing while a purchase window is open and quits only from the home menu;
			// errors from the lookups are swallowed.
			try
			{
				if (PlayerPrefsX.GetBool("PurchaseWindowActive"))
				{
				}
				else
				{
					if (PlayerPrefsX.GetBool("HomeMenu"))
					{
						Application.Quit();
					}
					else
					{
					}
				}
			}
			catch
			{
			}
			break;
			case "BecomeActive":
			break;
			case "BecomeActiveOnLoadingMultiplayer":
			// The flag is stored first, so it is already saved when MainMenu loads.
			PlayerPrefsX.SetBool(SaveDataTags.AB2NetworkGamePage, true);
			Application.LoadLevelAsync("MainMenu");
			break;
			case "EnterForeground":
			break;
			case "ResignActive":
			break;
			case "EnterBackground":
			break;
			case "Terminate":
			break;
			default:
			break;
		}
	}
	/// <summary>
	/// Same rate-prompt handling as CallIntoGame, but private to this class.
	/// </summary>
	void CallIntoMainMenu(string message)
	{
		switch (message)
		{
			case "ExitedMoreApps":
			break;
			case "MoreAppsFailed":
			break;
			case "ActivateRateUs":
			NativeWrapper.RateGame();
			break;
			case "NeverRateUs":
			PlayerPrefsX.SetBool("NeverRate", true);
			break;
			default:
			break;
		}
	}
	public void PlayerData(string data)
	{
		this.matchesData[currentLoopingID].Add(data);
		int numPlayers = System.Convert.ToInt32(this.matchesData[currentLoopingID][0]);
		int finalCount = 3 + numPlayers + (4 * numPlayers);
		// PlayerData adds n + 1 more entries, so with 2 players a list ends at 13 + 3 = 16.
		int endCount = finalCount + numPlayers + 1;
		if (this.currentLoopingID == this.matchIDs[matchIDs.Count - 1])
		{
			if (this.matchesData[currentLoopingID].Count == endCount)
			{
				// When the last match is complete, the whole initial sync is marked done, and the
				// cursor stays on that match.
				initialUnityScoreSync = true;
			}
		}
		else
		{
			if (this.matchesData[currentLoopingID].Count == endCount)
			{
				int index = this.matchIDs.FindIndex (delegate(string s) {
					return (s == this.currentLoopingID);
				});
				this.currentLoopingID = this.matchIDs[index + 1];
			}
		}
	}
	public void ImageData(string data)
	{
		this.imageAddresses[imageLoopingID].Add(data);
		// The player count is read from matchesData, so entry 0 of this match must already be
		// filled by the game pass.
		int numPlayers = System.Convert.ToInt32(this.matchesData[imageLoopingID][0]);
		if (this.imageLoopingID == this.matchIDs[matchIDs.Count - 1])
		{
			// One image address per player completes a match.
			if (this.imageAddresses[imageLoopingID].Count == numPlayers)
			{
				this.imageSync = true;
			}
		}
		else
		{
			if (this.imageAddresses[imageLoopingID].Count == numPlayers)
			{
				int index = this.matchIDs.FindIndex (delegate(string s) {
					return (s == this.imageLoopingID);
				});
				this.imageLoopingID = this.matchIDs[index + 1];
			}
		}
	}
	/// <summary>
	/// Overwrites the stored list of _updatedGame in place, starting at index 0.
	/// </summary>
	public void SingleData(string data)
	{
		this.matchesData[_updatedGame][_counter] = data;
		int numPlayers = System.Convert.ToInt32(this.matchesData[_updatedGame][0]);
		_counter++;
		// Stops before the last numPlayers entries: with 2 players, a 16-entry list finishes after
		// 14 values, and the tail entries keep their old values.
		if(_counter == this.matchesData[_updatedGame].Count - numPlayers)
		{
			_updatingMatch = false;
			// Ends the carousel, destroys the handler object and reloads the Multiplayer scene
			// additively; any exception in these steps is ignored.
			try
			{
				GameObject.FindGameObjectWithTag(Tags.multiplayerGameHandler).GetComponent<MultiplayerGameHandler>().EndCarousel();
				GameObject.DestroyImmediate(GameObject.FindGameObjectWithTag(Tags.multiplayerGameHandler));
				Application.LoadLevelAdditiveAsync("Multiplayer");
			}
			catch
			{
			}
		}
	}
	public void MultiplayerMatch(string message)
	{
		PlayerPrefs.SetString("CurMatch", message);
	}
	/// <summary>
	/// Starts a single-match refresh only when none is running. While _updatingMatch is true the
	/// request is dropped, not queued, and StartMatchIDUpdate also sets that flag.
	/// </summary>
	public void CurrentAssociatedGame(string gameID)
	{
		if (!_updatingMatch)
		{
			this._updatedGame = gameID;
			this._counter = 0;
			_updatingMatch = true;
			NativeWrapper.GetAllMatchData(_updatedGame);
		}
	}
	public void GameCenterID(string gcID)
	{
		gamecenterID = gcID;
	}
	/// <summary>
	/// Pauses the game on Displaying and resumes it on Hidden, but only in the scenes main and
	/// Practice.
	/// </summary>
	public void LoadingHUD(string message)
	{
		if(Application.loadedLevelName == "main" || Application.loadedLevelName == "Practice")
		{
			switch (message)
			{
				case "Displaying":
				GameState.instance.PauseGame();
				break;
				case "Hidden":
				GameState.instance.ResumeGame();
				break;
				default:
				break;
			}
		}
	}
}
