/*
 * Redraws every player's scoreboard texts from the stored frame data. For each player it walks the
 * completed frames, writes each ball as a digit, an X or a slash through ScoreBoardTextUpdate,
 * then refreshes that player's running totals and final score.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreBoardMultiTextUpdate : MonoBehaviour
{

    private ScoreBoardTextUpdate _scoreBoardTextUpdate;
    private ScoreBoardData _scoreBoardData;

    void Awake()
    {
        _scoreBoardData = GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler).GetComponent<ScoreBoardData>();
        _scoreBoardTextUpdate = GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler).GetComponent<ScoreBoardTextUpdate>();
    }

    public void SyncToScoreboards()
    {
        // Player count comes from PlayerPrefs; playersData must hold at least this many entries.
        int numberOfPlayers = PlayerPrefs.GetInt("numberOfPlayers");
        //Loops each scoreboard so that all wear the same score
        for (int currentPlayer = 0; currentPlayer < numberOfPlayers; currentPlayer++)
        {
            List<FrameData> frames = _scoreBoardData.playersData[currentPlayer].frames;

            //Check infront of strikes/spares to gain true value
            for (int i = 0; i < _scoreBoardData.playersData[currentPlayer].currentFrame-1; i++)
            {
                if (frames[i].isStrike)
                {
                    _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer, (i + 1), 1, "X");
                }
                else if (frames[i].isSpare)
                {
                    //NOT THE FINAL FAME
                    if ((i + 1) < 10)
                    {
						int ballOne = _scoreBoardData.playersData[currentPlayer].frames[i].frameBall1;
                        _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer, (i + 1), 1, ballOne.ToString());
                        _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer, (i + 1), 2, "/");
                    }
                    else // Final Frame Is Spare
                    {
                        _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer, (i + 1), 1, "/");
                    }
                }
                else
                {
					int ballOne = _scoreBoardData.playersData[currentPlayer].frames[i].frameBall1;
					int ballTwo = _scoreBoardData.playersData[currentPlayer].frames[i].frameBall2;
                    _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer, (i + 1), 1, ballOne.ToString());
                    _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer, (i + 1), 2, ballTwo.ToString());

                }
            }

            _scoreBoardTextUpdate.UpdateFrameTotals(currentPlayer, _scoreBoardData.playersData[currentPlayer].currentFrame-1);
        }
    }
}
