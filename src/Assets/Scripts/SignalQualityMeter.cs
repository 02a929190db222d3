/*
 * Shows the headset connection panel at the top right. While disconnected, it offers a demo-mode
 * toggle and a connect button that broadcast OnRequestConnect; while connected, it shows a signal
 * quality label and image unless the data is demo data. UpdateMeter maps the DataController's
 * poor-signal value to an image index once a second, and the OnHeadsetConnected and
 * OnHeadsetDisconnected messages switch the state.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SignalQualityMeter : MonoBehaviour
{
	public Texture[] signalTextures;
	public float rescanInterval = 5f;
	
	DataController thinkGearData;
	/// <summary>
	/// Index into signalTextures from 0 to 5, so the array needs at least six images.
	/// </summary>
	int signalTextureIndex = 5;
	string portName = string.Empty;
	bool enableDemoMode;
	int elementHeight = 25;
	string initialPortName = string.Empty;
	string configByte = "02";
	
	GUISkin guiSkin;
	GUIStyle buttonStyle;
	State state = State.Disconnected;
	
	public virtual void Awake()
	{
		// The meter survives level loads. A GameObject named "ThinkGear" with a DataController
		// must exist when Awake runs.
		DontDestroyOnLoad(this);
		thinkGearData = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
		InvokeRepeating("UpdateMeter", 0, 1);
	}
	
	public virtual void Start()
	{
		OnLanguageChanged();
		
		if (thinkGearData.IsHeadsetInitialized) state = State.Connected;
		// Requests a connection right away, with demo mode off because enableDemoMode starts
		// false.
		GameHelper.SendMessageToAll("OnRequestConnect", enableDemoMode, SendMessageOptions.DontRequireReceiver);

	    guiSkin = Localizer.Skins["thinkgear"];
		buttonStyle = Localizer.Skins["main"].GetStyle("langbutton");
	}
	
	public virtual void UpdateMeter()
	{
		// Index 0 marks no headset or a headset off the head.
		if (!thinkGearData.IsHeadsetInitialized || thinkGearData.IsOffHead)
		{
			signalTextureIndex = 0;
			return;
		}
		
		float PQ = thinkGearData.headsetData.poorSignalValue;

		// A higher poorSignalValue gives fewer bars: for example, 60 falls in 51 to 78 and gives
		// index 3, and 107 or more gives 1.
		if (PQ < 25)
			signalTextureIndex = 5;
		else if (PQ >= 25 && PQ < 51)
			signalTextureIndex = 4;
		else if (PQ >= 51 && PQ < 78)
			signalTextureIndex = 3;
		else if (PQ >= 78 && PQ < 107)
			signalTextureIndex = 2;
		else if (PQ >= 107)
			signalTextureIndex = 1;
	}
	
	public virtual void OnGUI()
	{
		GUI.skin = guiSkin;
		GUI.depth = 5;
		
		GUILayout.BeginHorizontal(GUILayout.Width(Screen.width));
		GUILayout.FlexibleSpace();
		
		switch (state)
		{
			case State.Disconnected:
				if (UserStatus.isAdvancedModeEnabled)
				{
					GUILayout.BeginVertical(GUILayout.Height(elementHeight));
					GUILayout.Space(6);
					
					GUILayout.BeginHorizontal();
					GUILayout.Space(5);
					
					GUILayout.EndHorizontal();
					GUILayout.EndVertical();
				}
				
				GUILayout.BeginVertical(GUILayout.Height(elementHeight));
				
				GUILayout.FlexibleSpace();
				
				// The toggle and the button use fixed pixel rects measured from the right edge,
				// outside the layout groups around them.
				enableDemoMode = GUI.Toggle(new Rect(Screen.width - 120, 3, 100, 40),
											enableDemoMode, " " + Localizer.Content["connectionpanel"]["edemomode"]);
				
				GUILayout.Space(3);
				GUILayout.EndVertical();
				
				GUILayout.BeginVertical(GUILayout.Height(elementHeight));
				GUILayout.FlexibleSpace();
				
				if (GUI.Button(new Rect(Screen.width - 100, 35, 90, 36), Localizer.Content["connectionpanel"]["connect"]))
					GameHelper.SendMessageToAll("OnRequestConnect", enableDemoMode, SendMessageOptions.DontRequireReceiver);

				GUILayout.EndVertical();
				break;
			
			// In demo mode only the trailing spacer group is drawn.
			case State.Connected:
				if (!thinkGearData.IsDemo)
				{
					GUILayout.BeginVertical(GUILayout.Height(elementHeight));
				
					GUILayout.FlexibleSpace();
					GUILayout.Label(Localizer.Content["connectionpanel"]["wavequality"]);
				
					GUILayout.EndVertical();
					GUILayout.BeginVertical();
				
					GUILayout.Space(-4);
					GUILayout.Label(signalTextures[signalTextureIndex]);
				
					GUILayout.EndVertical();
				}
				
				GUILayout.BeginVertical(GUILayout.Height(elementHeight));
				GUILayout.FlexibleSpace();
				
				GUILayout.EndVertical();
				break;
		}
		
		GUILayout.Space(20);
		GUILayout.EndHorizontal();
	}
	
	public virtual void OnLanguageChanged()
	{
		guiSkin = Localizer.Skins["thinkgear"];
	}
	
	public virtual void OnHeadsetConnected()
	{
		state = State.Connected;
	}
	
	public virtual void OnHeadsetDisconnected()
	{
		state = State.Disconnected;
	}
}
