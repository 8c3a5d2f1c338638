using UnityEngine;

public class GestureRecognizer : MonoBehaviour
{
    // Component for mobile device touch control

    public enum SwipeDirection
    {
        Up,
        Down,
        Right,
        Left
    }

    bool swiping;
    bool eventSent;
    Vector2 lastPosition;

    // Swipe Event handler assigned from other objects to get notified about Swipe Gestures
    public event System.Action<SwipeDirection> Swipe;

    /// <summary>
    /// Sends at most one event per touch: eventSent stays set until every finger lifts.
    /// </summary>
    void Update()
    {
        // No Touch happened
        if (Input.touchCount == 0)
        {
            // Reset eventSent
            eventSent = false;
            return;
        }
        // Moving a Touch
        if (Input.touches[0].phase == TouchPhase.Moved)
        {
            // Direction of the current touch movement
            Vector2 Movement = Input.touches[0].deltaPosition.normalized;
            // Horizontal drags send nothing but still set eventSent, which blocks later events for
            // this touch.
            if (Swipe != null && !eventSent)
            {
                // Horizontal Movement
                if (Mathf.Abs(Movement.x) > Mathf.Abs(Movement.y))
                {
                    
                }
                // Vertical movement
                else
                {
                    if (Movement.y > 0)
                    {
                        Swipe(SwipeDirection.Up);
                    }
                    else
                    {
                        Swipe(SwipeDirection.Down);
                    }
                }
                eventSent = true;
            }
        }
        // Touch held still
        else if(Input.touches[0].phase == TouchPhase.Stationary)
        {
            if (Swipe != null && !eventSent)
            {
                // Touch is taking place on the right of the screen
                if (Input.touches[0].position.x > Screen.width / 2) Swipe(SwipeDirection.Right);
                // Touch is taking place on the left of the screen
                else Swipe(SwipeDirection.Left);
            }
            // Set even with no subscribers, so adding a handler mid-touch has no effect until
            // release.
            eventSent = true;
        }
    }
}
