/*
 * Builds the multiplayer match-selection cards from match data held by FutileMain's
 * CallBackHandler. Update waits for that handler's first sync and takes its match ID list and
 * per-match string lists. SyncToObjects then clones one card per match and fills in its turn
 * state, frame, scores, names and turn or trophy markers. It then has the
 * MultiplayerSelectCoverFlow rebuild its carousel around the clones. The carousel's selection,
 * stored in PlayerPrefs, is how ReturnMatch, MatchCanRematch, EndGame and RemoveGame find the
 * chosen card; EndGame and RemoveGame change the local data and rebuild every card.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ActionBowling;

public class MultiplayerGameHandler : MonoBehaviour
{

    /// <summary>
    /// Status codes used in field 2 of a match's data and in its per-player status fields; won and
    /// tied are matched below as the strings "2" and "4".
    /// </summary>
    private int PLAYER_ACTIVE = 0;

    private int PLAYER_QUIT = 1;
    private int PLAYER_WON = 2;
    private int PLAYER_LOST = 3;
    private int PLAYER_TIED = 4;

    /// <summary>
    /// Values of field 1 of a match's data: 1 when the local player is to move, 0 otherwise.
    /// </summary>
    private int MY_TURN = 1;
    private int NOT_MY_TURN = 0;

    private string _gameCenterID;

    /// <summary>
    /// A match's index in this list becomes its card's numInArray; _imagesLoaded holds one flag per
    /// entry at the same index.
    /// </summary>
    private List<string> _matchIDs;
    private List<bool>   _imagesLoaded;

    /// <summary>
    /// Per match ID, a flat list of strings: field 0 player count, 1 turn flag, 2 game status, then
    /// one status per player from index 3, followed by the score blocks and names.
    /// </summary>
    private Dictionary<string, List<string>> _matchesData;
    private Dictionary<string, List<string>> _imagesData;
    private Dictionary<string, Texture2D>    _imagesCache;

    /// <summary>
    /// Middle part of each card's name, between the gameType digit and the match index.
    /// </summary>
    private string _slateID = Text.slate;

    /// <summary>
    /// gameType of the card the carousel has selected (1 your turn, 2 their turn, 3 game over); 0
    /// until cards exist.
    /// </summary>
    public int currentMenu = 0;

    public bool canRematch = false;
    private int _currentSdk = 0;

    /// <summary>
    /// True until the first sync with CallBackHandler; while true, _matchIDs is not yet assigned.
    /// </summary>
    private bool _initialSlateSync;
    private bool _initialImageSync;

    /// <summary>
    /// Set by EndCarousel so Update stops asking the destroyed carousel for its selection.
    /// </summary>
    private bool _ended = false;

    private bool _dataLoaded = false;

    private List<GameObject> _gamePlates;

    /// <summary>
    /// Card prefab, cloned once per match by SyncToObjects.
    /// </summary>
    public GameObject _gameSlate;

    void Start()
    {
        _ended = false;
        _dataLoaded = false;
        _initialSlateSync = true;
        _initialImageSync = true;
        _gamePlates = new List<GameObject>();

        // Selection index shared with MultiplayerSelectCoverFlow through PlayerPrefs; reset so
        // RetrieveObject starts at the first card.
        PlayerPrefs.SetInt("MultiplayerGameSelected", 0);

        currentMenu = 0;
        canRematch = false;
        _currentSdk = 0;

        _imagesLoaded = new List<bool>();
        _imagesCache  = new Dictionary<string, Texture2D>();
    }

    void Update()
    {
        // Joins the data CallBackHandler collects: the cards are built once it is all in.
        if (_initialSlateSync && FutileMain.instance.CallBackHandler.initialUnityScoreSync)
        {
            _initialSlateSync = false;
            _matchIDs = FutileMain.instance.CallBackHandler.matchIDs;
            _matchesData = FutileMain.instance.CallBackHandler.matchesData;
            SyncToObjects();
        }
        // _initialSlateSync is tested first, so _matchIDs is only read after it has been assigned
        // above.
        if (!_initialSlateSync && !_ended && _matchIDs.Count > 0)
            currentMenu = GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().RetrieveObject().GetComponent<GameIDScript>().gameType;
    }

    void SyncToObjects()
    {
        try
        {
            currentMenu = 0;

            int arrayLength = _matchIDs.Count;

            for (int i = 0; i < arrayLength; i++)
            {

                string curMatch = _matchIDs[i];

                //Load match

                GameObject gamePlate = (GameObject)Instantiate(_gameSlate);
                _gamePlates.Add(gamePlate);

                // counter becomes the card's numInArray, its index into _matchIDs.
                LoadObject(curMatch, gamePlate, i);

            }

            // The last played match ID tells the carousel which card to centre after it rebuilds.
            string curMatchID = PlayerPrefs.GetString("CurMatch");

            // ResyncToObjects destroys the cards it held before and then collects the tagged
            // objects again, so each sync replaces the whole set.
            GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().ResyncToObjects(curMatchID);

            // All cards are new, so every match's image flag starts unset again.
            _imagesLoaded.Clear();

            for (int i = 0; i < _matchIDs.Count; i++)
            {
                _imagesLoaded.Add(false);
            }

            NativeWrapper.HideLoading();
            PlayerPrefsX.SetBool("LoaderActive", false);
        }
        catch
        {

        }

        // Kept in its own try so the handler's UpdatingMatch flag is cleared even when building
        // the cards threw.
        try
        {
            FutileMain.instance.CallBackHandler.UpdatingMatch = false;
        }
        catch
        {

        }
    }

    /// <summary>
    /// Picks the card type from fields 1 and 2: any status other than PLAYER_ACTIVE, or an active
    /// match with a turn flag other than 0 or 1, yields the game-over card (gameType 3).
    /// </summary>
    private void LoadObject(string match, GameObject gamePlate, int counter)
    {
        int numPlayers = Convert.ToInt32(_matchesData[match][0]);

        int curPlayer = Convert.ToInt32(_matchesData[match][1]);

        int gameStatus = Convert.ToInt32(_matchesData[match][2]);

        int gameOver;

        string numInArray;

        if (gameStatus == PLAYER_ACTIVE && curPlayer == MY_TURN)
        {
            numInArray = counter.ToString();
            gamePlate.GetComponent<GameIDScript>().gameType = 1;
            gameOver = 0;
            gamePlate.transform.Find(Text.header).GetComponent<Renderer>().material.mainTexture = Resources.Load(Text.networkYourTurn) as Texture2D;
        }
        else if (gameStatus == PLAYER_ACTIVE && curPlayer == NOT_MY_TURN)
        {
            numInArray = counter.ToString();
            gamePlate.GetComponent<GameIDScript>().gameType = 2;
            gameOver = 0;
            gamePlate.transform.Find(Text.header).GetComponent<Renderer>().material.mainTexture = Resources.Load(Text.networkTheirTurn) as Texture2D;
        }
        else
        {
            numInArray = counter.ToString();
            gamePlate.GetComponent<GameIDScript>().gameType = 3;
            gameOver = 1;
            gamePlate.transform.Find(Text.header).GetComponent<Renderer>().material.mainTexture = Resources.Load(Text.networkGameOver) as Texture2D;
        }

        // Example: gameType 2 and counter 5 give "2" + _slateID + "5"; the leading digit puts
        // your-turn, their-turn and game-over cards in that order when names are ordered.
        gamePlate.name = gamePlate.GetComponent<GameIDScript>().gameType + _slateID + numInArray;

        LoadPlayerDataOntoObject(gamePlate, numPlayers, match, gameOver);

        // Runs after the player data so slots beyond numPlayers end up hidden.
        ValidObjectData(gamePlate, numPlayers);

        gamePlate.GetComponent<GameIDScript>().gameID = match;

        // numInArray indexes _matchIDs and _imagesLoaded, not the card's position in the carousel.
        gamePlate.GetComponent<GameIDScript>().numInArray = counter;
    }

    /// <summary>
    /// gameOver 0 means the match is still running. Per-player blocks start at 3 + numPlayers and hold
    /// 4 fields each. With 2 players, blocks start at 5 and 9, names sit at 13 and 14, and the
    /// current player's name is at 15.
    /// </summary>
    private void LoadPlayerDataOntoObject(GameObject plate, int numPlayers, string curMatch, int gameOver)
    {
        // Offsets in each 4-field block: +0 score text, +1 fallback text for the state, +2 state
        // code, +3 frame number; lastScoreIndex and topScoreIndex name the +2 and +3 fields.
        int firstPlayerNameIndex = 3 + numPlayers;
        int frameStatesIndex = 1;
        int lastScoreIndex = 2;
        int topScoreIndex = 3;
        int combinedOffset = 4;

        //Set the next frame
        if (gameOver == 0)
        {
            // Starting at 10 caps the shown frame at 10; the card shows the least advanced
            // player's frame. Example: frames 4 and 7 give Text.frame followed by 4.
            int lowestFrame = 10;

            for (int i = 0; i < numPlayers; i++)
            {
                int curFrame = Convert.ToInt32(_matchesData[curMatch][firstPlayerNameIndex + (i * combinedOffset) + topScoreIndex]);

                if (curFrame < lowestFrame)
                {
                    lowestFrame = curFrame;
                }
            }

            ((TextMesh)plate.transform.Find(Text.initial).GetComponent(typeof(TextMesh))).text = Text.frame + " " + lowestFrame;
        }
        else
        {
            // 3 is where the per-player status codes start, right after the three match fields.
            SetupGameOverPlate(plate, 3, curMatch, numPlayers);
        }

        int playerNamesIndex = firstPlayerNameIndex + (combinedOffset * numPlayers);
        int animationCount = 0;

        for (int i = 0; i < numPlayers; i++)
        {
            string playerName = _matchesData[curMatch][playerNamesIndex + i];
            string curNameString = Text.name + (i + 1);
            ((TextMesh)plate.transform.Find(curNameString).GetComponent(typeof(TextMesh))).text = playerName;

            string lastScore = _matchesData[curMatch][firstPlayerNameIndex + (i * combinedOffset)];
            string stateRead = _matchesData[curMatch][firstPlayerNameIndex + (i * combinedOffset) + frameStatesIndex];
            string curState  = _matchesData[curMatch][firstPlayerNameIndex + (i * combinedOffset) + lastScoreIndex];
            // StringForState gets the +2 state code and the +1 field as its fallback, so the line
            // shows the score and then a result word or that fallback text.
            string curText   = Text.score + ": " + lastScore + " / " + StringForState(curState, stateRead);
            string scorePlayerString = Text.score + (i + 1);

            ((TextMesh)plate.transform.Find(scorePlayerString).GetComponent(typeof(TextMesh))).text = curText;

            //Animation
            string currentPlayerName = _matchesData[curMatch][playerNamesIndex + numPlayers];
            string imageStateString = Text.imageState + (i + 1);

            if (gameOver == 0)
            {
                // Only the first player whose name equals the current-player name gets the turn
                // marker; animationCount stops a duplicate name from lighting a second one.
                if (playerName == currentPlayerName && animationCount == 0)
                {
                    plate.transform.Find(imageStateString).GetComponent<Renderer>().enabled = true;
                    animationCount++;
                }
                else
                {
                    // For finished games this branch is skipped, so the markers stay as
                    // SetupGameOverPlate left them.
                    plate.transform.Find(imageStateString).GetComponent<Renderer>().enabled = false;
                    plate.transform.Find(imageStateString).gameObject.SetActiveRecursively(false);
                }
            }
        }
    }

    /// <summary>
    /// Hides the marker and image slots numPlayers+1 through 4, e.g. slots 3 and 4 for 2 players;
    /// with more than 4 players excess is negative and nothing is hidden.
    /// </summary>
    private void ValidObjectData(GameObject gamePlate, int numPlayers)
    {
        int maxNumPlayers = 4;

        int excess = maxNumPlayers - numPlayers;

        for (int i = 0; i < excess; i++)
        {

            int curIndex = numPlayers + i;

            string curString = Text.imageState + (curIndex + 1);
            gamePlate.transform.Find(curString).GetComponent<Renderer>().enabled = false;
            gamePlate.transform.Find(curString).gameObject.SetActiveRecursively(false);

            string imageString = Text.image + (curIndex + 1);
            gamePlate.transform.Find(imageString).GetComponent<Renderer>().enabled = false;
            gamePlate.transform.Find(imageString).gameObject.SetActiveRecursively(false);
        }
    }

    /// <summary>
    /// Picks the caption and trophies from the status codes at offSet + i: winners first, then tied
    /// players, and if there are neither, a quit caption with every marker renderer turned off.
    /// </summary>
    private void SetupGameOverPlate(GameObject gamePlate, int offSet, string curMatch, int numPlayers)
    {
        int firstPlayerNameIndex = 3 + numPlayers;

        int playerNamesIndex = firstPlayerNameIndex + (4 * numPlayers);

        List<int> winners = new List<int>();

        for (int i = 0; i < numPlayers; i++)
        {
            //Winner
            if (_matchesData[curMatch][offSet + i] == "2")
            {
                winners.Add(i);
                string winnerName = _matchesData[curMatch][playerNamesIndex + i];
                // With several winners, each one overwrites the caption, so the last winner's name
                // stays.
                string gameOverString = Text.winner + " " + winnerName;
                ((TextMesh)gamePlate.transform.Find(Text.initial).GetComponent(typeof(TextMesh))).text = gameOverString;
            }
        }

        if (winners.Count > 0)
        {
            SetTrophy(gamePlate, winners);
            winners.Clear();
        }
        else
        {
            List<int> tied = new List<int>();

            for (int i = 0; i < numPlayers; i++)
            {
                if (_matchesData[curMatch][offSet + i] == "4")
                {
                    tied.Add(i);
                }
            }

            if (tied.Count > 0)
            {
                SetTrophy(gamePlate, tied);
                tied.Clear();
                ((TextMesh)gamePlate.transform.Find(Text.initial).GetComponent(typeof(TextMesh))).text = Text.tiedGame;
            }
            else
            {
                string quitPlayer = _matchesData[curMatch][playerNamesIndex + numPlayers - 1];
                for (int i = 0; i < numPlayers; i++)
                {
                    string curPlayerName = _matchesData[curMatch][playerNamesIndex + i];
                    string curImageString = Text.imageState + (i + 1);
                    // Only the renderers are turned off here; the marker objects stay active.
                    gamePlate.transform.Find(curImageString).GetComponent<Renderer>().enabled = false;
                }
                ((TextMesh)gamePlate.transform.Find(Text.initial).GetComponent(typeof(TextMesh))).text = Text.playerQuitGame;
            }
        }


    }

    /// <summary>
    /// Clears all four marker slots, gives each the trophy texture, then re-enables only the slots
    /// whose zero-based index is in playerInts. Example: [0, 2] shows trophies in slots 1 and 3.
    /// </summary>
    private void SetTrophy(GameObject gamePlate, List<int> playerInts)
    {
        for (int i = 0; i < 4; i++)
        {
            string curImageString = Text.imageState + (i + 1);
            gamePlate.transform.Find(curImageString).GetComponent<Renderer>().enabled = false;
            gamePlate.transform.Find(curImageString).gameObject.SetActiveRecursively(false);
        }

        for (int i = 1; i <= 4; i++)
        {
            string curImageString = Text.imageState + i;
            gamePlate.transform.Find(curImageString).GetComponent<Renderer>().material.mainTexture = Resources.Load(Text.networkTrophyIcon) as Texture2D;

            for (int j = 0; j < playerInts.Count; j++)
            {
                if ((i - 1) == playerInts[j])
                {
                    gamePlate.transform.Find(curImageString).GetComponent<Renderer>().enabled = true;
                    gamePlate.transform.Find(curImageString).gameObject.SetActiveRecursively(true);
                }
            }
        }
    }

    private void LoadGameCenterImage()
    {
        if (!_initialSlateSync)
        {
            try
            {
                GameObject plate = GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().RetrieveObject();

                string curMatch = _matchIDs[plate.GetComponent<GameIDScript>().numInArray];

                int cardIndex = plate.GetComponent<GameIDScript>().numInArray;

                int numPlayers = Convert.ToInt32(_matchesData[curMatch][0]);

                // The flag is set before ImagesToModel runs, so each card index is handled at most
                // once, even if that call throws; exceptions are swallowed.
                if (!_imagesLoaded[cardIndex])
                {
                    _imagesLoaded[cardIndex] = true;
                    ImagesToModel(plate, numPlayers, curMatch);
                }
            }
            catch
            {

            }
        }
    }

    private void ImagesToModel(GameObject plate, int numPlayers, string curMatch)
    {

    }

    public string ReturnMatch()
    {
        GameObject plate = GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().RetrieveObject();
        // The carousel's selection picks the card, and the card's numInArray maps it to a match
        // ID.
        return _matchIDs[plate.GetComponent<GameIDScript>().numInArray];
    }

    /// <summary>
    /// Returns false if any player name slot holds Text.waitingForPlayer, and true otherwise,
    /// including when there are zero players.
    /// </summary>
    public bool MatchCanRematch()
    {
        GameObject plate = GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().RetrieveObject();
        string match     = _matchIDs[plate.GetComponent<GameIDScript>().numInArray];

        int numPlayers = Convert.ToInt32(_matchesData[match][0]);

        int firstPlayerNameIndex = 3 + numPlayers;
        int combinedOffset = 4;

        int playerNamesIndex = firstPlayerNameIndex + (combinedOffset  * numPlayers);

        for(int i = 0; i < numPlayers; i++)
        {
            string curPlayer = _matchesData[match][playerNamesIndex + i];
            if (curPlayer.Equals(Text.waitingForPlayer))
            {
                return false;
            }
        }

        return true;

    }

    //GAMECENTER METHOD
    public void EndGame()
    {
        GameObject plate = GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().RetrieveObject();

        NativeWrapper.RemoveGame(plate.GetComponent<GameIDScript>().gameID);

        // Status "1" is not PLAYER_ACTIVE, so the rebuild turns this card into a game-over card.
        _matchesData[plate.GetComponent<GameIDScript>().gameID][2] = "1";

        SyncToObjects();
    }

    //GAMECENTER METHOD
    public void RemoveGame()
    {
        GameObject plate = GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().RetrieveObject();

        NativeWrapper.DeleteGame(plate.GetComponent<GameIDScript>().gameID);

        // Removing the match from both collections keeps it from being cloned again; later matches
        // shift down one index and get new numInArray values on the rebuild.
        _matchIDs.Remove(plate.GetComponent<GameIDScript>().gameID);
        _matchesData.Remove(plate.GetComponent<GameIDScript>().gameID);

        SyncToObjects();
    }

    public void EndCarousel()
    {
        // Set first so Update stops reading the selection from the carousel destroyed below.
        _ended = true;

        if (GameObject.FindGameObjectWithTag(Tags.multiplayerSelection))
        {
            // Errors from DeleteObjects are ignored so the carousel object itself is still
            // destroyed.
            try
            {
                GameObject.FindGameObjectWithTag(Tags.multiplayerSelection).GetComponent<MultiplayerSelectCoverFlow>().DeleteObjects();
            }
            catch { }
            GameObject.DestroyImmediate(GameObject.FindGameObjectWithTag(Tags.multiplayerSelection));
        }
    }

    /// <summary>
    /// Maps state codes 1 to 5 to the gutter, spare, strike, double and turkey words; any other
    /// code returns the second argument, which the caller fills with the block's +1 field.
    /// </summary>
    private string StringForState(string frameState, string lastScore)
    {

        if (frameState.Equals("5"))
        {
            return Text.turkey;
        }
        else if(frameState.Equals("4"))
        {
            return Text.doubleResult;
        }
        else if (frameState.Equals("3"))
        {
            return Text.strike;
        }
        else if (frameState.Equals("2"))
        {
            return Text.spare;
        }
        else if (frameState.Equals("1"))
        {
            return Text.gutter;
        }
        else
        {
            return lastScore;
        }
    }
}
