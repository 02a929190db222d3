/*
 * Shows context help for the screen regions listed in the HelpController on the same object:
 * clicking a region dims everything around it, plays that region's audio clip and shows a
 * localized title and description beside it. Region bounds are stored normalized. Relayout turns
 * them into screen rectangles every half second for hit testing and dimming, while Start keeps a
 * copy in a fixed 1024x640 space for placing the text panel. StartHelp and EndHelp switch help
 * mode, run the fade coroutines that drive the colors OnGUI draws with, and set
 * UserStatus.isHelpEnabled, which other GUI scripts read.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable] [RequireComponent(typeof(HelpController))]
public class HelpGUI : MonoBehaviour
{
	public bool enableAudio = true;
	public bool enableDescriptions = true;
	public bool enableMouseHover;
	public Texture overlay;
	public Color overlayColor;
	/// <summary>
	/// Screen-pixel rectangles, one per controller component and in the same order; rebuilt by
	/// Relayout.
	/// </summary>
	Rect[] translatedBounds;
	/// <summary>
	/// The same regions in the fixed 1024x640 space, used in OnGUI while GUI.matrix comes from
	/// LayoutHelper.PlacementMatrix.
	/// </summary>
	Rect[] initialBounds;
	float scalingFactor;
	bool enableHelpMode;
	/// <summary>
	/// Index into both bound arrays and controller.components; it keeps the last region after help
	/// ends, so the fade-out still has a region to draw around.
	/// </summary>
	int activeBoundIndex;
	AudioSource audioSource;
	Rect helpRect = new Rect(20, 40, 450, 400);
	/// <summary>
	/// Overlay and text colors that are actually drawn; FadeIn and FadeOut animate them between
	/// clear and overlayColor or white.
	/// </summary>
	Color realOverlayColor;
	Color textColor;
	GUISkin tempSkin;
	GUIStyle titleStyle;
	GUIStyle descriptionStyle;
	HelpController controller;
	
	public virtual void Awake()
	{
		audioSource = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
		controller = (HelpController)GetComponent(typeof(HelpController));
	}
	
	public virtual void Start()
	{
		OnLanguageChanged();
		
		initialBounds = new Rect[controller.components.Length];
		for (int i = 0; i < controller.components.Length; i++)
		{
			Rect cBound = controller.components[i].bounds;
			initialBounds[i] = new Rect(cBound.x * 1024, cBound.y * 640, cBound.width * 1024, cBound.height * 640);
		}
		
		// Recomputes the screen bounds now and then every 0.5 s, so a resolution change is
		// followed within half a second.
		InvokeRepeating("Relayout", 0, 0.5f);
	}
	
	public virtual void OnLanguageChanged()
	{
		tempSkin = Localizer.Skins["main"];
		titleStyle = tempSkin.GetStyle("header");
		descriptionStyle = tempSkin.GetStyle("Label");
	}
	
	public virtual void Relayout()
	{
		translatedBounds = ResizeBounds();
	}
	
	public virtual Rect[] ResizeBounds()
	{
		Rect[] translatedBounds = new Rect[controller.components.Length];
		
		for (int i = 0; i < controller.components.Length; i++)
			translatedBounds[i] = ResizeBound( controller.components[i].bounds );
		
		return translatedBounds;
	}
	
	public virtual Rect ResizeBound(Rect normalizedRect)
	{
		// Example at 1024x768: scaledRatio = 1024 / (768 * 1.77778) = 0.75, contentHeight = 576
		// and contentTop = 96, so a normalized y of 0.5 maps to 96 + 288 = 384. x and width span
		// the full screen width.
		float scaledRatio = Screen.width / (Screen.height * 1.77778f);
		float contentHeight = Screen.height * scaledRatio;
		float contentTop = (Screen.height - contentHeight) / 2;
		
		return new Rect(normalizedRect.x * Screen.width,
						contentTop + contentHeight * normalizedRect.y,
						normalizedRect.width * Screen.width,
						normalizedRect.height * contentHeight);
	}
	
	public virtual int CursorRegion(Vector3 mousePosition)
	{	
		// GUI coordinates grow downward from the top while Input.mousePosition grows upward, so y
		// is flipped. Returns the first region that contains the point, or -1.
		Vector3 realMousePosition = new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0);
		
		for (int i = 0; i < translatedBounds.Length; i++)
			if (translatedBounds[i].Contains(realMousePosition))
				return i;
		
		return -1;
	}
	
	public virtual IEnumerator FadeIn(float waitTime, float fadeTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		realOverlayColor = Color.clear;
		textColor = Color.clear;
		
		// elapsedTime counts down, so elapsedTime / fadeTime runs from 1 to 0 and the colors move
		// from clear to full. Color.Lerp clamps the last, negative step to the end value.
		float elapsedTime = fadeTime;
		while (elapsedTime > 0)
		{
			elapsedTime -= Time.deltaTime;
           	realOverlayColor = Color.Lerp(overlayColor, Color.clear, elapsedTime / fadeTime);
			textColor = Color.Lerp(Color.white, Color.clear, elapsedTime / fadeTime);
			yield return null;
		}
	}
	
	public virtual IEnumerator FadeOut(float fadeTime)
	{
		realOverlayColor = overlayColor;
		textColor = Color.white;
		
		float elapsedTime = fadeTime;
		while (elapsedTime > 0)
		{
			elapsedTime -= Time.deltaTime;
           	realOverlayColor = Color.Lerp(Color.clear, overlayColor, elapsedTime / fadeTime);
			textColor = Color.Lerp(Color.clear, Color.white, elapsedTime / fadeTime);
			yield return null;
		}
	}
	
	public virtual IEnumerator StartHelp(int region)
	{
		// Fades in only when entering help mode, not when help is already on.
		if (!enableHelpMode)
			StartCoroutine(FadeIn(0, 0.5f));
		
		enableHelpMode = true;
		activeBoundIndex = region;
		
		if (enableAudio)
		{
			audioSource.Stop();
			audioSource.clip = controller.components[region].audio;
			audioSource.Play();
		}
		
		// UserStatus.isHelpEnabled turns true only 0.2 s after the audio starts, so readers still
		// see false until then.
		yield return new WaitForSeconds(0.2f);
		UserStatus.isHelpEnabled = true;
	}
	
	public virtual void EndHelp()
	{
		StartCoroutine(FadeOut(0.5f));
		enableHelpMode = false;
		
		if (enableAudio)
			audioSource.Stop();
		
		UserStatus.isHelpEnabled = false;
	}
	
	public virtual void OnClicked(Vector3 position)
	{
		int region = this.CursorRegion(position);			
		
		// A left mouse-down with the banner shown and no menu toggles help: it starts for a hit
		// region, and any click while help is on ends it. Otherwise, with hover enabled and the
		// mouse active, the hovered region gets a fixed 60% black surround. With the menu open,
		// running audio is stopped.
		if (UserStatus.hasBannerDisplayed && !UserStatus.isMenuDisplayed && Event.current != null &&
    		Event.current.type == EventType.MouseDown && Event.current.button == 0)
        {
			if (region != -1 && !enableHelpMode) StartCoroutine(StartHelp(region));
			else if (enableHelpMode) EndHelp();
        }
		else if (enableMouseHover && !UserStatus.isMenuDisplayed && !enableHelpMode && !UserStatus.isMouseIdle)
		{
			if (region != -1)
				DrawExclusion(new Color(0, 0, 0, 0.6f), translatedBounds[region]);
		}
		else if (UserStatus.isMenuDisplayed && enableAudio && audioSource.isPlaying)
			audioSource.Stop();
	}
	
	public virtual void OnGUI()
	{
		GUI.depth = 3;
		
		Rect translatedBound = translatedBounds[activeBoundIndex];
		Rect initialBound = initialBounds[activeBoundIndex];

		if (UserStatus.hasBannerDisplayed && !UserStatus.isMenuDisplayed)
		{
			// Drawn every frame, even outside help mode, where realOverlayColor has faded to
			// clear.
			DrawExclusion(realOverlayColor, translatedBound);
			
			if (enableDescriptions)
			{
				HelpComponent component = controller.components[activeBoundIndex];
				
				string title = Localizer.Content["helpheaders"][component.key];
				string content = Localizer.Content["helpcontent"][component.key];
				
				GUI.color = textColor;
				Matrix4x4 temp = GUI.matrix;
				GUI.matrix = LayoutHelper.PlacementMatrix();
				
				int padding = 20;
				int titleHeight = (int)titleStyle.CalcHeight(new GUIContent(title), helpRect.width);
				int descriptionHeight = (int)descriptionStyle.CalcHeight(new GUIContent(content), helpRect.width);
				
				// The panel's bottom lines up with the region's bottom. It goes left of the region
				// when its 450 width fits before the region's x, else to the right. Example:
				// region x 600 gives panel x 600 - 450 - 20 = 130; region x 300 gives 300 + region
				// width + 20.
				helpRect.height = titleHeight + descriptionHeight + 50;
				helpRect.y = initialBound.y + initialBound.height - helpRect.height;
				helpRect.x = helpRect.width < initialBound.x ? initialBound.x - helpRect.width - padding
															 : initialBound.x + initialBound.width + padding;
				
				GUILayout.BeginArea(helpRect);
				GUILayout.Label(title, titleStyle);
				GUILayout.Label(content, descriptionStyle);
				GUILayout.EndArea();
				
				// Restores the saved matrix so later GUI drawing is not placed with the help
				// panel's transform.
				GUI.matrix = temp;
			}
		}
	}

	/// <summary>
	/// Covers the screen around bound with four textured strips (top, left, bottom and right),
	/// leaving bound itself uncovered.
	/// </summary>
	public virtual void DrawExclusion(Color overlayColor, Rect bound)
	{
		GUI.color = overlayColor;
		GUI.DrawTexture(new Rect(0, 0, bound.x + bound.width, bound.y), overlay);
		GUI.DrawTexture(new Rect(0, bound.y, bound.x, Screen.height - bound.y), overlay);
		GUI.DrawTexture(new Rect(bound.x, bound.y + bound.height, Screen.width - bound.x, Screen.height - (bound.y - bound.height)), overlay);
		GUI.DrawTexture(new Rect(bound.x + bound.width, 0, Screen.width - (bound.x + bound.width), bound.y + bound.height), overlay);
	}
}
