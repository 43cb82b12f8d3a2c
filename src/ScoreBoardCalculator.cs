using UnityEngine;

/// <summary>
/// Turns each ball's pin count into frame flags, strike and spare bonuses and board updates for the
/// player whose turn it is.
/// </summary>
public class ScoreBoardCalculator : MonoBehaviour
{

    private GameController _gameController;
    private ScoreBoardUpdate _scoreBoardUpdate;
    private ScoreBoardData _scoreBoardData;
    private ScoreData _score;

    private bool _hasBonusThrow;

    private const int _bowl1 = 1;
    private const int _bowl2 = 2;
    private const int _strike = 10;
    private const int _arrayOffset = 1;
    private const int _finalFrame = 10;

    private void Awake()
    {
        _gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
        _scoreBoardUpdate = GetComponent<ScoreBoardUpdate>();
        _scoreBoardData = GetComponent<ScoreBoardData>();
    }
    
    //GENERIC FUNCTIONS
    public void FinishedBowl(int bowlPinCount, int currentPlayer)
    {
        // Works on the stored ScoreData itself, so every change below persists for that player.
        _score = _scoreBoardData.playersData[currentPlayer];

        //FINAL FRAME
        if (_score.currentFrame >= _finalFrame)
        {
            FinalFrameHandler(currentPlayer, bowlPinCount);
        }
        //NORMAL FRAME
        else
        {
            //IF A STRIKE
            if (IsStrike(bowlPinCount))
            {
                WasStrike();
                _scoreBoardUpdate.UpdateScoreBoardDataStrike(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
                // A strike still completes the bonus of a spare in the frame before.
                SpareHandler(currentPlayer, _score.currentFrame);

                _score.checkStrikesInRow++;
                _score.currentStrikesInRow++;
                _score.currentSparesInRow = 0;

                _score.frames[_score.currentFrame - 1].frameDone = true;
                _score.currentFrame += 1;
                _score.currentBowl = _bowl1;

                _gameController.LoadAnimationsAfterFrame();
                return;
            }
            //IF A SPARE
            else if (IsSpare(bowlPinCount))
            {
                WasSpare();
                _scoreBoardUpdate.UpdateScoreBoardDataSpare(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
                // The second ball of a spare pays off any strikes still waiting for two balls.
                StrikeHandler(currentPlayer, _score.currentFrame);

                _score.checkStrikesInRow = 0;
                _score.currentStrikesInRow = 0;
                _score.currentSparesInRow++;

                _score.frames[_score.currentFrame - 1].frameDone = true;
                _score.currentFrame += 1;
                _score.currentBowl = _bowl1;

                _gameController.LoadAnimationsAfterFrame();
                return;
            }
            //IF NOTHING
            else
            {
                _scoreBoardUpdate.UpdateScoreBoardData(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
                _scoreBoardUpdate.UpdateTextBoardData(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);

                if (_score.currentBowl == _bowl1)
                {
                    // A first ball only pays off a previous spare; the frame stays open for the
                    // second ball.
                    SpareHandler(currentPlayer, _score.currentFrame);
                    _score.currentBowl = _bowl2;
                    return;
                }
                else
                {
                    // The second ball of an open frame pays off waiting strikes.
                    StrikeHandler(currentPlayer, _score.currentFrame);

                    _score.checkStrikesInRow = 0;
                    _score.currentStrikesInRow = 0;
                    _score.currentSparesInRow = 0;

                    _score.frames[_score.currentFrame - 1].frameDone = true;
                    _score.currentFrame += 1;
                    _score.currentBowl = _bowl1;

                    _gameController.LoadAnimationsAfterFrame();
                    return;
                }
            }
        }
     }
    
    //Checks if the previous frame was a spare and, if so, updates it with this ball
    private void SpareHandler(int currentPlayer, int currentFrame)
    { 
        //IF NOT FIRST THROW | THIS IS A :/, UPDATE LAST FRAME WITH TOTAL
        if (currentFrame - _arrayOffset > 0 && _scoreBoardData.playersData[currentPlayer].frames[currentFrame - _arrayOffset -_arrayOffset].isSpare)
        {
            _scoreBoardUpdate.UpdatePreviousFrameForSpare(currentPlayer, currentFrame);
        }
    }

    //Checks if previous strikes are still waiting for their bonus and, if so, updates them
    private void StrikeHandler(int currentPlayer, int currentFrame)
    {
        //IS A TURKEY OR DOUBLE
        if (_score.checkStrikesInRow > 0)
        { 
            _scoreBoardUpdate.UpdatePreviousFrameForStrike(currentPlayer, _score.currentFrame, _score.checkStrikesInRow);
            _score.checkStrikesInRow = 0;
        }

    }

    //FINALFRAME FUNCTIONS
    private void FinalFrameHandler(int currentPlayer, int bowlPinCount)
    {
        //IF STRIKE
        if (bowlPinCount == _strike)
        {
            WasStrike();
            _scoreBoardUpdate.UpdateScoreBoardDataStrike(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
            SpareHandler(currentPlayer, _score.currentFrame);

            // Only the tenth frame's strike adds to the run, so a strike in ball 11 or 12 does not
            // double count.
            if (_score.currentFrame == _finalFrame)
     
            {
                //Makes it possible to get a turkey as the last 3 bowls were strikes (10th, 11th and 12th)
                _score.checkStrikesInRow++;
            }

            _score.currentStrikesInRow++;
            _score.currentSparesInRow = 0;

            //Call to update the first two bowls as strikes as only when the last bowl has finished do we know the true value
            if (_score.currentFrame == 12)
            {
                StrikeHandler(currentPlayer, _score.currentFrame);
            }
            _gameController.LoadAnimationsAfterFrame();
        }
        //IF SPARE
        else if (IsSpare(bowlPinCount))
        {
            WasSpare();
            _scoreBoardUpdate.UpdateScoreBoardDataSpare(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
            StrikeHandler(currentPlayer, _score.currentFrame);

            _score.currentStrikesInRow = 0;
            _score.currentSparesInRow++;

            _gameController.LoadAnimationsAfterFrame();
        }
        //IF NEITHER
        else
        {
             _scoreBoardUpdate.UpdateScoreBoardData(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
            //UPDATE PREVIOUS FRAME FOR SPARE
            SpareHandler(currentPlayer, _score.currentFrame);

            //Second bowl of 22nd ball, check frame 20 if checking spare it will already have correct score for 'strike' as no second ball was bowled
            if (_score.currentFrame == 11 && !_score.frames[_score.currentFrame - 2].isStrike)
            {
                StrikeHandler(currentPlayer, _score.currentFrame - 0);
            }

            //Second Bowl of final frame, after second strike hasnt been checked in above logic (12th ball second bowl)
            if (_score.currentFrame == 12)
            {
                StrikeHandler(currentPlayer, _score.currentFrame - 0);
            }
            _scoreBoardUpdate.UpdateTextBoardData(currentPlayer, _score.currentFrame, _score.currentBowl, bowlPinCount);
        }

        // Closes even frames 10 to 12; frames list holds 13 entries so frame 13 can still be
        // indexed afterwards.
        _score.frames[_score.currentFrame-_arrayOffset].frameDone = true;
        _score.currentFrame++;
        _score.currentBowl = _bowl1;
    }


    //BOWLING LOGIC FUNCTIONS

    //Checks if a strike has been made
    private bool IsStrike(int bowlPinCount)
    {
        // Ten pins only counts as a strike on the first ball.
        if (bowlPinCount == _strike && _score.currentBowl == _bowl1)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //Checks if a spare has been made
    private bool IsSpare(int bowlPinCount)
    {
        if (_score.frames[_score.currentFrame-_arrayOffset].frameBall1 + bowlPinCount == _strike)
        {
            return true;
        }
        //AFTER FRAME 10, NEED TO MIX BONUS THROW WITH THROW TWO FOR SPARE (NOT AFTER A STRIKE)
        else if (_score.currentFrame == 11 && !_score.frames[_score.currentFrame-_arrayOffset - _arrayOffset].isStrike && _score.frames[_score.currentFrame-_arrayOffset - _arrayOffset].frameBall1 + bowlPinCount == _strike)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    //Handles case "STRIKES"
    void WasStrike()
    {
        _score.frames[_score.currentFrame-_arrayOffset].isStrike = true;

        // IF 'LAST FRAME WAS STRIKE
        if (_score.currentFrame > _bowl1 && _score.frames[_score.currentFrame-_bowl2].isStrike)
        {
            _score.frames[_score.currentFrame-_arrayOffset].isDouble = true;

            //IF ALSO FRAME BEFORE LAST FRAME 
            if (_score.currentFrame > _bowl2 && _score.frames[_score.currentFrame-3].isStrike)
            {
                _score.frames[_score.currentFrame-_arrayOffset].isTurkey = true;
            }
        }
    }
    
    //Handles case "SPARES"
    void WasSpare()
    {
        _score.frames[_score.currentFrame-_arrayOffset].isSpare = true;
    }
}
