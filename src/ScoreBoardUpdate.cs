using UnityEngine;

/// <summary>
/// Scoreboard data keeps frames zero-based, while callers pass one-based frame numbers; each update
/// method subtracts one before indexing.
/// </summary>
public class ScoreBoardUpdate : MonoBehaviour 
{
    /// <summary>
    /// Ball numbers within a frame as callers pass them; any other value is ignored by
    /// UpdateFrameBowlData.
    /// </summary>
    const int _bowl1            = 1;
    const int _bowl2            = 2;
    /// <summary>
    /// Pin count of a full rack; doubles as the frame number past which the extra final frames
    /// begin.
    /// </summary>
    const int _strike        = 10;

    
    ScoreBoardTextUpdate _scoreBoardTextUpdate;
    ScoreBoardData _scoreBoardData;
    
    //--------------------------
	//             -------MONOBEH AND COROUTINES
	//--------------------------
	
	// Use this for initialization
    
    void Awake()
    {
        _scoreBoardTextUpdate = GetComponent<ScoreBoardTextUpdate>();
        _scoreBoardData = GetComponent<ScoreBoardData>();
    }
    
    
    void Start () 
    {
        //Initialise all scoreboard data. 
        if (PlayerPrefs.GetString ("MultiplayerActive") != "true")
        {
            int numberOfPlayers = PlayerPrefs.GetInt ("numberOfPlayers");
            for (int i = 0; i < numberOfPlayers ; i++)
            {
                // Player tags are one-based strings, so three players give "1", "2" and "3".
                string playerTag = string.Format ("{0}" , (i+1));
                _scoreBoardData.Initialisation (playerTag);
            }
        }
	}
	
	
    //-----------------------------
    //------UPDATE ALL SCOREBOARD
    //-----------------------------
    
    
    
