/*
 * Holds one shared instance, created on first use of Instance. Its match calls act only while the
 * "MultiplayerActive" preference reads "true": they find the tagged game controller and end its
 * game, and SetupMatchWithData then stores the player count and the current player before setting
 * that player up.
 */
using UnityEngine;

public class DataManager 
{
	private static DataManager _instance;

    private GameObject _scoreBoardHandler;

    private ScoreData _scoreData;

    private DataManager ()
    {
		if (_instance != null) 
		{
			return;
		}

		_instance = this;
    }

	public static DataManager Instance
	{
		get 
		{
			if (_instance == null) 
			{
				_instance = new DataManager();
			}
			return _instance;
		}
	}
	
	public void SetupMatchWithData(int currentPlayer, int numberOfPlayers)
	{	
        if(PlayerPrefs.GetString("MultiplayerActive") == "true")
        {
			GameController gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();

            gameController.EndGame();

			PlayerPrefs.SetInt ("numberOfPlayers", numberOfPlayers);

			// The controller's number is one lower than currentPlayer, so player 1 becomes 0.
			gameController.currentPlayerNumber = currentPlayer - 1;
			gameController.SetupPlayer();
			PlayerPrefs.SetString("GameInitiated", "true");
		}
	}
	
	public void EndMultiplayerGame ()
	{
	    if(PlayerPrefs.GetString("MultiplayerActive") == "true") 
        {
	        GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().EndGame ();
        }
	}
	
	public void SendTurn ()
	{
	}
	
	public void SyncData ()
	{
	}
}
