/*
 * Base class for OnGUI menus drawn on a 640 by 960 design canvas that is scaled uniformly to the
 * screen. Start works out the scale, widens the canvas along the axis with spare screen, then
 * calls CustomStart. Update eases _currentPosition between _originPosition and the centred button
 * position before calling CustomUpdate. OnGUI sets the scale matrix and skin before CustomOnGUI.
 */
using System.Net.NetworkInformation;
using Boomlagoon.JSON;
using UnityEngine;

public class NewBaseMenu : MonoBehaviour
{
    public GameObject _backMenuPrefab;
    private GameObject _backMenu;

    protected float _currentPosition;
    protected float _previousPosition;
    protected float _buttonWidth = 397;
    protected float _buttonHeight = 77;

    protected float _screenWidth = 640;
    protected float _screenHeight = 960;
    protected float _actualScreenWidth = Screen.width;
    protected float _actualScreenHeight = Screen.height;

    protected float _newContextWidth;
    protected float _newContextHeight;

    protected float _originPosition;
    protected Mode _currentMode;
    protected float _animationTime;

    public GUISkin _menuButtons;

    protected float _moveTime;

    protected float _initalYPosition;

    private float _guiRatioX;
    private float _guiRatioY;

    private Vector3 _scaleVectorRatio;

    protected enum Mode
    {
        MoveIn,
        Stationary,
        MoveOut
    }

    void Start()
    {
        _guiRatioY = _actualScreenHeight / _screenHeight;
        _guiRatioX = _actualScreenWidth / _screenWidth;

        // The smaller ratio is used so the whole 640 by 960 canvas fits on screen.
        if (_guiRatioY < _guiRatioX)
        {
            _scaleVectorRatio = new Vector3(_guiRatioY, _guiRatioY, 1);
        }
        else
        {
            _scaleVectorRatio = new Vector3(_guiRatioX, _guiRatioX, 1);
        }

        //Setup screen ratios
        _newContextWidth = 640;
        _newContextHeight = 960;

        // Widens the canvas by the share of screen the scaled canvas leaves empty. Example: at
        // 1536 by 2048 the canvas scales to 1365 pixels wide, 88.9% of the screen, so 71 units are
        // added, giving 711.
        if (_guiRatioY < _guiRatioX)
        {
            float scaledWidth = _newContextWidth * _guiRatioY;
            float xPercentageOfScreen = scaledWidth / _actualScreenWidth;
            float percentageOfScreenLeft = 1.0f - xPercentageOfScreen;
            float addThisWidth = 640 * percentageOfScreenLeft;
            _newContextWidth = _newContextWidth + addThisWidth;
        }
        else if (_guiRatioX < _guiRatioY)
        {
            float scaledHeight = _newContextHeight * _guiRatioX;
            float yPercentageOfScreen = scaledHeight / _actualScreenHeight;
            float percentageOfScreenLeft = 1.0f - yPercentageOfScreen;
            float addThisHeight = 960 * percentageOfScreenLeft;
            _newContextHeight = _newContextHeight + addThisHeight;
        }

        _currentMode = Mode.MoveIn;
        // A fixed step per frame, not per second: t reaches 1 after 11 frames (1.089), and
        // SmoothStep clamps it there.
        _moveTime = 0.099f;

        _initalYPosition = _newContextHeight * 0.55f;

        CustomStart();
    }

    void Update()
    {
        switch (_currentMode)
        {
            case Mode.MoveIn:
                _animationTime += _moveTime;
                // The target x centres a button; at width 640 it is 320 - 198.5 = 121.5.
                _currentPosition = Mathf.SmoothStep(_originPosition, (_newContextWidth * 0.5f) - (_buttonWidth * 0.5f), _animationTime);
                break;
            case Mode.Stationary:
                _animationTime = 0;
                break;
            case Mode.MoveOut:
                _animationTime += _moveTime;
                _currentPosition = Mathf.SmoothStep((_newContextWidth * 0.5f) - (_buttonWidth * 0.5f), _originPosition, _animationTime);
                break;
            default:
                break;
        }

        CheckIfSwitchToStationary();
        CustomUpdate();
    }

    void OnGUI()
    {
        // A zero-degree rotation is the identity, so the matrix only scales drawing by
        // _scaleVectorRatio.
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.AngleAxis(0, new Vector3(0, 1, 0)), _scaleVectorRatio);
        GUI.skin = _menuButtons;

        CustomOnGUI();
    }

    protected virtual void CustomStart()
    {
    }

    protected virtual void CustomUpdate()
    {
    }

    protected virtual void CustomOnGUI()
    {
    }

    private void CheckIfSwitchToStationary()
    {
        // Once the eased position stops changing between frames, as after t clamps at 1, the menu
        // goes Stationary.
        if (_currentPosition == _previousPosition)
        {
            _currentMode = Mode.Stationary;
        }
        _previousPosition = _currentPosition;
    }

    /// <summary>
    /// Must run before SetupBackMenuDetails, which sends its messages to _backMenu.
    /// </summary>
    protected void SetupBackMenu()
    {
        _backMenu = (GameObject)Instantiate(_backMenuPrefab);
        _backMenu.transform.parent = transform;
    }

    protected void SetupBackMenuDetails(string backMenuName,int goBackToMenu)
    {
        _backMenu.SendMessage("SetupBackMenuName", backMenuName);
        _backMenu.SendMessage("SetupBackMenuGoBack", goBackToMenu);
    }
}
