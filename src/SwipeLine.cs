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

    public void ResetSwipeLine()
    {
        _startPoint = Vector2.zero;
        _endPoint = Vector2.zero;
        _angle = 0;
    }

    public void StartPoint(Vector2 startPoint)
    {
        _startPoint = startPoint;
    }

    public void EndPoint(Vector2 endPoint, float angle)
    {
        _endPoint = endPoint;
        _angle = angle;
    }
}
