/*
 * Loads the texts of one language from a resource of bracketed section headers and key=value
 * lines, and keeps them with the two GUI skins in static fields. The first read of any property
 * loads the language stored in PlayerPrefs, or English when none is stored. SetLanguage stores the
 * choice and ResetLanguage deletes it; both then reread the texts and broadcast OnLanguageChanged
 * to every object.
 */
using UnityEngine;
using System.Collections.Generic;

// The texts of the chosen language, from Resources/Localization/<code>, and the GUI skins.
public class Localizer
{
	public enum Language { English, Japanese, ChineseSimplified, ChineseTraditional, Korean }

	/// <summary>
	/// Indexed by the enum's value, so its order must follow Language: Korean, value 4, reads ko.
	/// </summary>
	static string[] codes = { "en", "jp", "zh-cn", "zh-tw", "ko" };
	static Language language;
	static Dictionary<string, Dictionary<string, string>> content;
	static Dictionary<string, GUISkin> skins;

	public static Language appLanguage { get { Load(); return language; } }
	public static Dictionary<string, Dictionary<string, string>> Content { get { Load(); return content; } }
	public static Dictionary<string, GUISkin> Skins { get { Load(); return skins; } }

	public static void SetLanguage(Language lang)
	{
		PlayerPrefs.SetInt("language", (int)lang);
		ChangeLanguage(lang);
	}

	public static void ResetLanguage()
	{
		PlayerPrefs.DeleteKey("language");
		ChangeLanguage(Language.English);
	}

	static void ChangeLanguage(Language lang)
	{
		Read(lang);
		GameHelper.SendMessageToAll("OnLanguageChanged", null, SendMessageOptions.DontRequireReceiver);
	}

	static void Load()
	{
		if (content == null) Read((Language)PlayerPrefs.GetInt("language", 0));
	}

	static void Read(Language lang)
	{
		TextAsset file = (TextAsset)Resources.Load("Localization/" + codes[(int)lang], typeof(TextAsset));
		content = new Dictionary<string, Dictionary<string, string>>();
		Dictionary<string, string> section = null;
		foreach (string line in file.text.Split('\n'))
		{
			string text = line.Trim();
			// A line starting with [ opens a section named by the text inside the brackets;
			// everything after the first = of a key line is its value, so a value may itself hold
			// =.
			if (text.StartsWith("["))
				content[text.Trim('[', ']')] = section = new Dictionary<string, string>();
			else if (text.Contains("="))
				section[text.Substring(0, text.IndexOf('='))] = text.Substring(text.IndexOf('=') + 1);
		}
		skins = new Dictionary<string, GUISkin>();
		skins["main"] = (GUISkin)Resources.Load("Skins/main", typeof(GUISkin));
		skins["thinkgear"] = (GUISkin)Resources.Load("Skins/thinkgear", typeof(GUISkin));
		language = lang;
	}
}
