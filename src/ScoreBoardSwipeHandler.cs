/*
 * Shows the players' scoreboards as a row that slides sideways under touch swipes. Instantiate
 * spaces the boards and builds their target points; each Update reads the first touch, turns
 * horizontal drags into queued left or right moves, steps the head index when the selected board
 * is near the centre, and eases every board toward its point. The selected board and whether a
 * move is in progress are published through PlayerPrefs keys.
 */
using UnityEngine;
using System.Collections.Generic;
using ActionBowling;

public class ScoreBoardSwipeHandler : MonoBehaviour
{
	public enum SwipeDirectionCustom { Left, Right, }
	private enum SwipePhase { SelectedMenu, Moving, Ended, Released }

	public Transform target;
	private GameObject _curCamera;

	private List<GameObject> _scores;
	private GameObject[] _scoreBoards;
	private Vector3[] _lerpPoints;
	public Vector3 itemSpacing;
	public Vector3 offSet;

	/// <summary>
	/// Index of the target point for board 0; board i heads to point head + i, and every change
	/// below keeps head + selected equal to Count - 1.
	/// </summary>
	private int _currentHeadIndex;
	
	private float _selectablePosition;
	private int _selectedItem;
	
	public float moveTime;
	private int _moveQueueLeft;
	private int _moveQueueRight;
	private bool _currentlyMoving;

	private Vector2 _startSwipePosition;
	public float swipeThreshold;
	private SwipePhase _swipePhase;
	private RaycastHit _raycastHit;
	private Ray _ray;
	private Vector3 _originalPosition;
	private int _numberOfPlayers;
	private GameController _gameController;
	private bool _instantiated;

	public bool coverOver;
	public float rotationTime = 6f;

	void Awake()
	{
		_curCamera = GameObject.FindGameObjectWithTag(Tags.secondaryCamera);
		_scoreBoards = Utilities.FindGameObjectsWithTagAndSortByName(Tags.scoreBoard);
		_gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
	}

	void Start()
	{
		_instantiated = false;
		// In multiplayer Instantiate is not called here, so Update does nothing until it is called
		// elsewhere.
		if (PlayerPrefs.GetString("MultiplayerActive") != "true")
		{
			Instantiate();
		}
	}

	public void Instantiate()
	{
		_instantiated = true;
		target = _curCamera.GetComponent<Camera>().transform;
		_scores = new List<GameObject>();
		_numberOfPlayers = PlayerPrefs.GetInt("numberOfPlayers");

		for (int i = 0; i < _numberOfPlayers; ++i)
		{
			_scores.Add(_scoreBoards[i]);
		}
		_originalPosition = _scores[0].transform.position;
		SetupItemSpacing();

		_lerpPoints = Utilities.SetupLerpPoints(_scores);
		
		//All Items Need Move slightly up
		for (int i = 0; i < _lerpPoints.Length; i++)
		{
			_lerpPoints[i] += offSet;
		}
		_currentHeadIndex = _scores.Count - 1;
		_selectedItem = 0;
		
		PlayerPrefs.SetInt("ScoreboardMoving", 0);
		PlayerPrefs.SetInt("SelectedScoreboard", _selectedItem);
		_swipePhase = SwipePhase.Ended;
	}


    void SetupItemSpacing(){
        Vector3 pos = _originalPosition;
		for (int i=0; i<_scores.Count; i++)
		{
			_scores[i].transform.position = pos;
			pos += itemSpacing;
		}
    }

	void Update()
	{
        try{
		if (_instantiated)
		{
			if (GameState.instance.IsPaused)
			{
				return;
			}

			
			SwipeInput();
			UpdateHeadIndex();

			for (int i = 0; i < _scores.Count; ++i)
				UpdatePosition(i);
		}
        }
        catch{

        }
	}

