/*
 * Sets up a practice lane: it hides the ad, finds the ball and pin manager by tag, and records the
 * pins' starting positions. After each bowl, FinishedBowl resets the ball, stands the pins back up
 * at the end of the frame and shows the page again.
 */
using System.Collections;
using UnityEngine;

public class PracticeGameController : MonoBehaviour
{
    #region Fields

    public CameraController pinDeckCamera;

    public BaseBowlingBallController bowlingBallController;

    public PinManager pinManager;

    #endregion

    #region Methods

    // Use this for initialization
    private void Start ()
	{
	    NativeWrapper.HideAd();

        // Tag lookups overwrite any references assigned in the inspector.
        bowlingBallController = GameObject.FindGameObjectWithTag(Tags.bowlingBall).GetComponent<PracticeBowlingBallController>();
        pinManager = GameObject.FindGameObjectWithTag(Tags.pinCollection).GetComponent<PinManager>();

        // Must run before any RestandPins call, because restanding moves each pin back to the
        // initialPosition captured here.
        pinManager.SetupPins();
	}
    #endregion

    #region Public Methods

    public void FinishedBowl()
    {
        bowlingBallController.ResetBall();
        StartCoroutine(FinishedBowlingPins());
        FutileMain.instance.SetPageVisible(true);
    }

    #endregion

    #region Internal Methods

    private IEnumerator FinishedBowlingPins()
    {
        // Defers restanding to the end of the current frame instead of doing it inside
        // FinishedBowl.
        yield return new WaitForEndOfFrame();
        pinManager.RestandPins();
    }

    #endregion
}
