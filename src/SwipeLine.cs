using UnityEngine;

/// <summary>
/// The line of the player's swipe: where it began, where it ended and the angle it gave. Only
/// recorded here; drawing it is the renderer's part.
/// </summary>
public class SwipeLine : MonoBehaviour
{
    private Vector2 _startPoint;
    private Vector2 _endPoint;
    private float _angle;
    private bool _hasStart;
    private bool _hasEnd;

    public Vector2 StartPosition { get { return _startPoint; } }
    public Vector2 EndPosition { get { return _endPoint; } }
    public float Angle { get { return _angle; } }
    public bool HasStart { get { return _hasStart; } }
    public bool HasEnd { get { return _hasEnd; } }

    public void ResetSwipeLine()
    {
        _startPoint = Vector2.zero;
        _endPoint = Vector2.zero;
        _angle = 0;
        _hasStart = false;
        _hasEnd = false;
    }

    /// <summary>
    /// A new start drops the end of the previous swipe.
    /// </summary>
    public void StartPoint(Vector2 startPoint)
    {
        _startPoint = startPoint;
        _hasStart = true;
        _hasEnd = false;
    }

    public void EndPoint(Vector2 endPoint, float angle)
    {
        _endPoint = endPoint;
        _angle = angle;
        _hasEnd = true;
    }
}