	void SwipeInput()
	{
		if (Input.touchCount > 0)
		{

			Touch touch = Input.touches[0];

			switch (touch.phase)
			{
				case TouchPhase.Began:

					if (CheckSelection(touch.position))
					{
						_swipePhase = SwipePhase.SelectedMenu;
						_startSwipePosition = touch.position;
					}

					break;

				case TouchPhase.Moved:
					if (_swipePhase == SwipePhase.SelectedMenu || _swipePhase == SwipePhase.Moving)
					{
						_swipePhase = SwipePhase.Moving;
						SwipeRecogniser(touch);
					}
					break;

				case TouchPhase.Ended:
					// Ending a touch always leaves the phase Released, so the next drag needs a
					// new touch that passes CheckSelection.
					if (_swipePhase != SwipePhase.Moving && _swipePhase != SwipePhase.Released)
						_swipePhase = SwipePhase.Ended;
					_swipePhase = SwipePhase.Released;
					break;
			}
		}
	}
	void SwipeRecogniser(Touch touch)
	{
		// Each time the finger travels more than swipeThreshold from the last trigger point a move
		// is queued and the point resets; with threshold 50 and start x 100, a drag to 160 queues
		// Right and a further drag to 215 queues another.
		if (touch.position.x > _startSwipePosition.x + swipeThreshold)
		{
			SwipeResponse(SwipeDirectionCustom.Right);
			_startSwipePosition.x = touch.position.x;
		}
		else if (touch.position.x < _startSwipePosition.x - swipeThreshold)
		{
			SwipeResponse(SwipeDirectionCustom.Left);
			_startSwipePosition.x = touch.position.x;
		}
	}

	public void SwipeResponse(SwipeDirectionCustom response)
	{
		switch (response)
		{
		case SwipeDirectionCustom.Left:
			_moveQueueLeft++;
			break;
		case SwipeDirectionCustom.Right:
			_moveQueueRight++;
			break;
		}
        
		_currentlyMoving = true;
		PlayerPrefs.SetInt("ScoreboardMoving", 1);
	}
	bool CheckSelection(Vector2 touchPosition)
	{  
		if (coverOver)
		{
			// Touches count only while coverOver is set and in the top 32% of the screen; with
			// height 1000, y must exceed 680.
			if (touchPosition.y > Screen.height*0.68f)
			{
				return true;
			}
		}
        else
        {
                return false;   
        }

		return false;
	}

	void UpdatePosition(int index)
	{
		// Slerp eases toward the point: with moveTime 5 at 60 fps, t is about 0.083, so each frame
		// covers about 8% of the remaining distance.
		_scores[index].transform.position = Vector3.Slerp(_scores[index].transform.position, _lerpPoints[_currentHeadIndex + index], Time.deltaTime * moveTime);
	}

	void UpdateHeadIndex()
	{
		//Selection Made
		if (_scores[_selectedItem].transform.position.x > itemSpacing.x * 0.5)
		{
			if (_scores[_selectedItem].transform.position.x < -(itemSpacing.x * 0.5))
			{
				if (_currentlyMoving)
				{
					UpdateCurrentHead();
					
				}	
			}
		}
	}

	void UpdateCurrentHead()
	{
		if (_moveQueueLeft > 0)
		{
			// Moving left past the first point wraps to the far end, with the selection back on
			// board 0.
			if (_currentHeadIndex > 0)
			{	
				_currentHeadIndex--;
				_selectedItem++;
			}
			else
			{
				_currentHeadIndex = _scores.Count - 1;
				_selectedItem = 0;
			}
			PlayerPrefs.SetInt("SelectedScoreboard", _selectedItem);
			_moveQueueLeft--;
			
		}
		else if (_moveQueueRight > 0)
		{
			if (_currentHeadIndex < _scores.Count - 1)
			{
				_currentHeadIndex++;
				_selectedItem--;
			}
			else
			{
				_currentHeadIndex = 0;
				_selectedItem = _numberOfPlayers - 1;
			}
			PlayerPrefs.SetInt("SelectedScoreboard", _selectedItem);
			_moveQueueRight--;
		}
		else
		{
			_currentlyMoving = false;
			PlayerPrefs.SetInt("ScoreboardMoving", 0);

			PlayerPrefs.SetInt("SelectedScoreboard", _selectedItem);
		}
		
	}

	public void SetScreen()
	{
        
		int currentPlayer = PlayerPrefs.GetInt(SaveDataTags.currentPlayer);
        
		_currentHeadIndex = _scores.Count - (currentPlayer + 1);
		_selectedItem = currentPlayer;

		PlayerPrefs.SetInt("SelectedScoreboard", _selectedItem);
	}




}
