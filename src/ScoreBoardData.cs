using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds every player's ScoreData in join order; the list index is the player number less one.
/// </summary>
public class ScoreBoardData : MonoBehaviour {

	public List<ScoreData> playersData; //Holds all player data

    void Awake()
	{
        playersData = new List<ScoreData>();
	}

	/* SETS UP THE SCOREDATA
	 * Initalises a array of 'FrameData's
	 * Sets players name
	 * Sets the state of the game to unfinished
	 */
	public void Initialisation(string playerName)
	{
		ScoreData scoreDataInitialisation = new ScoreData();

		scoreDataInitialisation.playerName = playerName;
		scoreDataInitialisation.frames = new List<FrameData>();;
		// Thirteen frames give room for ten frames, two bonus balls and the index reached after
		// the last ball.
		for (int i = 0; i < 13; i++)
		{
			FrameData frame = new FrameData();
			scoreDataInitialisation.frames.Add(frame);
		}

		scoreDataInitialisation.totalScore = 0;
		scoreDataInitialisation.gameFinished = false;
		// Frames and bowls count from 1.
		scoreDataInitialisation.currentFrame = 1;
        scoreDataInitialisation.currentBowl = 1;

        playersData.Add(scoreDataInitialisation);
	}
}
