using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a game in the main scene: the players' turns (each bowls a whole frame, then the next),
/// the pins between balls, the scoring of each ball through ScoreBoardCalculator, and the end of
/// the game with its figures, coins and game-over page.
/// </summary>
public class GameController : MonoBehaviour
{
    public int currentPlayerNumber;

    public int gameCoinAmount;

    /// <summary>
    /// The computer plays as the second player (AIController's own number).
    /// </summary>
    private const int _aiPlayerNumber = 1;
    private const int _finalFrame = 10;

    private BaseBowlingBallController _bowlingBallController;
    private PinManager _pinManager;
    private ScoreBoardCalculator _scoreBoardCalculator;
    private ScoreBoardData _scoreBoardData;
    private ScoreBoardSwipeHandler _scoreBoardSwipeHandler;
    private AIController _aiController;

    // Set by ScoreBoardCalculator (LoadAnimationsAfterFrame) while a ball is scored.
    private bool _frameEnded;

    private bool _gameEnded;
    private bool _ballsBowled;
    private bool _boardsInstantiated;

    // Work left for Update: a turn to begin, a ball to score once play is back, the computer's throw.
    private bool _turnPending;
    private bool _bowlPending;
    private bool _aiThrowPending;

    private List<int> _mostStrikesInRow = new List<int>();
    private List<int> _mostSparesInRow = new List<int>();

    private FLabel _turnLabel;
    private FContainer _turnLabelPage;

    void Start()
    {
        _bowlingBallController = GameObject.FindGameObjectWithTag(Tags.bowlingBall).GetComponent<BaseBowlingBallController>();
        _pinManager = GameObject.FindGameObjectWithTag(Tags.pinCollection).GetComponent<PinManager>();

        GameObject scoreBoardHandler = GameObject.FindGameObjectWithTag(Tags.scoreBoardHandler);
        _scoreBoardCalculator = scoreBoardHandler.GetComponent<ScoreBoardCalculator>();
        _scoreBoardData = scoreBoardHandler.GetComponent<ScoreBoardData>();
        _scoreBoardSwipeHandler = scoreBoardHandler.GetComponent<ScoreBoardSwipeHandler>();

        // The computer only plays in survival mode; otherwise it is removed and the player's
        // own alley put back.
        _aiController = GetComponent<AIController>();
        if (_aiController && !PlayerPrefsX.GetBool(SaveDataTags.survivialMode))
        {
            _aiController.Disable();
            _aiController = null;

            GameObject alley = GameObject.FindGameObjectWithTag(Tags.alley);
            if (alley)
            {
                alley.GetComponent<AlleySelection>().ApplyMaterial();
            }
        }

        _boardsInstantiated = PlayerPrefs.GetString("MultiplayerActive") != "true";
        gameCoinAmount = 0;

        _pinManager.SetupPins();
        SetupPlayer();
    }

    void Update()
    {
        if (_turnPending)
        {
            _turnPending = false;
            BeginTurn();
        }
        else if (_aiThrowPending && CanPlay())
        {
            _aiThrowPending = false;
            if (_aiController)
            {
                _aiController.AITakeTurn();
            }
        }
        else if (_bowlPending && CanPlay())
        {
            _bowlPending = false;
            ScoreBowl();
        }

        // Coming back from a page resumes the game with the controls on; the computer's turn
        // keeps them off.
        if (IsAITurn() && GameState.instance.ControlsEnabled)
        {
            GameState.instance.ControlsEnabled = false;
        }
    }

    #region Turns

    /// <summary>
    /// Sets up the turn of currentPlayerNumber: saved as the current player, all pins standing,
    /// the pin indicator full, and the computer activated or not. After EndGame it starts a
    /// fresh game first.
    /// </summary>
    public void SetupPlayer()
    {
        if (_gameEnded)
        {
            StartNewGame();
        }

        PlayerPrefs.SetInt(SaveDataTags.currentPlayer, currentPlayerNumber);

        RestandPins();

        GameState.instance.ControlsEnabled = true;
        if (_aiController)
        {
            _aiController.ActivateAITurn();
        }
    }

    /// <summary>
    /// Shows whose turn it is and starts play: the game resumes and the page shows. Done at the
    /// next Update, once every part of the scene has started.
    /// </summary>
    public void TextLoaderWithoutDelay()
    {
        _turnPending = true;
    }

    /// <summary>
    /// Called by ScoreBoardCalculator when a ball ends a frame (a strike, a spare or an open
    /// frame's second ball) and on strikes and spares in the tenth frame.
    /// </summary>
    public void LoadAnimationsAfterFrame()
    {
        _frameEnded = true;
    }

    private void BeginTurn()
    {
        if (_gameEnded)
            return;

        ShowTurn();

        // Play does not resume under another page (pause); going back to the game resumes it.
        if (FutileMain.instance.currentPage is InGamePage)
        {
            GameState.instance.ResumeGame();
        }
        GameState.instance.ControlsEnabled = !IsAITurn();
        FutileMain.instance.SetPageVisible(true);

        _aiThrowPending = IsAITurn();
    }

