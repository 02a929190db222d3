using UnityEngine;

// Applies the chosen frame rate, and shows the measured one while its display is on.
[System.Serializable]
public class FramerateLimiter : MonoBehaviour
{
	public float frameRate = 60;
	public bool enableFrameRateDisplay;
	
	float measuredRate;
	int frames;
	float countStart;
	
	public virtual void Update()
	{
		Application.targetFrameRate = (int)frameRate;
		
		frames++;
		if (Time.time - countStart >= 1)
		{
			measuredRate = frames / (Time.time - countStart);
			frames = 0;
			countStart = Time.time;
		}
	}
	
	public virtual void OnGUI()
	{
		if (enableFrameRateDisplay)
			GUILayout.Label(measuredRate.ToString("0.0") + " fps");
	}
}
