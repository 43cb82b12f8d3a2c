using UnityEngine;

/// <summary>
/// The computer opponent of the survival ladder: the challenger's alley and ball, and its throws.
/// </summary>
public class AIPlayer : MonoBehaviour
{
	public string Alley;

	public string BowlingBallName;

	public void ThrowBall(Vector3 target, bool secondShot)
	{
	}
}