    private void ShowTurn()
    {
        try
        {
            _scoreBoardSwipeHandler.SetScreen();
        }
        catch
        {
            // No boards laid out yet (a network game before its set-up).
        }

        if (_turnLabel != null)
        {
            _turnLabelPage.RemoveChild(_turnLabel);
            _turnLabel = null;
        }

        if (PlayerPrefs.GetInt("numberOfPlayers") > 1)
        {
            _turnLabel = new FLabel(FutileMain.instance.fontGeneral, FutileMain.instance.Localisation.GetString("LabelPlayer") + " " + (currentPlayerNumber + 1));
            _turnLabel.SetPosition(0, Futile.screen.halfHeight * 0.75f);
            _turnLabelPage = FutileMain.instance.currentPage;
            _turnLabelPage.AddChild(_turnLabel);
        }
    }

    private bool IsAITurn()
    {
        return _aiController && currentPlayerNumber == _aiPlayerNumber && !_gameEnded;
    }

    private bool CanPlay()
    {
        return !GameState.instance.IsPaused && FutileMain.instance.currentPage is InGamePage;
    }

    private int NextPlayer()
    {
        int players = _scoreBoardData.playersData.Count;

        for (int i = 1; i <= players; i++)
        {
            int player = (currentPlayerNumber + i) % players;
            if (!_scoreBoardData.playersData[player].gameFinished)
            {
                return player;
            }
        }
        return currentPlayerNumber;
    }

    #endregion

    #region Bowling

    /// <summary>
    /// Called when the ball has left the pin trigger and the pins have settled: scores the ball
    /// for the current player, then sets up the next ball, the next player's turn or the end of
    /// the game. Waits while the game is paused.
    /// </summary>
    public void FinishedBowl()
    {
        if (_gameEnded)
            return;

        if (!CanPlay())
        {
            _bowlPending = true;
            return;
        }

        ScoreBowl();
    }

    private void ScoreBowl()
    {
        ScoreData score = _scoreBoardData.playersData[currentPlayerNumber];
        int frameBowled = score.currentFrame;

        // The second pass of the scan: the pins down since the first pass (when the ball reached
        // the pins) are counted and taken out of play.
        int pinCount = _pinManager.ScanPins();

        if (_bowlingBallController.IsInGutter)
        {
            score.numGutters++;
            score.frames[frameBowled - 1].isGutter = true;
        }

        _ballsBowled = true;
        _frameEnded = false;
        KeepStreakEntries();
        _scoreBoardCalculator.FinishedBowl(pinCount, currentPlayerNumber);

        _mostStrikesInRow[currentPlayerNumber] = Mathf.Max(_mostStrikesInRow[currentPlayerNumber], score.currentStrikesInRow);
        _mostSparesInRow[currentPlayerNumber] = Mathf.Max(_mostSparesInRow[currentPlayerNumber], score.currentSparesInRow);

        bool turnOver;
        if (frameBowled < _finalFrame)
        {
            turnOver = _frameEnded;
        }
        else if (frameBowled == _finalFrame)
        {
            // The tenth frame always has a second ball (kept as frame 11).
            turnOver = false;
        }
        else if (frameBowled == _finalFrame + 1)
        {
            // A third ball (frame 12) only after a strike or a spare.
            turnOver = !(score.frames[9].isStrike || score.frames[10].isStrike || score.frames[10].isSpare);
        }
        else
        {
            turnOver = true;
        }

        _bowlingBallController.ResetBall();
        _bowlingBallController.GetComponent<SplineInterpolator>().Reset();
        _pinManager.Reset();

        if (turnOver)
        {
            if (frameBowled >= _finalFrame)
            {
                score.gameFinished = true;
            }

            if (AllPlayersFinished())
            {
                RestandPins();
                EndGame();
                return;
            }

            currentPlayerNumber = NextPlayer();
            SetupPlayer();
            TextLoaderWithoutDelay();
        }
        else
        {
            // After a strike or spare in the tenth frame all pins stand again; otherwise the
            // fallen ones are cleared away.
            if (_frameEnded)
            {
                RestandPins();
            }
            else
            {
                _pinManager.ResetPins();
            }

            FutileMain.instance.SetPageVisible(true);
            _aiThrowPending = IsAITurn();
        }
    }

    private void RestandPins()
    {
        _pinManager.RestandPins();

        InGamePage inGamePage = FutileMain.instance.currentPage as InGamePage;
        if (inGamePage != null && inGamePage.PinIndicator != null)
        {
            inGamePage.PinIndicator.EnablePinIndicators();
        }
    }

    /// <summary>
    /// Keeps one longest-run entry per player (the boards are filled when the scene starts).
    /// </summary>
    private void KeepStreakEntries()
    {
        while (_mostStrikesInRow.Count < _scoreBoardData.playersData.Count)
        {
            _mostStrikesInRow.Add(0);
            _mostSparesInRow.Add(0);
        }
    }

    private bool AllPlayersFinished()
    {
        return _scoreBoardData.playersData.TrueForAll(player => player.gameFinished);
    }

    #endregion

    #region Game

