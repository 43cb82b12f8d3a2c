/*
 * Watches the thrown ball on every physics step and reacts to three lane limits. If it leaves the
 * lane sideways before reaching the pins, it goes into the gutter. If it passes the pin line, its
 * rigidbody constraints are lifted. If it passes the pit line, the StopSound hook is called.
 * Subclasses supply sound and end-of-turn behaviour through the empty virtual hooks, which the pin
 * sound trigger's enter and exit events fire. Start stores the spawn pose, and ResetBall returns
 * the ball there and clears every per-throw flag.
 */
using UnityEngine;

public class BaseBowlingBallController : MonoBehaviour {

    private Vector3 _resetBowlingBallPosition;
    private float _gutterPosition;
    private float _inThePit;
    private float _beforeThePins;
    private float theX;
    private float theY;
    protected PinManager pinManager;

    protected virtual void CustomStart() { }
    protected virtual void CustomUpdate() { }
    protected virtual void EndTurn() { }
    protected virtual void PinSound() { }
    public virtual void PlayLaunch(){}
    protected virtual void StopSound() { }

    protected virtual void PlayGutter() { }

    public float _waitBeforeReset;

    private bool _isInGutter;
    public bool IsInGutter { get { return _isInGutter; } }

    private bool _forcesApplied;
	public bool ForcesApplied
	{
		get{return _forcesApplied;}
	}

    private bool _beforePins;
    private bool _hasEnteredPit;

    private float _pitCollisionRotation = 5;
    private float _pitCollisionSpeed = 10;


    // Use this for initialization
    void Awake()
    {
		// Needs an object tagged with the pin collection tag that carries a PinManager; otherwise
		// GetComponent is called on null and throws.
		pinManager = GameObject.FindGameObjectWithTag(Tags.pinCollection).GetComponent<PinManager>();
    }

    // Use this for initialization
    void Start()
    {
        CustomStart();

        // The ball travels toward negative z. So |x| above 24 means off the lane, z below -700
        // means past the pins, and z below -780 means in the pit.
        _gutterPosition = 24;
        _beforeThePins = -700;
        _inThePit = -780;

        // Taken after CustomStart, from wherever the transform sits at Start; every ResetBall
        // returns here.
        _resetBowlingBallPosition = transform.position;

        ResetBall();
    }

    void FixedUpdate()
    {
        // While paused no check runs, so all per-throw flags keep their values.
        if (GameState.instance.IsPaused)
            return;
        
        CheckIfInGutter();
        CheckIfBeforePins();
        CheckIfInPit();
    }

    void CheckIfInGutter()
    {
        if (GetComponent<Rigidbody>().position.x > _gutterPosition || GetComponent<Rigidbody>().position.x < -_gutterPosition)
        {
            // A gutter counts once per throw, and only while short of the pins and not in the pit.
            // For example, x = 25, z = -300 triggers; x = 25, z = -750 does not.
            if (GetComponent<Rigidbody>().position.z > _beforeThePins && !_isInGutter && !_hasEnteredPit)
            {
                PlayGutter();
                GetComponent<SplineInterpolator>().Reset();
                GetComponent<BowlingBallSplineController>().Straight();
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                // This replaces the assignment above, leaving only X frozen, so the ball keeps its
                // gutter line while the -3500 impulse drives it toward negative z.
                GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
                GetComponent<Rigidbody>().isKinematic = false;
                GetComponent<Rigidbody>().AddForce(Vector3.forward * -3500, ForceMode.Impulse);
                GameObject.FindGameObjectWithTag(Tags.pinCollection).GetComponent<PinManager>().Disable();

                _isInGutter = true;

                // GetInt returns 0 for a missing key, so the first gutter stores 1 in both the
                // lifetime and per-game counters.
                PlayerPrefs.SetInt("Number of Gutters", PlayerPrefs.GetInt("Number of Gutters") + 1);
                PlayerPrefs.SetInt("Game Gutters", PlayerPrefs.GetInt("Game Gutters") + 1);
            }
        }
    }

    void CheckIfBeforePins()
    {
        if (GetComponent<Rigidbody>().position.z < _beforeThePins && !_beforePins)
        {
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
            _beforePins = true;
        }
    }

    void CheckIfInPit()
    {
        if (GetComponent<Rigidbody>().position.z < _inThePit && !_hasEnteredPit)
        {
            // Once set, gutter detection stops as well until ResetBall.
            _hasEnteredPit = true;
            StopSound();
        }
    }

    public void ThrowBall()
	{
		// Holding W calls this every frame, so the flag makes only the first call count. No force
		// is applied here.
		if(_forcesApplied)
			return;

        _forcesApplied = true;
    }

	public void ResetBall()
	{
        GetComponent<Rigidbody>().isKinematic = false;
        transform.position = _resetBowlingBallPosition;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        _forcesApplied = false;
        _isInGutter = false;

        _beforePins = false;
        _hasEnteredPit = false;

        ((SwipeLine)FindObjectOfType(typeof(SwipeLine))).ResetSwipeLine();
    }

    void OnTriggerEnter(Collider collider)
    {
        // Any trigger whose name contains this text counts. Entering fires the pin hook and
        // leaving ends the turn.
        if (collider.GetComponent<Collider>().name.Contains("PinSoundTrigger"))
        {
            PinSound();
        }
    }

    void OnTriggerExit(Collider collider)
    {
        if (collider.GetComponent<Collider>().name.Contains("PinSoundTrigger"))
        {
            EndTurn();
        }
    }

    protected void SetBall()
    {
        ResetBall();
    }
}
