using UnityEngine;

/// <summary>
/// A selection carousel (alleys, balls or store slots). A horizontal swipe that starts inside its
/// screen band moves the highlighted item one step and publishes it through PlayerPrefs: the
/// index under _highlightedKey and "true"/"false" under _movingKey (true while the items slide).
/// Once still on an unlocked item, that item becomes the one in use (_inUseKey, when set).
/// The unlocked items are kept under _unlockedKey as a PlayerPrefsX int array (1 = unlocked).
/// </summary>
public class ItemListHandler : MonoBehaviour
{
    //PlayerPrefs keys the pages read
    public string _highlightedKey;
    public string _movingKey;
    public string _inUseKey;
    public string _unlockedKey;

    public int _itemCount = 10;

    //Swipe control: pixels along x, and the band of the screen (fractions of its height from the
    //bottom) where the swipe must begin
    public float _swipeThreshold = 50;
    public float _touchAreaBottom = 0;
    public float _touchAreaTop = 1;

    //Item objects are this object's children, laid out _itemSpacing apart around the highlight
    public Vector3 _itemSpacing = new Vector3(10, 0, 0);
    public float _moveTime = 0.3f;

    private bool[] _unlocked;
    private int _highlighted;
    private float _moveTimer;
    private bool _moving;

    private bool _tracking;
    private Vector2 _startSwipePosition;

    void Awake()
    {
        LoadData();
    }

    void LoadData()
    {
        _unlocked = new bool[_itemCount];
        int[] saved = string.IsNullOrEmpty(_unlockedKey) ? null : PlayerPrefsX.GetIntArray(_unlockedKey);
        for (int i = 0; i < _itemCount; i++)
        {
            _unlocked[i] = saved != null && i < saved.Length && saved[i] == 1;
        }
        // The first item is always free.
        if (_itemCount > 0)
        {
            _unlocked[0] = true;
        }
    }

    void OnEnable()
    {
        if (_unlocked == null)
        {
            LoadData();
        }
        // Each time the list is shown it starts still, on the item in use (or the one last saved).
        _highlighted = Mathf.Clamp(PlayerPrefs.GetInt(string.IsNullOrEmpty(_inUseKey) ? _highlightedKey : _inUseKey), 0, _itemCount - 1);
        _moving = false;
        _tracking = false;
        PlayerPrefs.SetInt(_highlightedKey, _highlighted);
        PlayerPrefs.SetString(_movingKey, "false");

        for (int i = 0; i < _itemCount; i++)
        {
            ShowLock(i, !_unlocked[i]);
        }
        PlaceItems(1);
    }

    void Update()
    {
        SwipeInput();

        if (_moving)
        {
            _moveTimer += Time.deltaTime;
            if (_moveTimer >= _moveTime)
            {
                PlaceItems(1);
                Stopped();
            }
            else
            {
                PlaceItems(_moveTimer / _moveTime);
            }
        }
    }

    void SwipeInput()
    {
        if (Input.touchCount == 0 || PlayerPrefsX.GetBool("PurchaseWindowActive"))
        {
            return;
        }

        Touch touch = Input.touches[0];
        switch (touch.phase)
        {
            case TouchPhase.Began:
                float bandY = touch.position.y / Screen.height;
                _tracking = bandY >= _touchAreaBottom && bandY <= _touchAreaTop;
                _startSwipePosition = touch.position;
                break;
            case TouchPhase.Moved:
            case TouchPhase.Ended:
                if (_tracking)
                {
                    float dx = touch.position.x - _startSwipePosition.x;
                    float dy = touch.position.y - _startSwipePosition.y;
                    // One step a swipe: the content follows the finger, so a swipe to the left
                    // brings the next item in.
                    if (Mathf.Abs(dx) > _swipeThreshold && Mathf.Abs(dx) > Mathf.Abs(dy))
                    {
                        _tracking = false;
                        Step(dx < 0 ? 1 : -1);
                    }
                }
                if (touch.phase == TouchPhase.Ended)
                {
                    _tracking = false;
                }
                break;
            case TouchPhase.Canceled:
                _tracking = false;
                break;
        }
    }

    void Step(int direction)
    {
        int next = Mathf.Clamp(_highlighted + direction, 0, _itemCount - 1);
        if (next == _highlighted)
        {
            return;
        }

        _highlighted = next;
        _moveTimer = 0;
        _moving = true;
        PlayerPrefs.SetInt(_highlightedKey, _highlighted);
        PlayerPrefs.SetString(_movingKey, "true");
    }

    void Stopped()
    {
        _moving = false;
        PlayerPrefs.SetString(_movingKey, "false");

        if (!string.IsNullOrEmpty(_inUseKey) && UnlockedItem(_highlighted))
        {
            PlayerPrefs.SetInt(_inUseKey, _highlighted);
        }
    }

    void PlaceItems(float progress)
    {
        int count = Mathf.Min(transform.childCount, _itemCount);
        for (int i = 0; i < count; i++)
        {
            Transform item = transform.GetChild(i);
            Vector3 target = _itemSpacing * (i - _highlighted);
            item.localPosition = Vector3.Lerp(item.localPosition, target, progress);
        }
    }

    void ShowLock(int i, bool locked)
    {
        if (i < transform.childCount)
        {
            Transform lockMark = transform.GetChild(i).Find("Lock");
            if (lockMark != null)
            {
                lockMark.gameObject.SetActive(locked);
            }
        }
    }

    public bool UnlockedItem(int i)
    {
        if (_unlocked == null)
        {
            LoadData();
        }
        return i >= 0 && i < _unlocked.Length && _unlocked[i];
    }

    public void UnlockedItem(int i, bool value)
    {
        if (_unlocked == null)
        {
            LoadData();
        }
        if (i >= 0 && i < _unlocked.Length)
        {
            _unlocked[i] = value || i == 0;
        }
    }

    /// <summary>
    /// Shows item i as available: its lock mark (a child "Lock" of the item, if any) is hidden.
    /// </summary>
    public void SetToAvailable(int i)
    {
        ShowLock(i, false);
    }

    public void SaveData()
    {
        if (string.IsNullOrEmpty(_unlockedKey))
        {
            return;
        }

        int[] saved = new int[_itemCount];
        for (int i = 0; i < _itemCount; i++)
        {
            saved[i] = _unlocked[i] ? 1 : 0;
        }
        PlayerPrefsX.SetIntArray(_unlockedKey, saved);
    }
}
