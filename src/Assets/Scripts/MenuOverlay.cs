/*
 * Tints the whole screen with the overlay texture at GUI depth 1 while UserStatus.isMenuDisplayed
 * is true.
 */
using UnityEngine;

[System.Serializable]
public class MenuOverlay : MonoBehaviour
{
	public Texture2D overlay;
	public Color overlayColor;
	
	public virtual void OnGUI()
	{
		GUI.depth = 1;
		
		if (UserStatus.isMenuDisplayed)
		{
			GUI.color = overlayColor;	
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlay);
		}
	}
}
