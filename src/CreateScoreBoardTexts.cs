/*
 * Builds one player's scoreboard at start by instantiating text prefabs under this object, each
 * placed at a fixed offset from that player's score panel. Start creates, in order, the player
 * label, twelve first-ball texts, nine second-ball texts, ten frame totals and one final-score
 * text, all blank except the label. Names such as 1Frame3Ball1, 1Frame3Total and 1FinalScore are
 * how the score code finds each text later. The first-ball and second-ball passes share one row
 * counter, so their order matters.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateScoreBoardTexts : MonoBehaviour
{
	/// <summary>
	/// Player number, counting from 1: it picks the panel and prefixes every name, and is matched
	/// elsewhere against currentPlayer + 1.
	/// </summary>
	public int playerRef;

	//Amount of stuff making up the score board texts
	private const int _amountOfTexts = 33;
	/// <summary>
	/// The last slot of a row: the row counters run from 0 to this value, so a row holds five items.
	/// </summary>
	private const int _lastRowSlot = 4;

	//font size of the texts 
	//New Textmesh System Size
	private const int _playerNameTextSize = 200;
	private const int _frameCounterTextSize = 150;
	private const int _frameTotalCounterTextSize = 200;
	private const int _totalScoreTextSize = 200;

	//Spacing between items 
	private const float _frameCounterXSpacing = 47.5f;
	/// <summary>
	/// Drop to the second row; the first-ball pass also reads this value to tell that it has
	/// reached the final frames.
	/// </summary>
	private const int _frameCounterSpacing = 65;
	private const float _frameTotalXSpacing = 45f;

	//Position offsets from scoreBoardPanel (based off top left corner of the image)
	private Vector3 _playerNameInitalOffset = new Vector3(-120f, 185f, -10f);
	private Vector3 _frameCounterOneInitalOffset = new Vector3(117.5f, 196, -10);
	/// <summary>
	/// Second balls sit 16.5 units from the first ball of the same frame (117.5 - 101).
	/// </summary>
	private Vector3 _frameCounterTwoInitalOffset = new Vector3(101f, 196, -10);
	private Vector3 _frameTotalInitalOffset = new Vector3(115f, 177.5f, -10);
	private Vector3 _totalScoreInitalOffset = new Vector3(-120f, 122.5f, -10);
	
	//Prefab to create multiple instances
	public GameObject _scoreBoardTextPrefabSmall;
	public GameObject _scoreBoardTextPrefabLarge;

	private GameObject _scoreBoardPanel;

	//Control of position of score data
	private int _frameCounterOne;
	private int _frameCounterTwo;
	/// <summary>
	/// Row slot 0 to 4, shared by the first-ball pass, SetupFinalFrames (which takes it to 5 and 6)
	/// and the second-ball pass.
	/// </summary>
	private int _frameCounterCurrentRowAmount;
	private int _frameCounterOneYSpacing;
	private int _frameCounterTwoYSpacing;

	private int _frameTotalCounter;
	private int _frameTotalCurrentRowAmount;
	private int _frameTotalYSpacing;

	void Start ()
	{
		// Player numbers above 4 get no scoreboard at all.
		if (playerRef <= 4)
		{
			_scoreBoardPanel = GameObject.Find("ScorePanel"+playerRef);

			_frameCounterOne = 1;
			_frameCounterTwo = 1;
			_frameTotalCounter = 1;
			
			// Index 0 is the label, 1-12 the first balls of frames 1-12, 13-21 the second balls of
			// frames 1-9, 22-31 the totals of frames 1-10, and 32 the final score.
			for (int i = 0; i < _amountOfTexts; i++)
			{
				if (i == 0)
				{
					CreatePlayerNameAndPosition();
				}
				else if (i < 13) 
				{	
					CreateFrameOneNamesAndPositon();
				}
				else if (i < 22)
				{
					CreateFrameTwoNamesAndPositions();
				}
				else if (i < 32)
				{
					CreateFrameTotalNamesAndPositions();
				}
				else
				{
					CreateTotalScoreAndPosition();
				}
			}
		}
	}

	//Instantiate Player Name
	void CreatePlayerNameAndPosition()
	{
		// In survival mode player 2 gets no label; its other texts are still created.
		if(PlayerPrefsX.GetBool(SaveDataTags.survivialMode)){
			if(playerRef == 2){
				return;
			}
			
		}

		GameObject playerText = Instantiate(_scoreBoardTextPrefabLarge);
		playerText.name = playerRef + "PlayerName";
		playerText.transform.parent = transform;
		playerText.transform.position = new Vector3(_scoreBoardPanel.transform.position.x + _playerNameInitalOffset.x, _scoreBoardPanel.transform.position.y + _playerNameInitalOffset.y, _scoreBoardPanel.transform.position.z + _playerNameInitalOffset.z);
		playerText.GetComponent<TextMesh>().text = playerRef.ToString();
	}

	//Instantiate First Ball Of All Frames
	void CreateFrameOneNamesAndPositon()
	{
		GameObject frame = Instantiate(_scoreBoardTextPrefabSmall);
		frame.name = playerRef + "Frame" + _frameCounterOne + "Ball" + 1;
		_frameCounterOne++;
		frame.GetComponent<TextMesh>().text = string.Empty;
		frame.transform.parent = transform;

		//Final Frame Override Position
		if (_frameCounterOneYSpacing == _frameCounterSpacing && _frameCounterCurrentRowAmount > 3)
		{
			frame.transform.position = SetupFinalFrames();
		}
		//Regular Frmaes
		else
		{
			// Each slot moves 47.5 units along x; frame 3 (slot 2) sits at panel x + 117.5 - 95 =
			// panel x + 22.5.
			frame.transform.position = new Vector3(_scoreBoardPanel.transform.position.x + _frameCounterOneInitalOffset.x - (_frameCounterCurrentRowAmount * _frameCounterXSpacing),
												_scoreBoardPanel.transform.position.y + _frameCounterOneInitalOffset.y - _frameCounterOneYSpacing, 
												_scoreBoardPanel.transform.position.z + _frameCounterOneInitalOffset.z);

			if (_frameCounterCurrentRowAmount < _lastRowSlot)
			{
				_frameCounterCurrentRowAmount++;
			}
			else
			{
				_frameCounterCurrentRowAmount = 0;
				_frameCounterOneYSpacing = _frameCounterSpacing;
			}
		}
	}

	//Instantiate Second Ball Of All Frames
	void CreateFrameTwoNamesAndPositions()
	{
		GameObject frame = Instantiate(_scoreBoardTextPrefabSmall);
		frame.name = playerRef + "Frame" + _frameCounterTwo + "Ball" + 2;
		_frameCounterTwo++;
		frame.GetComponent<TextMesh>().text = string.Empty;
		frame.transform.parent = transform;
		frame.transform.position = new Vector3( _scoreBoardPanel.transform.position.x + _frameCounterTwoInitalOffset.x - (_frameCounterCurrentRowAmount * _frameCounterXSpacing),
												_scoreBoardPanel.transform.position.y + _frameCounterTwoInitalOffset.y - _frameCounterTwoYSpacing, 
												_scoreBoardPanel.transform.position.z + _frameCounterTwoInitalOffset.z);
		if (_frameCounterCurrentRowAmount < _lastRowSlot)
		{
			_frameCounterCurrentRowAmount++;
		}
		else
		{
			_frameCounterCurrentRowAmount = 0;
			_frameCounterTwoYSpacing = _frameCounterSpacing;
		}
	}

	//Instantiate Frame Totals
	void CreateFrameTotalNamesAndPositions()
	{
		// Totals keep their own row counter: frames 1-5 on the first row, 6-10 on the second.
		GameObject frame = Instantiate(_scoreBoardTextPrefabLarge);
		frame.name = playerRef + "Frame" + _frameTotalCounter + "Total";
		_frameTotalCounter++;
		frame.GetComponent<TextMesh>().text = string.Empty;
		frame.transform.parent = transform;
		frame.transform.position = new Vector3(_scoreBoardPanel.transform.position.x +  _frameTotalInitalOffset.x - (_frameTotalCurrentRowAmount * _frameTotalXSpacing), 
											_scoreBoardPanel.transform.position.y + _frameTotalInitalOffset.y - _frameTotalYSpacing, 
											_scoreBoardPanel.transform.position.z + _frameTotalInitalOffset.z);
		if (_frameTotalCurrentRowAmount < _lastRowSlot)
		{
			_frameTotalCurrentRowAmount++;
		}
		else
		{
			_frameTotalCurrentRowAmount = 0;
			_frameTotalYSpacing = _frameCounterSpacing;
		}
	}

	//Instantiate Final/Total Score
	void CreateTotalScoreAndPosition()
	{
		GameObject totalScoreText = Instantiate(_scoreBoardTextPrefabLarge);
		totalScoreText.name = playerRef + "FinalScore";
		totalScoreText.GetComponent<TextMesh>().text = string.Empty;
		totalScoreText.transform.parent = transform;
		totalScoreText.transform.position = new Vector3(_scoreBoardPanel.transform.position.x + _totalScoreInitalOffset.x, 
											_scoreBoardPanel.transform.position.y + _totalScoreInitalOffset.y, 
											_scoreBoardPanel.transform.position.z + _totalScoreInitalOffset.z);
	}

	//Final Frames Must Be Placed Inside First Frame, So All Final Frames Must Be Overridden
	Vector3 SetupFinalFrames()
	{
		Vector3 finalFrameVector = Vector3.zero;

		switch (_frameCounterCurrentRowAmount)
		{
			//Frame 10/11/12 Ball 1st
			case _lastRowSlot:
				
				// Frame 10 sits 15.9125 back from slot 4: 117.5 - (190 - 15.9125) = -56.5875 from
				// panel x; advancing the counter routes the next call to the next case.
				finalFrameVector = new Vector3(_scoreBoardPanel.transform.position.x + _frameCounterOneInitalOffset.x - ((_frameCounterCurrentRowAmount * _frameCounterXSpacing) - 15.9125f),
					_scoreBoardPanel.transform.position.y + _frameCounterOneInitalOffset.y - _frameCounterOneYSpacing, 
					_scoreBoardPanel.transform.position.z + _frameCounterOneInitalOffset.z);
				_frameCounterCurrentRowAmount++;
				break;

			//Frame 11/12 Ball 2nd not needed
			case _lastRowSlot+1:
				// Frame 11: 101 - 173.375 = -72.375 from panel x, on frame 10's row.
				finalFrameVector = new Vector3(_scoreBoardPanel.transform.position.x + _frameCounterTwoInitalOffset.x - (173.375f), 
					_scoreBoardPanel.transform.position.y + _frameCounterOneInitalOffset.y - _frameCounterOneYSpacing, 
					_scoreBoardPanel.transform.position.z + _frameCounterOneInitalOffset.z);

				_frameCounterCurrentRowAmount++;
				break;

			//Frame 12 Second Ball
			case _lastRowSlot+2: 
				// Frame 12: 101 - 190 = -89 from panel x.
				finalFrameVector = new Vector3(_scoreBoardPanel.transform.position.x + _frameCounterTwoInitalOffset.x - (190f), 
					_scoreBoardPanel.transform.position.y + _frameCounterOneInitalOffset.y - _frameCounterOneYSpacing, 
					_scoreBoardPanel.transform.position.z + _frameCounterOneInitalOffset.z);

				// Resetting here gives the second-ball pass a fresh first row; otherwise its texts
				// would start at slot 6.
				_frameCounterCurrentRowAmount = 0;
				_frameCounterTwoYSpacing = 0;
				break;
		}
		return finalFrameVector;
	}

}
