using System.Collections;
using UnityEngine;

/// <summary>
/// The computer opponent of the survival ladder: the challenger's alley and ball, and its throws.
/// The challenger is the one at the saved survival level of the saved ordering; its averageScore
/// at the saved difficulty sets how true its aim is.
/// </summary>
public class AIPlayer : MonoBehaviour
{
	public string Alley;

	public string BowlingBallName;

	/// <summary>
	/// The widest aim error, in degrees of swipe angle, of a challenger averaging nothing; it
	/// shrinks in step with the average and is gone at a perfect 300.
	/// </summary>
	private const float _maxAimError = 20f;
	private const float _perfectScore = 300f;

	/// <summary>
	/// A pause before the drag, the time the drag takes, and how far a dragged ball may go from
	/// the lane's middle (the player's drag clamp).
	/// </summary>
	private const float _thinkTime = 0.5f;
	private const float _dragTime = 0.5f;
	private const float _dragClampX = 19f;

	private int _averageScore;

	void Awake()
	{
		string[] ordering = PlayerPrefsX.GetStringArray(SaveDataTags.survivalOrdering);
		TinyJSON.Variant profile = ActionBowling.Utilities.PlayerProfile(ordering[PlayerPrefs.GetInt(SaveDataTags.survivialModeLevel)]);

		Alley = (string)profile[JSONKeys.favouriteAlley];
		BowlingBallName = (string)profile[JSONKeys.ballOfChoice];

		TinyJSON.Variant averages = profile[JSONKeys.averageScore];
		int difficulty = Mathf.Clamp(PlayerPrefs.GetInt(SaveDataTags.survivalDifficulty), 0, averages.Count - 1);
		_averageScore = (int)averages[difficulty];
	}

	/// <summary>
	/// Drags the ball across the lane in line with the target pin, then throws it as a player's
	/// swipe does, at an angle off straight that is wider the lower the challenger's average.
	/// A second shot (at the pins left standing) is aimed with half that error.
	/// </summary>
	public void ThrowBall(Vector3 target, bool secondShot)
	{
		float maxError = _maxAimError * (1f - Mathf.Clamp01(_averageScore / _perfectScore));
		if (secondShot)
		{
			maxError *= 0.5f;
		}

		StartCoroutine(DragAndThrow(target, Random.Range(-maxError, maxError)));
	}

	private IEnumerator DragAndThrow(Vector3 target, float angle)
	{
		GameObject ball = GameObject.FindGameObjectWithTag(Tags.bowlingBall);
		BaseBowlingBallController ballController = ball.GetComponent<BaseBowlingBallController>();
		BaseBallDragging ballDragging = ball.GetComponent<BaseBallDragging>();

		yield return new WaitForSeconds(_thinkTime);

		// The player's drag eases the ball toward the last touch; it is held off while the
		// computer moves the ball itself.
		ballDragging.DisableDrag = true;

		float startX = ball.transform.position.x;
		float targetX = Mathf.Clamp(target.x, -_dragClampX, _dragClampX);
		float dragged = 0;

		while (dragged < _dragTime)
		{
			yield return null;

			if (GameState.instance.IsPaused)
				continue;

			if (ballController.ForcesApplied)
				break;

			dragged += Time.deltaTime;
			Vector3 position = ball.transform.position;
			ball.transform.position = new Vector3(Mathf.Lerp(startX, targetX, dragged / _dragTime), position.y, position.z);
		}

		while (GameState.instance.IsPaused)
		{
			yield return null;
		}

		if (!ballController.ForcesApplied)
		{
			ballController.ThrowBall();
			ball.GetComponent<BowlingBallSplineController>().ThrowAngle(angle);
		}

		ballDragging.DisableDrag = false;
	}
}
