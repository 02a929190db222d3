/*
 * OnGUI stamps the time whenever the GUI mouse position changes. Update sets
 * UserStatus.isMouseIdle once no change has been seen for timeBeforeIdle seconds, 2.5 by default.
 */
using System;
using UnityEngine;

[Serializable]
public class MouseIdleTracker : MonoBehaviour
{
    public float timeBeforeIdle;

    public Vector3 lastMousePosition;

    public float lastMouseMoveTime;

    public MouseIdleTracker()
    {
        this.timeBeforeIdle = 2.5f;
    }

    public virtual void Update()
    {
        if (Time.time > this.lastMouseMoveTime + this.timeBeforeIdle) {
            UserStatus.isMouseIdle = true;
        }
        else {
            UserStatus.isMouseIdle = false;
        }
    }

    public virtual void OnGUI()
    {
        Vector2 mousePosition = Event.current.mousePosition;
        // The stored Vector3 has z of zero, so only x and y take part in the comparison.
        if (mousePosition != (Vector2)this.lastMousePosition) {
            this.lastMouseMoveTime = Time.time;
        }
        this.lastMousePosition = mousePosition;
    }
}
