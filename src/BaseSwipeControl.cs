/*
 * Turns the first touch into a throw. Touching down sets the start point and the swipe line. While
 * moving, the start keeps following the finger until it has risen at least _minThrowAmount pixels.
 * On release, a long enough upward swipe made while the ball could move throws it at an angle
 * taken from the start and end points. Holding W throws straight while the current page is
 * visible. The DisableDrag flag on the shared BaseBallDragging is switched so that a throw swipe
 * is told apart from a drag.
 */
using UnityEngine;

public class BaseSwipeControl : MonoBehaviour
{
    /// <summary>
    /// An upward swipe (positive y) has sign 1, and only that direction throws.
    /// </summary>
    const int _throwDownLane = 1;
    /// <summary>
    /// Shifts the atan2 result so a straight upward swipe comes out as 0 degrees.
    /// </summary>
    const int _rotationCorrection = 180;

    public GameObject _swipeLinePrefab;

    private GameObject _swipeLine;
    private BaseBowlingBallController _ballController;
	protected BaseBallDragging _ballDragging;
    private BowlingBallSplineController _bowlingBallSplineController;

    private Vector2 _startTouchPosition;
    private int _minThrowAmount;

	private float _xDifferenceInThrow;

    private bool _throwViaKey;

    private bool _canThrow;

    void Awake()
    {
        // Created once and reused for every swipe.
        _swipeLine = (GameObject)Instantiate(_swipeLinePrefab);
        _ballController = GetComponent<BaseBowlingBallController>();
        _bowlingBallSplineController = GetComponent<BowlingBallSplineController>();
    }

    // Use this for initialization
    void Start()
    {
        // Minimum upward travel in pixels: 15 normally, 30 when dragging locks Y above the ball.
        if (!GetComponent<BaseBallDragging>()._lockYWhenAboveBall)
        {
            _minThrowAmount = 15;
        }
        else
        {
            _minThrowAmount = 30;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (GameState.instance.IsPaused || !GameState.instance.ControlsEnabled)
            return;


        if (Input.GetKey(KeyCode.W) && FutileMain.instance.currentPage.isVisible)
        {
            _ballController.ThrowBall();
            // An angle of 0 sends the ball straight down the lane.
            _bowlingBallSplineController.ThrowAngle(0.0f);
        }

        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
		
		 	// Measured from the last anchor, so a positive value means the finger moved up the
		 	// screen.
		 	float differenceInThrow = touch.position.y - _startTouchPosition.y;

            switch (touch.phase)
            {
                case TouchPhase.Began:
				
                    GetComponent<BaseBallDragging>().DisableDrag = false;

                    SetupTouch(touch.position);

                    break;
                case TouchPhase.Moved:

				// Below the threshold the anchor follows the finger. For example, a start at y =
				// 100 moving to y = 110 (10 < 15) re-anchors at 110.
				if(differenceInThrow < _minThrowAmount)
				{
					SetupTouch(touch.position);
				}
				else if(Mathf.Sign(touch.position.y - _startTouchPosition.y) == _throwDownLane && !GetComponent<BaseBallDragging>()._lockYWhenAboveBall)
				{
					// Past the threshold going up, with Y unlocked, dragging is switched off so
					// the gesture acts as a throw.
					GetComponent<BaseBallDragging>().DisableDrag = true;
				}

				if(GetComponent<BaseBallDragging>().CanMove)
				{
					// This stays latched until release, even if the ball later stops being
					// movable.
					_canThrow = true;
				}

                    break;
                case TouchPhase.Stationary:
                    break;
                case TouchPhase.Ended:
                    if (_canThrow)
                    {
                        if (differenceInThrow > _minThrowAmount)
                        {
                            // For example, a start of (200,100) and an end of (200,140) gives 40 >
                            // 15 with sign 1, so the ball is thrown.
                            if (Mathf.Sign(touch.position.y - _startTouchPosition.y) == _throwDownLane)
                            {
                                double angle = WorkOutAngle(_startTouchPosition, touch.position);

                                _ballController.ThrowBall();
                                _bowlingBallSplineController.ThrowAngle((float)angle);
                                _swipeLine.GetComponent<SwipeLine>().EndPoint(touch.position, (float)angle);
                            }
                        }

                        // Cleared only when a throw was possible; otherwise the old anchor carries
                        // into the next touch.
                        _startTouchPosition = Vector2.zero;
                        _canThrow = false;
					}
                    break;
            }
        }
    }

    double WorkOutAngle(Vector2 startPosition, Vector2 currentPosition)
    {
        // The end points minus... start minus end, in degrees. An up-right swipe from (200,100) to
        // (240,140) gives atan2(-40,-40) = -135, and adding 180 gives 45, so positive means
        // rightward.
        double initialAngle = Mathf.Atan2(startPosition.x - currentPosition.x, startPosition.y - currentPosition.y) * Mathf.Rad2Deg;
        double angle;

        if (initialAngle > 0)
            angle = initialAngle - _rotationCorrection;
        else
            angle = initialAngle + _rotationCorrection;


        return angle;
    }

    private void SetupTouch(Vector2 touchPosition)
    {
        _startTouchPosition = touchPosition;
        _swipeLine.GetComponent<SwipeLine>().StartPoint(touchPosition);
		// With Y locked, the drag state set in Update is left as it is.
		if(!GetComponent<BaseBallDragging>()._lockYWhenAboveBall)
		{
        	GetComponent<BaseBallDragging>().DisableDrag = false;
		}
    }
}
