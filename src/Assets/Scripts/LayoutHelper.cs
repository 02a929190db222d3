using UnityEngine;

public class LayoutHelper
{
	// Maps the 1024x640 design area onto the screen's content area: full width, width/1.77778 high, centred vertically.
	public static Matrix4x4 PlacementMatrix()
	{
		float contentHeight = Screen.width / 1.77778f;
		float contentTop = (Screen.height - contentHeight) / 2;
		return Matrix4x4.TRS(new Vector3(0, contentTop, 0), Quaternion.identity, new Vector3(Screen.width / 1024f, contentHeight / 640, 1));
	}
}
