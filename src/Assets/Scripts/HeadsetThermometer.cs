/*
 * Builds a vertical thermometer from five GUITextures near the left of the screen and fills it in
 * proportion to the player's eSense value. Awake scales every part by one factor derived from
 * screen height, aligns their insets, sets their depth order and starts a repeating color update.
 * Update eases the filler's height and rests the top cap on it, while SetColor tints the filler
 * parts by eSense type.
 */
using UnityEngine;
[System.Serializable]
public class HeadsetThermometer : MonoBehaviour
{
    public GUITexture foreground;
    public GUITexture filler;
    public GUITexture fillerBottom;
    public GUITexture fillerTop;
    public GUITexture background;
    public Color attentionColor;
    public Color meditationColor;
    private float meterHeight;
    /// <summary>
    /// This is the screen height over the foreground texture height, taken at 90 percent, and every
    /// inset width and height is multiplied by it.
    /// </summary>
    private float meterScalingFactor;
    private float headsetValue;
    private Vector3 position;
    private Attributes playerAttributes;
	
    public virtual void Awake()
    {
        this.playerAttributes = (Attributes)GameObject.Find("Player").GetComponent(typeof(Attributes));
        this.foreground.enabled = true;
        this.filler.enabled = true;
        this.fillerBottom.enabled = true;
        this.fillerTop.enabled = true;
        this.background.enabled = true;
        this.meterScalingFactor = Camera.main.pixelHeight / this.foreground.texture.height * 0.9f;
        // The x value puts the parts 5 percent of the screen width in from the left, measured from
        // the center, and the y value centers the scaled background height on zero.
        this.position = new Vector3((Camera.main.pixelWidth * 0.05f) - Camera.main.pixelWidth / 2, -(this.background.texture.height * this.meterScalingFactor) / 2, 0);
        float X = this.position.x;
        Rect inset = this.background.pixelInset;
        inset.x = X;
        this.background.pixelInset = inset;
        inset = this.fillerBottom.pixelInset;
        inset.x = X;
        this.fillerBottom.pixelInset = inset;
        inset = this.filler.pixelInset;
        inset.x = X;
        this.filler.pixelInset = inset;
        inset = this.fillerTop.pixelInset;
        inset.x = X;
        this.fillerTop.pixelInset = inset;
        inset = this.foreground.pixelInset;
        inset.x = X;
        this.foreground.pixelInset = inset;
        // Only the background, bottom cap and foreground share the base y, while the filler and
        // top cap are placed later from the bottom cap's height.
        float Y = this.position.y;
        inset = this.background.pixelInset;
        inset.y = Y;
        this.background.pixelInset = inset;
        inset = this.fillerBottom.pixelInset;
        inset.y = Y;
        this.fillerBottom.pixelInset = inset;
        inset = this.foreground.pixelInset;
        inset.y = Y;
        this.foreground.pixelInset = inset;
        inset = this.foreground.pixelInset;
        inset.width = inset.width * this.meterScalingFactor;
        inset.height = inset.height * this.meterScalingFactor;
        this.foreground.pixelInset = inset;
        inset = this.background.pixelInset;
        inset.width = inset.width * this.meterScalingFactor;
        inset.height = inset.height * this.meterScalingFactor;
        this.background.pixelInset = inset;
        inset = this.fillerBottom.pixelInset;
        inset.width = inset.width * this.meterScalingFactor;
        inset.height = inset.height * this.meterScalingFactor;
        this.fillerBottom.pixelInset = inset;
        inset = this.fillerTop.pixelInset;
        inset.width = inset.width * this.meterScalingFactor;
        inset.height = (inset.height * this.meterScalingFactor) - 1;
        this.fillerTop.pixelInset = inset;
        inset = this.filler.pixelInset;
        inset.width = inset.width * this.meterScalingFactor;
        // The filler starts empty and Update grows it.
        inset.height = 0;
        this.filler.pixelInset = inset;
        // These z values order the layers, from the background at -10 up to the foreground at 0 in
        // front.
        Vector3 localPosition = this.fillerTop.transform.localPosition;
        localPosition.z = -6;
        this.fillerTop.transform.localPosition = localPosition;
        localPosition = this.fillerBottom.transform.localPosition;
        localPosition.z = -6;
        this.fillerBottom.transform.localPosition = localPosition;
        localPosition = this.background.transform.localPosition;
        localPosition.z = -10;
        this.background.transform.localPosition = localPosition;
        localPosition = this.filler.transform.localPosition;
        localPosition.z = -5;
        this.filler.transform.localPosition = localPosition;
        localPosition = this.foreground.transform.localPosition;
        localPosition.z = 0;
        this.foreground.transform.localPosition = localPosition;
        // The filler begins one pixel below the top of the bottom cap so the two overlap.
        float y = this.position.y + this.fillerBottom.pixelInset.height - 1;
        inset = this.filler.pixelInset;
        inset.y = y;
        this.filler.pixelInset = inset;
        // Colors update five times a second, starting one second after Awake.
        this.InvokeRepeating("SetColor", 1f, 0.2f);
    }
	
    public virtual void Update()
    {
        Rect inset = this.filler.pixelInset;
        // Full height is 900 scaled pixels at eSense 100. Each frame closes the frame-time
        // fraction of the gap, about one sixtieth at 60 fps.
        inset.height = Mathf.Lerp(this.filler.pixelInset.height, (900 * this.meterScalingFactor) * (this.playerAttributes.eSenseValue / 100f), Time.deltaTime);
        this.filler.pixelInset = inset;
        // This keeps the top cap one pixel below the filler's top edge as the filler grows.
        float Y = this.position.y + this.fillerBottom.pixelInset.height + this.filler.pixelInset.height - 2;
        inset = this.fillerTop.pixelInset;
        inset.y = Y;
        this.fillerTop.pixelInset = inset;
    }
	
    public virtual void SetColor()
    {
        // Any type other than ATTENTION gets the meditation color.
        if (this.playerAttributes.eSenseType == Attributes.ESenseTypes.ATTENTION)
        {
            this.filler.color = this.fillerTop.color = this.fillerBottom.color = this.attentionColor;
        }
        else
        {
            this.filler.color = this.fillerTop.color = this.fillerBottom.color = this.meditationColor;
        }
    }
}
