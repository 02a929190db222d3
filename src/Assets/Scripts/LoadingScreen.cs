using UnityEngine;

[System.Serializable]
public class LoadingDisplay
{
	public DisplayType type;
	
	public Texture2D banner;
	public string tagline;
	public string copyright;
}

[System.Serializable]
public class LoadingScreen : MonoBehaviour
{
	public DisplayType displayType;
	public LoadingDisplay[] displays;
	
	GUISkin tempSkin;
	GUIStyle taglineStyle;
	GUIStyle subtitleStyle;
	LoadingDisplay currentDisplay;
	
	public virtual void Awake()
	{
		// Takes the first display with a matching type; with no match, currentDisplay stays null.
		foreach (LoadingDisplay i in displays)
		{
			if (i.type == displayType)
			{
				currentDisplay = i;
				return;
			}
		}
	}
	
	public virtual void Start()
	{
		OnLanguageChanged();
	}
	
	public virtual void OnLanguageChanged()
	{
		tempSkin = Localizer.Skins["main"];
		taglineStyle = tempSkin.GetStyle("LoadingTagline");
		
		// The subtitle style is loaded only for languages other than English.
		if (Localizer.appLanguage != Localizer.Language.English)
			subtitleStyle = tempSkin.GetStyle("loadingsubtitle");
	}
	
	public virtual void OnGUI()
	{
		GUI.color = Color.white;
		
		GUILayout.BeginVertical(GUILayout.Height(Screen.height));
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal(GUILayout.Width(currentDisplay.banner.width));
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginVertical();
		GUILayout.Label(currentDisplay.banner);
		GUILayout.EndVertical();
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.Space(55);
		
		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
		GUILayout.FlexibleSpace();
		GUILayout.Label(Localizer.Content["loading"]["tagline"], taglineStyle);
		GUILayout.FlexibleSpace();
		GUILayout.EndHorizontal();
		
		GUILayout.FlexibleSpace();
		
		GUILayout.BeginHorizontal();
		GUILayout.FlexibleSpace();
		GUILayout.Label(currentDisplay.copyright, taglineStyle);
		GUILayout.Space(30);
		GUILayout.EndHorizontal();
		
		GUILayout.Space(10);
		GUILayout.EndVertical();
	}
}
