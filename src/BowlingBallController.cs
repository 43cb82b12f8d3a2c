/*
 * Fills in the base hooks for a real game. They play named sounds through FutileMain audio, and
 * entering the pin trigger scans the pins. Leaving that trigger waits _waitBeforeReset seconds and
 * then tells the tagged GameController the bowl is finished.
 */
using UnityEngine;
using System.Collections;

public class BowlingBallController : BaseBowlingBallController
{
    private GameController gameController;

    protected override void CustomStart()
    {
        gameController = GameObject.FindGameObjectWithTag(Tags.gameController).GetComponent<GameController>();
    }

    public override void PlayLaunch()
    {
		FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_roll_loop");
        FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_roll");
    }

    protected override void StopSound()
    {
    }

    protected override void PlayGutter()
    {
		FutileMain.instance.Audio.PlaySound("InGame/bowling_ball_gutter");
    }

    protected override void PinSound()
    {
		pinManager.ScanPins();
    }

    protected override void EndTurn()
    {
        // Each trigger exit starts its own coroutine, so two exits mean two FinishedBowl calls.
        StartCoroutine(EndCurrentTurn());
    }

    IEnumerator EndCurrentTurn()
    {
        yield return new WaitForSeconds(_waitBeforeReset);

        gameController.FinishedBowl();
    }
}
