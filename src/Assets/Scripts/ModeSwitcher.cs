/*
 * Shows a row of localized mode buttons in the lower half of the screen; clicking one loads its
 * level by name. Each frame, Update decides from UserStatus and the right mouse button whether the
 * row and the cursor are shown.
 */
using UnityEngine;

[System.Serializable]
public class ModeButton
{
	public string key;
	public Texture texture;
	public string levelName;
}

[System.Serializable]
public class ModeSwitcher : MonoBehaviour
{
	public ModeButton[] buttons;
	
	GUIStyle buttonStyle;
	bool isDisplayed;
	GUISkin tempSkin;
	
	public virtual void Start()
	{
		OnLanguageChanged();
	}
	
	public virtual void OnLanguageChanged()
	{
		tempSkin = Localizer.Skins["main"];
		buttonStyle = tempSkin.GetStyle("dock");
	}
	
	public virtual void Update()
	{
		// An idle mouse, help, the menu or a held right button hide the row. In that case the
		// cursor stays visible only for help or the menu.
		if (UserStatus.isMouseIdle || UserStatus.isHelpEnabled || UserStatus.isMenuDisplayed || Input.GetMouseButton(1))
		{
			isDisplayed = false;
			Screen.showCursor = UserStatus.isHelpEnabled || UserStatus.isMenuDisplayed;
		}
		else if (!UserStatus.hasBannerDisplayed)
		{
			isDisplayed = false;
			Screen.showCursor = true;
		}
		else
		{
			isDisplayed = true;
			Screen.showCursor = true;
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.depth = 0;
			
		if (isDisplayed)
		{
			GUI.color = Color.white;
		
			GUILayout.BeginVertical(GUILayout.Height(Screen.height));
			// Half the screen height of space comes first, which keeps the row in the lower half.
			GUILayout.Space(Screen.height / 2);
			GUILayout.FlexibleSpace();

			GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
			GUILayout.FlexibleSpace();

			foreach (ModeButton i in buttons)
				if (GUILayout.Button(new GUIContent(Localizer.Content["dockmodes"][i.key], i.texture), buttonStyle))
					Application.LoadLevel(i.levelName);

			GUILayout.FlexibleSpace();
			GUILayout.EndHorizontal();

			GUILayout.FlexibleSpace();
			GUILayout.EndVertical();
		}
	}
}
