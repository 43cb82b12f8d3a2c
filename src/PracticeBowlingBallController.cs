/*
 * Practice-mode ball that fills the base controller's overridable hooks with sounds and
 * end-of-turn handling. When a turn ends, it waits _waitBeforeReset seconds in a coroutine and
 * then hands control to PracticeGameController.FinishedBowl, which resets the ball and pins.
 */
using System.Collections;
using UnityEngine;

public class PracticeBowlingBallController : BaseBowlingBallController
{
    #region Private Variables

    private PracticeGameController gameController;

    #endregion

    #region Methods

    protected override void CustomStart ()
	{
        // This throws if no object has the game-controller tag or that object lacks a
        // PracticeGameController.
        gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<PracticeGameController>();
        FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_drop");
    }

    public override void PlayLaunch()
    {
        FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_roll_loop");
        FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_roll");
    }

    /// <summary>
    /// Empty override, so practice mode does nothing at this hook.
    /// </summary>
    protected override void StopSound() { }

    protected override void PlayGutter()
    {
        FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_gutter");
    }

    protected override void PinSound()
    {
        // The returned standing-pin count is discarded; only the pin-hit sound that
        // ScanPinsPracticse plays is used here.
        pinManager.ScanPinsPracticse();
    }

    protected override void EndTurn()
    {
        StartCoroutine(EndCurrentTurn());
    }

    private IEnumerator EndCurrentTurn()
    {
        yield return new WaitForSeconds(_waitBeforeReset);
        gameController.FinishedBowl();
    }

    #endregion
}