    private void StartNewGame()
    {
        _gameEnded = false;
        _ballsBowled = false;
        _bowlPending = false;
        _aiThrowPending = false;
        _mostStrikesInRow.Clear();
        _mostSparesInRow.Clear();

        int players = PlayerPrefs.GetInt("numberOfPlayers");
        if (_scoreBoardData.playersData.Count != players)
        {
            _scoreBoardData.playersData.Clear();
            for (int i = 0; i < players; i++)
            {
                _scoreBoardData.Initialisation(string.Format("{0}", i + 1));
            }
        }

        // A network game's boards wait for this outside call.
        if (!_boardsInstantiated && _scoreBoardSwipeHandler)
        {
            _boardsInstantiated = true;
            _scoreBoardSwipeHandler.Instantiate();
        }
    }

    /// <summary>
    /// Ends the running game and stops play. If anything was bowled, the figures are saved, the
    /// coins banked and the game-over page shown (GameOverPP for more than one player).
    /// </summary>
    public void EndGame()
    {
        if (_gameEnded)
            return;

        _gameEnded = true;
        _turnPending = false;
        _bowlPending = false;
        _aiThrowPending = false;
        GameState.instance.ControlsEnabled = false;

        if (!_ballsBowled)
            return;

        KeepStreakEntries();
        SaveFigures();

        if (PlayerPrefs.GetInt("numberOfPlayers") > 1)
        {
            FutileMain.instance.GoToPage(AB2PageType.GameOverPP);
        }
        else
        {
            FutileMain.instance.GoToPage(AB2PageType.GameOver);
        }
    }

    private void SaveFigures()
    {
        for (int i = 0; i < _scoreBoardData.playersData.Count; i++)
        {
            ScoreData score = _scoreBoardData.playersData[i];

            PlayerPrefs.SetInt("Player" + i + "TotalScore", score.totalScore);
            PlayerPrefs.SetInt("Player" + i + "TotalStrikes", CountFrames(score, true));
            PlayerPrefs.SetInt("Player" + i + "TotalSpares", CountFrames(score, false));
            PlayerPrefs.SetInt("Player" + i + "TotalGutters", score.numGutters);
            PlayerPrefs.SetInt("Player" + i + "ConsecutiveStrikes", _mostStrikesInRow[i]);
            PlayerPrefs.SetInt("Player" + i + "ConsecutiveSpares", _mostSparesInRow[i]);
        }

        // A network game has already added its coins frame by frame.
        PlayerPrefs.SetInt("TotalCoinsThisGame", gameCoinAmount);
        if (PlayerPrefs.GetString("MultiplayerActive") != "true")
        {
            PlayerPrefs.SetInt("TotalCoinsInGame", PlayerPrefs.GetInt("TotalCoinsInGame") + gameCoinAmount);
        }

        // The career statistics are the single player's.
        if (_scoreBoardData.playersData.Count == 1)
        {
            SaveCareer(_scoreBoardData.playersData[0]);
        }

        PlayerPrefs.Save();
    }

    private void SaveCareer(ScoreData score)
    {
        int gamesPlayed = PlayerPrefs.GetInt("Number Of Games Played") + 1;
        float average = (PlayerPrefs.GetInt("Average Score") * (gamesPlayed - 1) + score.totalScore) / (float)gamesPlayed;

        PlayerPrefs.SetInt("Number Of Games Played", gamesPlayed);
        PlayerPrefs.SetInt("Average Score", Mathf.RoundToInt(average));
        PlayerPrefs.SetInt("Best Score", Mathf.Max(PlayerPrefs.GetInt("Best Score"), score.totalScore));
        PlayerPrefs.SetInt("Most Strikes", Mathf.Max(PlayerPrefs.GetInt("Most Strikes"), CountFrames(score, true)));
        PlayerPrefs.SetInt("Most Spares", Mathf.Max(PlayerPrefs.GetInt("Most Spares"), CountFrames(score, false)));
        PlayerPrefs.SetInt("Most Gutters", Mathf.Max(PlayerPrefs.GetInt("Most Gutters"), score.numGutters));
        PlayerPrefs.SetInt("Most Strikes In Row", Mathf.Max(PlayerPrefs.GetInt("Most Strikes In Row"), _mostStrikesInRow[0]));
        PlayerPrefs.SetInt("Most Spares In Row", Mathf.Max(PlayerPrefs.GetInt("Most Spares In Row"), _mostSparesInRow[0]));
        PlayerPrefs.SetInt("Frames Bowled", PlayerPrefs.GetInt("Frames Bowled") + _finalFrame);

        PlayerPrefs.SetInt("Player0AverageScore", PlayerPrefs.GetInt("Average Score"));
        PlayerPrefs.SetInt("Player0FramesBowled", PlayerPrefs.GetInt("Frames Bowled"));
    }

    /// <summary>
    /// Strikes (or spares) over the ten frames and the tenth frame's extra balls.
    /// </summary>
    private int CountFrames(ScoreData score, bool strikes)
    {
        int count = 0;
        for (int i = 0; i < _finalFrame + 2; i++)
        {
            if (strikes ? score.frames[i].isStrike : score.frames[i].isSpare)
            {
                count++;
            }
        }
        return count;
    }

    #endregion
}
