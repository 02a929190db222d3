using UnityEngine;
using System.Reflection;

// Lists the headset's current values on screen while "Show data" is on.
[System.Serializable]
public class DebugOutput : MonoBehaviour
{
	public bool enableDebugOutput;
	
	DataController thinkGear;
	
	public virtual void Awake()
	{
		thinkGear = (DataController)GetComponent(typeof(DataController));
	}
	
	public virtual void OnGUI()
	{
		if (!enableDebugOutput)
			return;
		
		GUILayout.BeginArea(new Rect(10, 60, 250, 300));
		foreach (FieldInfo field in typeof(HeadsetData).GetFields())
			GUILayout.Label(field.Name + ": " + field.GetValue(thinkGear.headsetData));
		GUILayout.EndArea();
	}
}
