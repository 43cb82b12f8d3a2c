using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the ball's path down the lane from where it was dragged and hands it to the
/// SplineInterpolator: past the pins, over the pit edge and down into the pit.
/// </summary>
public class BowlingBallSplineController : MonoBehaviour
{
    /// <summary>
    /// Lane positions along z (the ball travels toward negative z): the pins start at -700 and
    /// the pit at -780 (as BaseBowlingBallController reads them); the path runs level to the pit
    /// edge, then drops into the pit and ends at its back.
    /// </summary>
    public float _pinsZ = -700;
    public float _pitEdgeZ = -800;
    public float _pitEndZ = -900;
    public float _pitDrop = 30;

    /// <summary>
    /// Sideways bend at the pins, in lane units, of a swipe 90 degrees off straight. A swipe to
    /// the right of the screen (positive angle) bends toward negative x: the start camera looks
    /// down the lane along negative z, so its right is negative x.
    /// </summary>
    public float _curveAmount = 80;

    public float _speed = 400;

    /// <summary>
    /// Points between the ball and the pins; the bend grows with the square of the distance
    /// travelled, so the ball leaves straight and hooks late.
    /// </summary>
    private const int _curveSteps = 10;

    private BaseBowlingBallController _ballController;
    private SplineInterpolator _splineInterpolator;
    private bool _thrown;

    void Awake()
    {
        _ballController = GetComponent<BaseBowlingBallController>();
        _splineInterpolator = GetComponent<SplineInterpolator>();
    }

    // After Update and the coroutines, so a ball reset anywhere in the frame is seen before the
    // next throw.
    void LateUpdate()
    {
        // The ball controller clears its forces when the ball is reset: the path ends there and
        // a new throw is allowed.
        if (_thrown && !_ballController.ForcesApplied)
        {
            _thrown = false;
            _splineInterpolator.Reset();
        }
    }

    /// <summary>
    /// Throws the ball at the swipe's angle in degrees (0 straight down the lane, about -90 to 90).
    /// Ignored until the ball has been reset after the last throw.
    /// </summary>
    public void ThrowAngle(float angle)
    {
        if (_thrown)
            return;

        _ballController.ThrowBall();
        _ballController.PlayLaunch();

        Vector3 start = transform.position;
        float bend = -Mathf.Sin(angle * Mathf.Deg2Rad) * _curveAmount;
        float laneLength = start.z - _pinsZ;
        List<Vector3> points = new List<Vector3>();

        if (laneLength > 0)
        {
            for (int i = 0; i <= _curveSteps; i++)
            {
                float travelled = (float)i / _curveSteps;
                points.Add(new Vector3(start.x + bend * travelled * travelled, start.y, start.z - laneLength * travelled));
            }

            // Past the pins the ball goes on in the direction it had there.
            float sidewaysPerUnit = 2 * bend / laneLength;
            Vector3 atPins = points[points.Count - 1];
            points.Add(new Vector3(atPins.x + sidewaysPerUnit * (_pinsZ - _pitEdgeZ), start.y, _pitEdgeZ));
            points.Add(new Vector3(atPins.x + sidewaysPerUnit * (_pinsZ - _pitEndZ), start.y - _pitDrop, _pitEndZ));
        }
        else
        {
            points.Add(start);
            points.Add(new Vector3(start.x, start.y - _pitDrop, _pitEndZ));
        }

        Move(points);
    }

    /// <summary>
    /// Sends the ball straight on from where it is into the pit (used once the ball is in the
    /// gutter).
    /// </summary>
    public void Straight()
    {
        Vector3 start = transform.position;
        List<Vector3> points = new List<Vector3>();

        points.Add(start);
        if (start.z > _pitEdgeZ)
        {
            points.Add(new Vector3(start.x, start.y, _pitEdgeZ));
        }
        points.Add(new Vector3(start.x, start.y - _pitDrop, _pitEndZ));

        Move(points);
    }

    private void Move(List<Vector3> points)
    {
        _thrown = true;
        _splineInterpolator.MoveAlong(points, _speed);
    }
}
