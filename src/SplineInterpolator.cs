using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves its transform along a list of points at a constant speed, one step each Update; holds
/// still while the game is paused. While moving it owns the position, so any body velocity is
/// cleared each fixed step.
/// </summary>
public class SplineInterpolator : MonoBehaviour
{
    private List<Vector3> _points = new List<Vector3>();
    private int _nextPoint;
    private float _speed;
    private bool _isMoving;

    /// <summary>
    /// Starts at the first point and moves through the rest at speed units per second.
    /// </summary>
    public void MoveAlong(List<Vector3> points, float speed)
    {
        _points = new List<Vector3>(points);
        _speed = speed;
        _nextPoint = 1;
        _isMoving = _points.Count > 1 && speed > 0;

        if (_points.Count > 0)
        {
            transform.position = _points[0];
        }
    }

    /// <summary>
    /// Stops where the transform is and forgets the points.
    /// </summary>
    public void Reset()
    {
        _points.Clear();
        _nextPoint = 0;
        _isMoving = false;
    }

    void FixedUpdate()
    {
        if (_isMoving && GetComponent<Rigidbody>())
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
        }
    }

    void Update()
    {
        if (!_isMoving || GameState.instance.IsPaused)
            return;

        float distance = _speed * Time.deltaTime;
        Vector3 position = transform.position;

        // Spends this frame's distance over as many points as it reaches.
        while (distance > 0 && _nextPoint < _points.Count)
        {
            float toNext = Vector3.Distance(position, _points[_nextPoint]);

            if (toNext <= distance)
            {
                position = _points[_nextPoint];
                distance -= toNext;
                _nextPoint++;
            }
            else
            {
                position = Vector3.Lerp(position, _points[_nextPoint], distance / toNext);
                distance = 0;
            }
        }

        transform.position = position;

        if (_nextPoint >= _points.Count)
        {
            _isMoving = false;
        }
    }
}
