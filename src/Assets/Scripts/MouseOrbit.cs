using System;
using UnityEngine;

// Keeps the camera at its distance from the target, looking at it.
[Serializable]
public class MouseOrbit : MonoBehaviour
{
    public Transform target;

    public float distance;

    public MouseOrbit()
    {
        this.distance = 10f;
    }

    public virtual void LateUpdate()
    {
        if (this.target) {
            // Keeps the direction from the target and resets only the distance; if the camera sits
            // on the target, normalized is zero and it stays there.
            this.transform.position = this.target.position + (this.transform.position - this.target.position).normalized * this.distance;
            this.transform.LookAt(this.target);
        }
    }
}
