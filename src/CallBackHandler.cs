using UnityEngine;
using System.Collections.Generic;
using System;

// CallBackHandler
public class CallBackHandler : ScriptableObject 
{
	public string currentLoopingID;
	public string imageLoopingID;
	public bool initialUnityScoreSync;
	public bool imageSync;
	string _updatedGame;
	bool _updatingMatch = false;
	int _counter;
	public string gamecenterID;
	public List<string> matchIDs;
	public Dictionary<string, List<string>> matchesData;
	public Dictionary<string, List<string>> imageAddresses;
	public bool UpdatingMatch { get{ return _updatingMatch;}set{ _updatingMatch = value;}}
	// Constructor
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
	// Call into Game
	public void CallIntoGame(string message)
	{
		// Switch
		switch (message)
		{
			// Exited More Apps
			case "ExitedMoreApps":
			// Break
			break;
			// More Apps Failed
			case "MoreAppsFailed":
			// Break
			break;
			// Activate Rate Us
			case "ActivateRateUs":
			// Rate Game
			// Native Wrapper
			NativeWrapper.RateGame();
			// Break
			break;
			// Never Rate Us
			case "NeverRateUs":
			// Set Never Rate True And Save Out
			PlayerPrefsX.SetBool("NeverRate", true);
			// Break
			break;
			// Default
			default:
			// Break
			break;
		}
	}
	// Multiplayer callback
	public void MultiplayerCallback(string message)
	{
		// Switch
		switch (message)
		{
			// Start Match IDUpdate
			case "StartMatchIDUpdate":
			this._updatingMatch = true;
			// Match I Ds
			this.matchIDs.Clear();
			// Matches Data
			this.matchesData.Clear();
			// Image Addresses
			this.imageAddresses.Clear();
			// Break
			break;
			// End Match IDUpdate
			case "EndMatchIDUpdate":
			// Iterate through the collection
			foreach (var id in this.matchIDs)
			{
				// Matches Data
				// Add
				this.matchesData.Add(id, new List<string>());
				// Image Addresses
				this.imageAddresses.Add(id, new List<string>());
			}
			// Iterator Begin At Zero
			this.currentLoopingID = this.matchIDs[0];
			// Iterator Begin At Zero
			this.imageLoopingID = this.matchIDs[0];
			// Native Wrapper
			NativeWrapper.GetAllMatchesData();
			// Break
			break;
			// No Matches
			case "NoMatches":
			// Set Loader Active False And Save Out
			PlayerPrefsX.SetBool("LoaderActive", false);
			// Break
			break;
			// Default
			default:
			// Add
			// Match I Ds
			this.matchIDs.Add(message);
			// Break
			break;
		}
	}
	// Game Data
	public void GameData(string data)
	{
		// add
		this.matchesData[currentLoopingID].Add(data);
		// Data Amount From First Match Data Entry
		int dataAmount = System.Convert.ToInt32(this.matchesData[currentLoopingID][0]);
		// Integer Equal to Addition Addition Multiplication Data Amount
		int finalCount = 3 + dataAmount + (4 * dataAmount);
		// If Equal To At Index
		if (this.currentLoopingID == this.matchIDs[matchIDs.Count - 1])
		{
			// If Count Equal To Final Count
			if (this.matchesData[currentLoopingID].Count == finalCount)
			{
				// Iterator Begin At Zero
				this.currentLoopingID = this.matchIDs[0];
			}
		}
		// Otherwise
		else
		{
			// If Count Equal To Final Count
			if (this.matchesData[currentLoopingID].Count == finalCount)
			{
				// Find Index
				// Match I Ds
				int index = this.matchIDs.FindIndex (delegate(string s) {
					return (s == this.currentLoopingID);
				});
				this.currentLoopingID = this.matchIDs[index + 1];
			}
		}
	}
	// App Operations
	public void AppOperations(string message)
	{
		// Switch
		switch (message)
		{
			// Back Button Pressed
			case "BackButtonPressed":
			// Try
			try
			{
				if (PlayerPrefsX.GetBool("PurchaseWindowActive"))
				{
				}
				else
				{
					if (PlayerPrefsX.GetBool("HomeMenu"))
					{
						// Application
						// Quit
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
			// Break
			break;
			// Become Active
			case "BecomeActive":
			// Break
			break;
			// Become Active On Loading Multiplayer
			case "BecomeActiveOnLoadingMultiplayer":
			// Set Multiplayer From Sleep True And Save Out
			PlayerPrefsX.SetBool(SaveDataTags.AB2NetworkGamePage, true);
			// Application
			// Load Level Async
			Application.LoadLevelAsync("MainMenu");
			// Break
			break;
			// Enter Foreground
			case "EnterForeground":
			// Break
			break;
			// Resign Active
			case "ResignActive":
			// Break
			break;
			// Enter Background
			case "EnterBackground":
			// Break
			break;
			// Terminate
			case "Terminate":
			// Break
			break;
			// Default
			default:
			// Break
			break;
		}
	}
	// Call into Main Menu
	void CallIntoMainMenu(string message)
	{
		// Switch
		switch (message)
		{
			// Exited More Apps
			case "ExitedMoreApps":
			// Break
			break;
			// More Apps Failed
			case "MoreAppsFailed":
			// Break
			break;
			// Activate Rate Us
			case "ActivateRateUs":
			// Native Wrapper
			NativeWrapper.RateGame();
			// Break
			break;
			// Never Rate Us
			case "NeverRateUs":
			// Set Never Rate True And Save Out
			PlayerPrefsX.SetBool("NeverRate", true);
			// Break
			break;
			// Default
			default:
			// Break
			break;
		}
	}
	// Player Data
	public void PlayerData(string data)
	{
		// add
		this.matchesData[currentLoopingID].Add(data);
		// Data Amount From First Match Data Entry
		int dataAmount = System.Convert.ToInt32(this.matchesData[currentLoopingID][0]);
		// Integer Equal to Addition Addition Multiplication Data Amount
		int finalCount = 3 + dataAmount + (4 * dataAmount);
		// Integer Equal to Addition Addition Data Amount
		int endCount = finalCount + dataAmount + 1;
		// If Equal To At Index
		if (this.currentLoopingID == this.matchIDs[matchIDs.Count - 1])
		{
			// If Count Equal To End Count
			if (this.matchesData[currentLoopingID].Count == endCount)
			{
				initialUnityScoreSync = true;
			}
		}
		// Otherwise
		else
		{
			// If Count Equal To End Count
			if (this.matchesData[currentLoopingID].Count == endCount)
			{
				// Find Index
				// Match I Ds
				int index = this.matchIDs.FindIndex (delegate(string s) {
					return (s == this.currentLoopingID);
				});
				this.currentLoopingID = this.matchIDs[index + 1];
			}
		}
	}
	// Image Data
	public void ImageData(string data)
	{
		// add
		this.imageAddresses[imageLoopingID].Add(data);
		// Data Amount From First Match Data Entry Of Image Looping ID
		int dataAmount = System.Convert.ToInt32(this.matchesData[imageLoopingID][0]);
		// If Equal To At Index
		if (this.imageLoopingID == this.matchIDs[matchIDs.Count - 1])
		{
			// If Count Equal To Data Amount
			if (this.imageAddresses[imageLoopingID].Count == dataAmount)
			{
				this.imageSync = true;
			}
		}
		// Otherwise
		else
		{
			// If Count Equal To Data Amount
			if (this.imageAddresses[imageLoopingID].Count == dataAmount)
			{
				// Find Index
				// Match I Ds
				int index = this.matchIDs.FindIndex (delegate(string s) {
					return (s == this.imageLoopingID);
				});
				this.imageLoopingID = this.matchIDs[index + 1];
			}
		}
	}
	// Single Data
	public void SingleData(string data)
	{
		// matchesData[_updatedGame][_counter] = Data
		this.matchesData[_updatedGame][_counter] = data;
		// dataAmount = Convert.ToInt32(matchesData[_updatedGame][0])
		int dataAmount = System.Convert.ToInt32(this.matchesData[_updatedGame][0]);
		// _counter++
		_counter++;
		// if _counter == matchesData[_updatedGame].Count - dataAmount
		if(_counter == this.matchesData[_updatedGame].Count - dataAmount)
		{
			// _updatingMatch = false;
			_updatingMatch = false;
			// Try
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
	// Multiplayer Match
	public void MultiplayerMatch(string message)
	{
		// Set Current Match And Save Out
		PlayerPrefs.SetString("CurMatch", message);
	}
	// Current Associated Game
	public void CurrentAssociatedGame(string gameID)
	{
		// Not Updating Match
		if (!_updatingMatch)
		{
			// Updated Game
			this._updatedGame = gameID;
			// Counter
			this._counter = 0;
			// _updatingMatch
			_updatingMatch = true;
			// Native Wrapper
			NativeWrapper.GetAllMatchData(_updatedGame);
		}
	}
	// Game Center ID
	public void GameCenterID(string gcID)
	{
		// Game Center ID
		gamecenterID = gcID;
	}
	// Loader H U D
	public void LoadingHUD(string message)
	{
		// If Loaded Level Name Equals main Or Loaded Level Name Equals Practice
		if(Application.loadedLevelName == "main" || Application.loadedLevelName == "Practice")
		{
			// Switch
			switch (message)
			{
				// Displaying
				case "Displaying":
				GameState.instance.PauseGame();
				// Break
				break;
				// Hidden
				case "Hidden":
				GameState.instance.ResumeGame();
				// Break
				break;
				// Default
				default:
				// Break
				break;
			}
		}
	}
}
