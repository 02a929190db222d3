/*
 * Draws a dial whose pointer eases toward value and whose glow fades in, then pulses once the
 * smoothed value passes threshold. Relayout sizes every texture from normalizedRect every half
 * second; Update smooths the value and derives the pointer angle and the colors; OnGUI draws the
 * layers in order.
 */
using UnityEngine;
using System;

[System.Serializable]
public class ValueDial : MonoBehaviour
{
	public Texture2D glowTexture;
	public Texture2D pointerTexture;
	public Texture2D numberRingTexture;
	public Texture2D buttonOverlayTexture;
	public Texture2D labelTexture;
	public Texture2D dialCenter;
	
	public Rect normalizedRect;
	public float pulseRate = 1.5f;
	public int value = 0;
	public Camera linkedCamera;
	public Color glowColor;
	public Color thresholdColor;
	public int threshold = 90;
	public int dialCenterThreshold = 80;
	
	// LAYOUT METRICS
	float scaling;
	
	Rect glowRect;
	Rect pointerRect;
	Rect numberRingRect;
	Rect buttonOverlayRect;
	Rect labelRect;
	Rect dialCenterRect;
	
	float pointerAngle;
	
	float lerpedValue;
	float pointerVelocity;
	Color activeColor;
	Color currentColor;
	Color dialCenterColor;
	
	public virtual void Awake()
	{
		Camera camera = (!linkedCamera ? Camera.main : linkedCamera);
	}
		
	public virtual void Start()
	{
		InvokeRepeating("Relayout", 0, 0.5f);
	}
	
	public virtual void Relayout()
	{
		// Ratio of screen pixels to number-ring texture pixels; for example, a 1280 px screen, a
		// width of 0.25 and a 400 px ring give 320 / 400 = 0.8. Every rect and offset below is
		// scaled by it, so it must be set before RectForTexture runs.
		scaling = Screen.width * normalizedRect.width / numberRingTexture.width;
		
		glowRect = RectForTexture(glowTexture);
		
		pointerRect = RectForTexture(pointerTexture);
		pointerRect.x += 22 * scaling;
		pointerRect.y += 133 * scaling;
		
		labelRect = RectForTexture(labelTexture);
		labelRect.x += 65 * scaling;
		labelRect.y += 263 * scaling;
		
		numberRingRect = RectForTexture(numberRingTexture);
		buttonOverlayRect = RectForTexture(buttonOverlayTexture);
		
		dialCenterRect = RectForTexture(dialCenter);
		dialCenterRect.x += 95 * scaling;
		dialCenterRect.y += 99 * scaling;
	}
	
	public virtual void Update()
	{
		lerpedValue = Mathf.SmoothDamp(lerpedValue, value, ref pointerVelocity, 1.2f);
		
		// Example angles: 0 maps to -57 degrees, 50 to 93 and 100 to 243.
		pointerAngle = (lerpedValue / 100) * 300 - (57);
		
		// Fading to the threshold color and suddenly switching to
 	   // the neutral color when under the threshold value.
		if (lerpedValue <= threshold)
			activeColor = glowColor;	
		else
		{
			// Above threshold, the target flips between thresholdColor and transparent white each
			// time currentColor's alpha nearly reaches it, which makes the glow pulse.
			if (currentColor.a < 0.01f)
				activeColor = thresholdColor;
			else if (currentColor.a >= (new Color(0f, 0f, 0f, 0.99f) * activeColor).a)
				activeColor = new Color(1f, 1f, 1f, 0);
		}
		
		// The pulse speeds up further above threshold: at 95 with a threshold of 90, the rate is
		// pulseRate * 10 * deltaTime.
		currentColor = Color.Lerp(currentColor, activeColor,
								  pulseRate * Time.deltaTime * (lerpedValue <= threshold ? 1 : 5+(lerpedValue - threshold)));
		
		// Black below dialCenterThreshold, then blended toward glowColor up to threshold (85
		// between 80 and 90 gives half), and currentColor above it.
		dialCenterColor = lerpedValue < threshold ? lerpedValue < dialCenterThreshold || lerpedValue >= threshold ? Color.black
																												  : Color.Lerp(Color.black, glowColor, (lerpedValue - dialCenterThreshold + 0) / ((threshold - dialCenterThreshold) + 0f))
												  : currentColor;
	}
	
	public virtual void OnGUI()
	{
		GUI.depth = 5;
			
		// Glow alpha is 0.1 up to a value of 35 and rises to 1.0 at 100; for example, 67.5 gives
		// 0.55.
		GUI.color = currentColor * new Color(1, 1, 1, 0.1f + (Mathf.Clamp(lerpedValue - 35, 0, 65) * 0.9f / 65));

		GUI.DrawTexture(glowRect, glowTexture);
		GUI.color = Color.white;
		
		var matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot(pointerAngle, new Vector2(glowRect.x + glowRect.width / 2, pointerRect.y));
		GUI.DrawTexture(pointerRect, pointerTexture);
		
		// Restoring the saved matrix keeps the rotation on the pointer alone.
		GUI.matrix = matrix;
		
		GUI.DrawTexture(numberRingRect, numberRingTexture);
		
		GUI.color = dialCenterColor;
		GUI.DrawTexture(dialCenterRect, dialCenter);
		
		GUI.color = Color.white;
		GUI.DrawTexture(buttonOverlayRect, buttonOverlayTexture);
		GUI.DrawTexture(labelRect, labelTexture);
	}
	
	public virtual void OnApplicationQuit()
	{
		CancelInvoke("Relayout");
	}
	
	/// <summary>
	/// Every texture shares the top-left corner from normalizedRect; only the size and the offsets
	/// added in Relayout differ.
	/// </summary>
	public virtual Rect RectForTexture(Texture2D texture)
	{
		return new Rect(Screen.width * normalizedRect.x, Screen.height * normalizedRect.y,
						texture.width * scaling, texture.height * scaling);
	}
}
