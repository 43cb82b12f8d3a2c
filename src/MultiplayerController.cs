/*
 * Maps string messages to game actions through four private handlers. CallFromNative acts only
 * while PlayerPrefs "MultiplayerActive" is "true". Its player-count messages store a count, and
 * its turn messages save the current player before SetupMatchWithPlayer prepares and syncs the
 * match through DataManager. Cancels, failures, disconnects, a match load error and a return to
 * the foreground during a network game all go through LoadMultiplayerGameMenu, which resets the
 * flags and reloads the menu scene.
 */
using UnityEngine;

public class MultiplayerController : MonoBehaviour 
{
    /// <summary>
    /// Zero until a "2Player", "3Player" or "4Player" message arrives, so a turn message handled
    /// before it passes 0 players to DataManager.
    /// </summary>
    private int numPlayers;

    /// <summary>
    /// Only the two rating messages act: "ActivateRateUs" calls NativeWrapper.RateGame and
    /// "NeverRateUs" saves the NeverRate flag; any other message is ignored.
    /// </summary>
    private void CallIntoGame(string message)
    {
        switch(message)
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
    /// Only "LoadMatchError" acts, by returning to the network game menu; "Error" and every other
    /// message are ignored.
    /// </summary>
    private void Error(string message)
    {
        switch(message)
        {    
            case "LoadMatchError":
                LoadMultiplayerGameMenu();
                break;
                
            case "Error":
                break;
                
            default:
                break;
        }
    }
    
    private void AppOperations(string message)
    {
        switch(message)
        {
            case "BecomeActive":
                break;
                
            case "EnterForeground":
                // LoadMultiplayerGameMenu sets "MultiplayerActive" to "false", so a running
                // network game is left when the app returns to the foreground.
                if(PlayerPrefs.GetString("MultiplayerActive") == "true")
                {
                   LoadMultiplayerGameMenu();
                }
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
    
    private void CallFromNative(string message)
    {
        // Every message is ignored unless a network game is running.
        if(PlayerPrefs.GetString("MultiplayerActive") == "true") 
        {
            switch(message)
            {
                // Turn messages are 1-based while the saved current player is 0-based: "YourTurn3"
                // stores 2 and sets up the match with 3.
                case "YourTurn1":
                    PlayerPrefs.SetInt(SaveDataTags.currentPlayer, 0);
                    SetupMatchWithPlayer(1);
                    break;
                
                case "YourTurn2":
                    PlayerPrefs.SetInt(SaveDataTags.currentPlayer, 1);
                    SetupMatchWithPlayer(2);
                    break;
                    
                case "YourTurn3":
                    PlayerPrefs.SetInt(SaveDataTags.currentPlayer, 2);
                    SetupMatchWithPlayer(3);
                    break;
                    
                case "YourTurn4":
                    PlayerPrefs.SetInt(SaveDataTags.currentPlayer, 3);
                    SetupMatchWithPlayer(4);
                    break;
                    
                case "2Player":
                    numPlayers = 2;
                    break;
                    
                case "3Player":
                    numPlayers = 3;
                    break;
                    
                case "4Player":
                    numPlayers = 4;
                    break;
                
                // Sets up with player 1 but leaves the saved current player unchanged.
                case "OpponentsTurn":
                    SetupMatchWithPlayer(1);
                    break;
                    
                case "MultiplayerCancelled":
                    LoadMultiplayerGameMenu();
                    break;
                
                case "MultiplayerFailed":
                    LoadMultiplayerGameMenu();
                    break;
                    
                case "MultiplayerEnded":
                    DataManager.Instance.SyncData();
                    DataManager.Instance.EndMultiplayerGame();
                    break;
                    
                case "MultiplayerEndedDisconnect":
                    LoadMultiplayerGameMenu();
                    break;
                    
                case "Wait Until Finish":
                    break;

                default:
                    break;
            }
        }
    }
    
    /// <summary>
    /// Sets all three flags and the network game page flag before the scene load, so they are in
    /// place when MainMenu starts.
    /// </summary>
    private void LoadMultiplayerGameMenu()
    {
        PlayerPrefs.SetString("MultiplayerActive", "false");
        PlayerPrefs.SetString("Paused", "false");
        PlayerPrefs.SetString("GameInitiated", "false");
        PlayerPrefsX.SetBool(SaveDataTags.AB2NetworkGamePage, true);

        Application.LoadLevel ("MainMenu");
    }
    
    /// <summary>
    /// Match data is built only while "GameInitiated" is not "true". Every call still syncs, hides
    /// the loading indicator and clears "LoaderActive".
    /// </summary>
    private void SetupMatchWithPlayer(int currentPlayer)
    {
        if(PlayerPrefs.GetString("GameInitiated") != "true") 
        {
            DataManager.Instance.SetupMatchWithData(currentPlayer, numPlayers);
        }
        DataManager.Instance.SyncData();
        NativeWrapper.HideLoading();
        PlayerPrefsX.SetBool("LoaderActive", false);
    }
    
    private void MultiplayerMatch(string message)
    {
        // Stores the message unchanged under "CurMatch", replacing any earlier value.
        PlayerPrefs.SetString ("CurMatch", message);
    }
}
