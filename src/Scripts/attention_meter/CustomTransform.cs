using UnityEngine;

[System.Serializable]
public class CustomTransform
{
	// The point at t of the cubic Bezier curve from p0 to p1 with the control points c0 and c1.
	public static Vector3 Bezier(Vector3 p0, Vector3 c0, Vector3 c1, Vector3 p1, float t)
	{
		var u = 1 - t;
		return u*u*u*p0 + 3*u*u*t*c0 + 3*u*t*t*c1 + t*t*t*p1;
	}

	// v turned by angle radians about the z axis.
	public static Vector3 Rotate(float angle, Vector3 v)
	{
		var cos = Mathf.Cos(angle);
		var sin = Mathf.Sin(angle);
		return new Vector3(v.x*cos - v.y*sin, v.x*sin + v.y*cos, v.z);
	}
}
