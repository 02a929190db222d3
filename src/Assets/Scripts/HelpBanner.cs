/*
 * Shows a help overlay with a localized header, description and continue button, and fades it out.
 * Start loads skin and text, then starts DisableBanner, which runs FadeOut and then sets
 * UserStatus.hasBannerDisplayed. OnGUI draws only while that flag and UserStatus.isMenuDisplayed
 * are both false. Update applies changes of languageIndex through Localizer.SetLanguage.
 */
using System.Collections;
using UnityEngine;
[System.Serializable]
public class HelpBanner : MonoBehaviour
{
    public Texture2D overlay;
    public Color overlayColor;
    public Vector3 position;
    private int headerHeight;
    private GUIStyle headerStyle;
    private int descriptionHeight;
    private GUIStyle descriptionStyle;
    private GUIStyle langButtonStyle;
    private GUIStyle buttonStyle;
    private int boxWidth;
    /// <summary>
    /// OnGUI draws with this copy, which FadeOut animates, while overlayColor keeps the full color
    /// to fade from.
    /// </summary>
    private Color realOverlayColor;
    private Color textColor;
    private int boxPadding;
    private int textPadding;
    private GUISkin tempSkin;
    private string header;
    private string description;
    private int languageIndex;
    private int lastLanguageIndex;
    public HelpBanner()
    {
        this.position = new Vector3(256, 128, 0);
        this.boxWidth = 512;
        this.textColor = Color.white;
        this.boxPadding = 10;
        this.textPadding = 10;
    }
	
    public virtual void Awake()
    {
        this.realOverlayColor = this.overlayColor;
    }
	
    public virtual void Start()
    {
        this.OnLanguageChanged();
        this.StartCoroutine_Auto(this.DisableBanner());
        this.languageIndex = (int)Localizer.appLanguage;
        this.lastLanguageIndex = this.languageIndex;
    }
	
    public virtual void OnLanguageChanged()
    {
        this.tempSkin = Localizer.Skins["main"];
        this.headerStyle = this.tempSkin.GetStyle("header");
        this.descriptionStyle = this.tempSkin.GetStyle("Label");
        this.header = Localizer.Content["opening"]["header"];
        this.description = Localizer.Content["opening"]["content"];
        // Heights are measured at the box width so the label rectangles fit the wrapped text in
        // the current language.
        this.headerHeight = (int)this.headerStyle.CalcHeight(new GUIContent(this.header), this.boxWidth);
        this.descriptionHeight = (int)this.descriptionStyle.CalcHeight(new GUIContent(this.description), this.boxWidth);
        this.langButtonStyle = this.tempSkin.GetStyle("langbutton");
        this.buttonStyle = this.tempSkin.GetStyle("Button");
        // This copies the Button style's normal and hover backgrounds into langbutton, changing
        // that style inside the shared skin.
        this.langButtonStyle.normal.background = this.buttonStyle.normal.background;
        this.langButtonStyle.hover.background = this.buttonStyle.hover.background;
    }
	
    public virtual IEnumerator DisableBanner()
    {
        yield return this.StartCoroutine_Auto(this.FadeOut(0f, 0.5f));
        UserStatus.hasBannerDisplayed = true;
    }
	
    public virtual void Update()
    {
        // Comparing against the last applied index makes SetLanguage run once per change.
        if (this.languageIndex != this.lastLanguageIndex)
        {
            Localizer.Language index = (Localizer.Language)this.languageIndex;
            this.lastLanguageIndex = this.languageIndex;
            Localizer.SetLanguage(index);
        }
    }
	
    public virtual void OnGUI()
    {
        GUI.depth = 1;
        GUI.skin = this.tempSkin;
        if (!UserStatus.hasBannerDisplayed && !UserStatus.isMenuDisplayed)
        {
            // Drawing happens in the space set by LayoutHelper.PlacementMatrix, where the overlay
            // covers 1024 by 640 units, and the previous matrix is restored afterward.
            Matrix4x4 oldMatrix = GUI.matrix;
            GUI.matrix = LayoutHelper.PlacementMatrix();
            GUI.color = this.realOverlayColor;
            GUI.DrawTexture(new Rect(0, 0, 1024, 640), this.overlay);
            GUI.color = this.textColor;
            GUI.Label(new Rect(this.position.x, this.position.y, this.boxWidth, this.headerHeight), this.header, this.headerStyle);
            GUI.Label(new Rect(this.position.x, this.position.y + this.headerHeight + this.textPadding, this.boxWidth, this.descriptionHeight), this.description, this.descriptionStyle);
            // The button sits 20 units below the description, and Event.current.Use marks the
            // click as consumed.
            if (GUI.Button(new Rect(this.position.x, this.position.y + this.headerHeight + this.descriptionHeight + this.textPadding + 20, 100, 30), Localizer.Content["opening"]["continue"]))
            {
                this.StartCoroutine_Auto(this.DisableBanner());
                Event.current.Use();
            }
            GUI.matrix = oldMatrix;
        }
    }
    
    /// <summary>
    /// After the wait, both colors go from full to clear as elapsedTime counts down from fadeTime.
    /// With fadeTime 0.5, the overlay is at half alpha after 0.25 seconds. A final negative ratio
    /// is clamped by Color.Lerp to clear.
    /// </summary>
    public virtual IEnumerator FadeOut(float waitTime, float fadeTime)
    {
        yield return new WaitForSeconds(waitTime);
        this.realOverlayColor = this.overlayColor;
        this.textColor = Color.white;
        float elapsedTime = fadeTime;
        while (elapsedTime > 0)
        {
            elapsedTime -= Time.deltaTime;
            this.realOverlayColor = Color.Lerp(Color.clear, this.overlayColor, elapsedTime / fadeTime);
            this.textColor = Color.Lerp(Color.clear, Color.white, elapsedTime / fadeTime);
            yield return null;
        }
    }
}
