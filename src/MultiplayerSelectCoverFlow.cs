/*
 * Runs a horizontal carousel of the objects tagged sortTag in front of the MainMenuCamera. A touch
 * that begins on a card and drags queues one step left or right each time it passes
 * _swipeThreshold. Update eases every card toward a lerp point shifted by _currentHeadIndex and
 * turns the selected card toward the camera. The selected index is published in PlayerPrefs as
 * "MultiplayerGameSelected", which RetrieveObject reads. ResyncToObjects rebuilds everything after
 * new cards are cloned.
 */
using UnityEngine;
using ActionBowling;

public class MultiplayerSelectCoverFlow : MonoBehaviour
{
    public float _rotationTime = 6.0f;

    /// <summary>
    /// SelectedMenu after a touch begins on a card, Moving once it drags, Ended for a tap, Released
    /// after any lift.
    /// </summary>
    private enum SwipePhase
    {
        SelectedMenu,
        Moving,
        Ended,
        Released
    }
    public Transform target;
    private GameObject _curCamera;

    //Trasition objects
    public string sortTag;
    public Vector3 _itemSpacing;
    public Vector3 _offSet;
    public GameObject[] items;

    //Movement against spacing 
    private Vector3[] _lerpPoints;
    /// <summary>
    /// _currentHeadIndex + _selectedItem stays items.Length - 1, so the selected card always heads
    /// for that lerp point and the others sit at fixed steps beside it.
    /// </summary>
    private int _currentHeadIndex;
    private float _selectablePosition;
    private int _selectedItem;
    public float _moveTime;

    //Virtual queue
    private int _moveQueueLeft;
    private int _moveQueueRight;
    private bool _currentlyMoving;

    //Swipe control
    private Vector2 _startSwipePosition;
    public float _swipeThreshold = 0;
    private SwipePhase _swipePhase;

    //Raycast for swipe selection
    private RaycastHit _raycastHit;
    private Ray _ray;

    /// <summary>
    /// True when there are no cards or they were destroyed; Update then does nothing.
    /// </summary>
    private bool _deleted;

    //Swipe enums etc
    public enum SwipeDirectionCustom
    {
        Left = 0,
        Right,
    }

    void Start()
    {
        _curCamera = GameObject.Find("MainMenuCamera");
        target = _curCamera.GetComponent<Camera>().transform;
        items = Utilities.FindGameObjectsWithTagAndSortByName(sortTag);

        if (items.Length != 0)
        {
            SetupItemSpacing();
            // Card i targets _lerpPoints[_currentHeadIndex + i], up to index 2 * items.Length - 2
            // at start, so the points must cover that range.
            _lerpPoints = Utilities.SetupLerpPoints(items);

            for (int i = 0; i < _lerpPoints.Length; i++)
            {
                _lerpPoints[i] = _lerpPoints[i] + _offSet;
            }

            _currentHeadIndex = items.Length - 1;
            _selectedItem = 0;

            _deleted = false;
        }
        else
        {
            _deleted = true;
        }

        PlayerPrefs.SetString("MultiplayerMoving", "false");
        PlayerPrefs.SetInt("MultiplayerGameSelected", 0);
    }

    private void SetupItemSpacing()
    {
        // Places the cards in a row from this object's position, one _itemSpacing apart, before
        // easing takes over.
        Vector3 firstPosition = this.gameObject.transform.position;

        foreach (GameObject item in items)
        {
            item.transform.position = firstPosition;
            firstPosition += _itemSpacing;
        }
    }

