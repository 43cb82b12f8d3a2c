using UnityEngine;

/// <summary>
/// Whether the game is paused and whether the player may throw. Pausing sends OnPauseGame to the
/// scene's objects (pins and ball keep their motion), resuming sends OnResumeGame.
/// Pausing turns the controls off and resuming turns them on again (a game page always starts
/// with a resume); the AI turns them off for its own turns with ControlsEnabled.
/// </summary>
public class GameState
{
	private static GameState _instance;

	private bool _isPaused;
	private bool _controlsEnabled = true;

	public static GameState instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameState();
			}
			return _instance;
		}
	}

	public bool IsPaused
	{
		get { return _isPaused; }
	}

	public bool ControlsEnabled
	{
		get { return _controlsEnabled; }
		set { _controlsEnabled = value; }
	}

	public void PauseGame()
	{
		_isPaused = true;
		_controlsEnabled = false;
		SendToScene("OnPauseGame");
	}

	public void ResumeGame()
	{
		_isPaused = false;
		_controlsEnabled = true;
		SendToScene("OnResumeGame");
	}

	private void SendToScene(string message)
	{
		foreach (GameObject go in (GameObject[])Object.FindObjectsOfType(typeof(GameObject)))
		{
			if (go && go.activeInHierarchy)
			{
				go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
