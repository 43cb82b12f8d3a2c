/*
 * Writes score strings into scoreboard text objects found by name, such as 2Frame3Ball1 for player
 * index 1, frame 3, first ball. Names that match no object are skipped.
 */
using UnityEngine;

public class ScoreBoardTextUpdate : MonoBehaviour
{
    private ScoreBoardData _scoreBoardData;
    
    private int _playerNum;
    private string _frame = "Frame";
    private string _ball = "Ball";

    void Awake()
    {
        _scoreBoardData = GetComponent<ScoreBoardData>();
    }

	public void UpdateFrameBall(int currentPlayer, int currentFrame, int currentBall, string textToDisplay)
	{
        int _playerNum = currentPlayer+ 1;
        
        if (GameObject.Find(_playerNum + _frame + currentFrame + _ball + currentBall)){
        
        	GameObject goToUpdate = GameObject.Find(_playerNum + _frame + currentFrame + _ball + currentBall);
        
        	TextMesh tm = goToUpdate.GetComponent<TextMesh>();
        
        	tm.text = textToDisplay;
        
	    }
	}

    //Updates the frame totals
    public void UpdateFrameTotals(int currentPlayer, int currentFrame)
    {
        int total = 0;
		
        // total accumulates, so each frame's text shows the running score; e.g. frame totals 9,
        // 20, 8 display 9, 29, 37.
        for (int i = 0; i < currentFrame; i++)
        {
					total = total + _scoreBoardData.playersData[currentPlayer].frames[i].frameTotal;
            int _playerNum = currentPlayer + 1;

            int actualFrame;
            // Frames 11 and 12 have no text of their own and write into frame 10's, which ends up
            // showing the running total through the last frame played.
            if (i < 10)
            {
                actualFrame = (i + 1);
            }
            else
            {
                actualFrame = 10;
            }

        	//new TextMesh
        	if (GameObject.Find(_playerNum + _frame + actualFrame + "Total")){
        		GameObject goToUpdate =  GameObject.Find(_playerNum + _frame + actualFrame + "Total");
        		TextMesh tm = goToUpdate.GetComponent<TextMesh>();
        		tm.text = total.ToString();
        	}
        }
        
        UpdateFinalScore(currentPlayer);
    }

    private void UpdateFinalScore(int currentPlayer)
    {
    	// Shows the stored totalScore, which is separate from the running total summed above.
    	if (GameObject.Find((currentPlayer + 1) + "FinalScore")){
    		GameObject goToUpdate = GameObject.Find((currentPlayer + 1) + "FinalScore");
    		TextMesh tm = goToUpdate.GetComponent<TextMesh>();
    		tm.text = _scoreBoardData.playersData[currentPlayer].totalScore.ToString();
    	}
      }
}