    void Update()
    {
        if (!_deleted)
        {
            SwipeInput();

            UpdateHeadIndex();

            for (int i = 0; i < items.Length; i++)
            {
                LookAt(i);
                UpdatePosition(i);
            }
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
                    // A drag counts only if the touch began on a card; otherwise the phase stays
                    // as it was, usually Released, and Moved is ignored.
                    if (CheckSelection(touch.position))
                    {
                        _swipePhase = SwipePhase.SelectedMenu;
                        _startSwipePosition = touch.position;
                    }
                    break;
                case TouchPhase.Moved:
                    if ((_swipePhase == SwipePhase.SelectedMenu) || _swipePhase == SwipePhase.Moving)
                    {
                        _swipePhase = SwipePhase.Moving;
                        SwipeRecogniser(touch);
                    }
                    break;
                case TouchPhase.Ended:
                    // A touch that never moved is a tap and re-runs the selection check; every
                    // lift ends in Released.
                    if (_swipePhase != SwipePhase.Moving && _swipePhase != SwipePhase.Released)
                    {
                        _swipePhase = SwipePhase.Ended;
                        CheckSelection(touch.position);
                    }
                    _swipePhase = SwipePhase.Released;
                    break;
            }

        }
    }

    void SwipeRecogniser(Touch touch)
    {
        // The reference x moves to the finger after each step, so one long drag can queue several
        // steps. Example: with a threshold of 50, a 160-pixel drag right queues up to three right
        // steps.
        if (touch.position.x > (_startSwipePosition.x + _swipeThreshold))
        {
            SwipeResponse(SwipeDirectionCustom.Right);
            _startSwipePosition.x = touch.position.x;
        }
        else if (touch.position.x < (_startSwipePosition.x - _swipeThreshold))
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

        FutileMain.instance.Audio.PlaySound("Menu/slidein_22k");
        _currentlyMoving = true;
        PlayerPrefs.SetString("MultiplayerMoving", "true");

        NativeWrapper.HideLoading();
    }

    /// <summary>
    /// A hit on a tagged card stores the current _selectedItem, not the card that was hit, as the
    /// selection.
    /// </summary>
    bool CheckSelection(Vector2 touchPosition)
    {
        _ray = _curCamera.GetComponent<Camera>().ScreenPointToRay(touchPosition);

        if (Physics.Raycast(_ray, out _raycastHit))
        {
            if (_raycastHit.collider.gameObject.CompareTag(sortTag))
            {
                ItemSelected();
                return true;
            }
            return false;
        }
        return false;
    }

    public void ItemSelected()
    {
        PlayerPrefs.SetInt("MultiplayerGameSelected", _selectedItem);
    }

    void UpdatePosition(int index)
    {
        // With t = Time.deltaTime * _moveTime, each frame covers a fraction of the remaining
        // distance, so cards slow as they arrive.
        items[index].transform.position = Vector3.Slerp(items[index].transform.position, _lerpPoints[_currentHeadIndex + index], Time.deltaTime * _moveTime);
    }

    void LookAt(int index)
    {
        if (index == _selectedItem)
        {
            var rotation = Quaternion.LookRotation(target.transform.position - items[index].transform.position);
            items[index].transform.rotation = Quaternion.Slerp(items[index].transform.rotation, rotation, Time.deltaTime * _rotationTime);
        }
        else
        {
            var rotation = Quaternion.Euler(Vector3.zero);
            items[index].transform.rotation = Quaternion.Slerp(items[index].transform.rotation, rotation, Time.deltaTime * _rotationTime);
        }
    }

    private void UpdateHeadIndex()
    {
        // Both tests hold only when _itemSpacing.x is negative, and then mean the selected card is
        // within half a spacing of x = 0; a queued step is applied only then.
        if (items[_selectedItem].transform.position.x > (_itemSpacing.x * 0.5f))
        {
            if (items[_selectedItem].transform.position.x < -(_itemSpacing.x * 0.5f))
            {
                if (_currentlyMoving)
                {
                    UpdateCurrentHead();
                }
            }
        }
    }

    private void UpdateCurrentHead()
    {
        // A step at either end of the row uses up its queue entry without moving. Example: with 3
        // cards, head 2 and card 0 selected, a left step gives head 1 and card 1.
        if (_moveQueueLeft > 0)
        {
            if (_currentHeadIndex > 0)
            {
                _currentHeadIndex -= 1;
                _selectedItem += 1;
            }
            _moveQueueLeft -= 1;
        }
        else if (_moveQueueRight > 0)
        {
            if (_currentHeadIndex < (items.Length - 1))
            {
                _currentHeadIndex += 1;
                _selectedItem -= 1;
            }
            _moveQueueRight -= 1;
        }
        else
        {
            // Both queues are empty: movement ends and the settled selection is published.
            _currentlyMoving = false;
            PlayerPrefs.SetString("MultiplayerMoving", "false");

            PlayerPrefs.SetInt("MultiplayerGameSelected", _selectedItem);
        }
    }

    public void ResyncToObjects(string matchID)
    {
        DeleteObjects();

        items = Utilities.FindGameObjectsWithTagAndSortByName(sortTag);

        SetupItemSpacing();
        _lerpPoints = Utilities.SetupLerpPoints(items);

        for (int i = 0; i < _lerpPoints.Length; i++)
        {
            _lerpPoints[i] = _lerpPoints[i] + _offSet;
        }

        _currentHeadIndex = items.Length - 1;
        _selectedItem = 0;

        // Runs after the head reset, since it shifts _currentHeadIndex down from items.Length - 1.
        MoveToPreviousMatch(matchID);

        // As in Start: with no cards left, Update skips all work.
        _deleted = items.Length == 0;
    }

    public GameObject RetrieveObject()
    {
        // The stored index must lie within items; with no cards, the array access throws.
        int index = PlayerPrefs.GetInt("MultiplayerGameSelected");
        return items[index];
    }

    public void DeleteObjects()
    {
        // Set before destroying so Update stops touching the cards; items still holds the
        // destroyed references until the next resync.
        _deleted = true;
        for (int i = 0; i < items.Length; i++)
        {
            DestroyImmediate(items[i]);
        }
    }

    private void MoveToPreviousMatch(string matchID)
    {
        int item = 0;

        // "false" means no previous match and leaves card 0; if a gameID appears twice, the later
        // card wins.
        if (matchID != "false")
        {
            for (int i = 0; i < items.Length; i++)
            {
                if (items[i].GetComponent<GameIDScript>().gameID == matchID)
                {
                    item = i;
                }
            }
        }

        PlayerPrefs.SetInt("MultiplayerGameSelected", item);

        try
        {
            if (item > 0)
            {
                _selectedItem = item;
                // Keeps head + selected at items.Length - 1. Example: 4 cards and a match at index
                // 2 give head 1 with card 2 selected.
                _currentHeadIndex -= item;
            }
        }
        catch
        {
            _selectedItem = 0;
        }
    }
}