    //For normal bowling
    public void UpdateScoreBoardData(int currentPlayer , int currentFrame ,int currentBowl , int score)
    {
        //Update all the scoreboard data respective to player and frame
        UpdateFrameBowlData (currentPlayer , currentFrame , currentBowl , score);
        
        //Update the text of the scoreboard to reflect the normal bowl
        _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer , currentFrame , currentBowl , score.ToString());
    }
    
    
    
    
    //---For normal bowling
    public void UpdateTextBoardData(int currentPlayer , int currentFrame , int currentBowl , int score)
    {
        // A frame total is only settled after its second ball; the first ball of an ordinary frame
        // leaves totals untouched.
        if(currentBowl == _bowl2)
        {
            //Update all the frame totals per player.
            UpdateFrameTotalData (currentPlayer , currentFrame );
            _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame);
        }
        //If its final and not a strike
        else if(currentFrame == 11 && !_scoreBoardData.playersData[currentPlayer].frames[currentFrame -2].isStrike)
        {
            UpdateFrameFinalTotalData (currentPlayer , currentFrame   );
            _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame);
        }
        
    }
   

    //Update only frame data.(Used for Normal scoring without regards to strikes and spare)
	public void UpdateFrameBowlData( int currentPlayer ,int currentFrame , int currentBowl , int score)
    {
        // One-based frame number to zero-based index, so frame 1 writes frames[0].
        currentFrame--;
  
        switch (currentBowl)
        {
            case _bowl1:  _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1 = score ; break;
            case _bowl2:  _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall2 = score ; break;
        }
        
    }
    
    
    //Update frame-data 
    public void UpdateFrameTotalData(int currentPlayer  , int currentFrame )
    {
        // Totals add the frame's bonus, so the bonus must already be set before this is called.
        currentFrame--;

        _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameTotal =
            _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1 +
                _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall2 +
                    _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBonus ;
    	
        int frameIntValue = _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameTotal;
    	
        //Update the data for total score per player
        _scoreBoardData.playersData[currentPlayer].totalScore += frameIntValue;
		
        // Single player earns coins straight into the game controller and indicator; multiplayer
        // adds to a stored running coin count instead.
        if (PlayerPrefs.GetInt("numberOfPlayers") == 1)
        {
            //Begin - Add coins based on pins knocked down.
            GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount += frameIntValue;
            ((InGamePage)FutileMain.instance.currentPage).UpdateCoinIndicator(GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount);
            //End - Add coins based on pins knocked down.
        }
        else if(PlayerPrefs.GetString ("MultiplayerActive") == "true")
        {
            // Every call adds the frame total to the score again, so calling this twice for one
            // frame counts it twice.
            PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + frameIntValue);
        }
    }
    
    
    
    //----Called from Update Textboard data whenever needed
    
    //Update Final frame 
    public void UpdateFrameFinalTotalData( int currentPlayer , int currentFrame )
    {
        currentFrame--;

        // The extra frame's total pairs its first ball with the first ball of the frame before it,
        // e.g. 7 and 3 with no bonus give 10.
        _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameTotal =
            _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1 +
                _scoreBoardData.playersData[currentPlayer].frames[currentFrame -1].frameBall1 +
                    _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBonus ;
        
        int frameIntValue = _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameTotal;
        
        _scoreBoardData.playersData[currentPlayer].totalScore += frameIntValue;
		
        if (PlayerPrefs.GetInt("numberOfPlayers") == 1)
        {
            //Begin - Add coins based on pins knocked down.
            GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount += frameIntValue;
            ((InGamePage)FutileMain.instance.currentPage).UpdateCoinIndicator (GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount);
            //End - Add coins based on pins knocked down.                  
        }
        else if(PlayerPrefs.GetString ("MultiplayerActive") == "true")
        {
            PlayerPrefs.SetInt("CurMultiCoin", PlayerPrefs.GetInt("CurMultiCoin") + frameIntValue);
            GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>().gameCoinAmount = PlayerPrefs.GetInt("CurMultiCoin");
        }
    }
    
    
    //For Spare Scoring
    public void UpdateScoreBoardDataSpare(int currentPlayer , int currentFrame , int currentBowl , int score)
    {
        //Update all the scoreboard data respective to player and frame
        UpdateFrameBowlData (currentPlayer , currentFrame , currentBowl , score);
        
        //Update the text of the scoreboard to reflect the normal bowl
        _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer , currentFrame , currentBowl ,"/" );
    }
    
    
    //Update Previous frame for spare calcuation
    public void UpdatePreviousFrameForSpare(int currentPlayer , int currentFrame)
    {
        // Converted to an index, so the frame before it is currentFrame - 1 and gets this frame's
        // first ball as its spare bonus.
        currentFrame--;
        
        //Update all the scoreboard data 
        _scoreBoardData.playersData[currentPlayer].frames[currentFrame - 1].frameBonus = _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1;
        // This compares the zero-based index, so it holds only when frame 12 was passed in.
        if (currentFrame == 11)
        {
            UpdateFrameFinalTotalData(currentPlayer ,currentFrame );
        }
        else
        {
            UpdateFrameTotalData(currentPlayer , currentFrame);
        }

        
        //Update Text scoreboard
        _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame);
    }
    
    //For Strike Scoring
    public void UpdateScoreBoardDataStrike(int currentPlayer , int currentFrame , int currentBowl , int score)
    {
        //Update all the scoreboard data respective to player and frame
        UpdateFrameBowlData (currentPlayer , currentFrame , currentBowl , score);
        
        //Update the text of the scoreboard to reflect the normal bowl
        _scoreBoardTextUpdate.UpdateFrameBall(currentPlayer , currentFrame , currentBowl ,"X" );
    }


    //Update Previous frame for Strike calcuation
    public void UpdatePreviousFrameForStrike(int currentPlayer , int currentFrame , int amountOfStrikesInARow)
    {
        //Go back to previous frame. 
        //If its final frame theres already an extra frame to calculate, so we go back two notches. 
        if (currentFrame > _strike)
        {
            // Past frame 10 the extra final frame counts as well, so the index steps back two
            // instead of one.
            currentFrame -= 2;
            //We calculate the Bonus till you getan strike in a row. Based on the two next frames. 
            for (int i = 0; i < amountOfStrikesInARow; i++)
            {
                int bonus = 0;
                
                //Strike in a row
                if(currentFrame - i < 9)
                {
                    // After a strike the following frame has no second ball, so the bonus takes
                    // the first ball of the frame after.
                    if(_scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].isStrike)
                    {
                        bonus = _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i + 1].frameBall1;
                    }
                    else
                    {
                        bonus = _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].frameBall2;
                    }
                }
                else
                {
                    //Its Final Frame thus Strikes only exist here as ball1
                    bonus = _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i+ 1].frameBall1;
                }
                //Set the frame bonus for the relevant frame
                _scoreBoardData.playersData[currentPlayer].frames[currentFrame - 1 - i].frameBonus = bonus; 
                
                //Set frame total for the relevant frame
                UpdateFrameTotalData(currentPlayer , currentFrame - i);

            }
            
            // Which frame text is refreshed depends on whether the final balls made a spare.
            if (IsASpareOnFinal(currentPlayer , currentFrame))
                _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame);
            else
                _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame +1);
        }
        else
        {
            //Go back one frame. 
            currentFrame --;
            
            //We calculate the Bonus till you getan strike in a row. Based on the two next frames. 
            for (int i = 0; i < amountOfStrikesInARow; i++)
            {
                int bonus = 0;
                
                if(_scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].isStrike)
                {
                    bonus = _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i + 1].frameBall1;
                }
                else
                {
                    bonus = _scoreBoardData.playersData[currentPlayer].frames[currentFrame- i].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame - i].frameBall2;
                }

                //Set the frame bonus for the relevant frame
                _scoreBoardData.playersData[currentPlayer].frames[currentFrame - 1 - i].frameBonus = bonus; 
                
                //Set frame total for the relevant frame
                UpdateFrameTotalData(currentPlayer , currentFrame - i);
                
            }
            //Spares!!
            if (IsASpare(currentPlayer , currentFrame))
                _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame);
            else
                _scoreBoardTextUpdate.UpdateFrameTotals (currentPlayer , currentFrame +1);
        }
       
    }
    
    
    
    private bool IsASpareOnFinal( int currentPlayer , int currentFrame)
    {
        // In the final frames a spare is two first balls adding to ten, e.g. 6 then 4.
        if(_scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame + 1].frameBall1 == _strike)
        {
            return true;
        }
        return false;
    }
    
    
    
    private bool IsASpare( int currentPlayer , int currentFrame)
    {
        // A ten on either ball alone is a strike, not a spare, so both must be under ten.
        if(_scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1 + _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall2 == _strike
            && 
            _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall2 != _strike &&
            _scoreBoardData.playersData[currentPlayer].frames[currentFrame].frameBall1 != _strike
            ) 
        {
            return true;
        }
        return false;
    }
    
    
}
