/*
 * Draws a meter along the bottom of the screen showing the player's eSense value and type, plus a
 * status image while the headset is not delivering data. Awake picks English or Korean textures,
 * finds the Player and ThinkGear objects, and lays out every rectangle once from the camera's
 * pixel size. Update eases the bar width and fade color toward their targets, and OnGUI draws the
 * textures with those values.
 */
using System;
using UnityEngine;
[System.Serializable]
public class ForceMeterController : MonoBehaviour
{
    public Texture2D meterBackgroundTexture;
    public Texture2D[] forceTypesEn;
    public Texture2D[] forceTypesKo;
    /// <summary>
    /// Status images are indexed as OnGUI uses them: 0 for no headset, 1 for off head, 2 for
    /// waiting on eSense.
    /// </summary>
    public Texture2D[] signalsEn;
    public Texture2D[] signalsKo;
    public Texture2D meterStartTexture;
    public Texture2D meterSurroundTexture;
    public Texture2D meterEndTexture;
    public Texture2D barTexture;
    public Color offHeadColor;
    public Color lookingForEsenseColor;
    public string language;
    private int barWidth;
    private int barHeight;
    private int forceType;
    private int headsetValue;
    private int xSpacing;
    private int meterWidth;
    private Attributes playerAttributes;
    private DataController thinkGear;
    private Rect meterBackgroundRect;
    private Rect meterTypeRect;
    private Rect barBeginRect;
    private Rect barSurroundRect;
    private Rect barRect;
    private Rect barEndRect;
    private Texture2D[] forceTypes;
    private Texture2D[] signals;
    private Rect signalRect;
    private Color targetColor;
    private Color currentColor;
    private float barVelocity;
    public ForceMeterController()
    {
        this.language = "en";
        this.barWidth = 784;
        this.barHeight = 32;
        this.xSpacing = 4;
        this.meterWidth = 560;
        this.targetColor = Color.white;
        this.currentColor = Color.white;
    }
	
    public virtual void Awake()
    {
        // Only "ko" selects the Korean textures, and any other value falls back to English.
        if (this.language == "ko")
        {
            this.forceTypes = this.forceTypesKo;
            this.signals = this.signalsKo;
        }
        else
        {
            this.forceTypes = this.forceTypesEn;
            this.signals = this.signalsEn;
        }
        this.playerAttributes = (Attributes)GameObject.Find("Player").GetComponent(typeof(Attributes));
        this.thinkGear = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
        // Layout runs left to right from a cursor rect 40 pixels above the bottom edge: type
        // label, start cap, bar track, end cap. For example, a 1024-pixel-wide camera gives a
        // cursor x of (1024 - 784) / 2 = 120.
        Rect tempPos = new Rect((Camera.main.pixelWidth - this.barWidth) / 2, Camera.main.pixelHeight - 40, this.barWidth, this.barHeight);
        this.signalRect = new Rect((Camera.main.pixelWidth - this.signals[0].width) / 2, tempPos.y, this.signals[0].width, this.signals[0].height);
        this.meterBackgroundRect = new Rect((Camera.main.pixelWidth - this.meterBackgroundTexture.width) / 2, Camera.main.pixelHeight - this.meterBackgroundTexture.height, this.meterBackgroundTexture.width, this.meterBackgroundTexture.height);
        this.meterTypeRect = new Rect(tempPos.x + this.xSpacing, tempPos.y, this.forceTypes[this.forceType].width, this.forceTypes[this.forceType].height);
        // Each step advances the cursor by the spacing plus the width of the element just placed.
        tempPos.x = tempPos.x + (this.xSpacing + this.forceTypes[this.forceType].width);
        this.barBeginRect = new Rect(tempPos.x + this.xSpacing, tempPos.y, this.meterStartTexture.width, this.meterStartTexture.height);
        tempPos.x = tempPos.x + (this.xSpacing + this.meterStartTexture.width);
        this.barSurroundRect = new Rect(tempPos.x, tempPos.y, this.meterWidth, this.meterStartTexture.height);
        // The filled bar starts at zero width and grows in Update.
        this.barRect = new Rect(tempPos.x, tempPos.y, 0, this.meterStartTexture.height);
        tempPos.x = tempPos.x + this.meterWidth;
        this.barEndRect = new Rect(tempPos.x, tempPos.y, this.meterEndTexture.width, this.meterEndTexture.height);
    }
	
    public virtual void Update()
    {
        // Any of the three not-ready states dims the meter to 10 percent opacity.
        if (!this.thinkGear.IsHeadsetInitialized || this.thinkGear.IsOffHead || !this.thinkGear.IsESenseReady)
        {
            this.targetColor = new Color(1, 1, 1, 0.1f);
        }
        else
        {
            this.targetColor = Color.white;
        }
        // The bar eases over about 1.1 seconds toward a width proportional to eSenseValue out of
        // 100, so a value of 50 targets 280 of the 560 meter pixels.
        this.barRect.width = Mathf.SmoothDamp(this.barRect.width, (this.playerAttributes.eSenseValue / 100f) * this.meterWidth, ref this.barVelocity, 1.1f);
        this.forceType = (int)this.playerAttributes.eSenseType;
        // The color moves toward its target by three times the frame time each frame, giving a
        // short fade rather than a jump.
        this.currentColor = Color.Lerp(this.currentColor, this.targetColor, Time.deltaTime * 3f);
    }
	
    public virtual void OnGUI()
    {
        GUI.color = Color.white;
        GUI.DrawTexture(this.meterBackgroundRect, this.meterBackgroundTexture);
        GUI.color = this.currentColor;
        GUI.DrawTexture(this.meterTypeRect, this.forceTypes[this.forceType]);
        GUI.DrawTexture(this.barBeginRect, this.meterStartTexture);
        GUI.DrawTexture(this.barSurroundRect, this.meterSurroundTexture);
        GUI.DrawTexture(this.barRect, this.barTexture);
        GUI.DrawTexture(this.barEndRect, this.meterEndTexture);
        GUI.color = Color.white;
        // Only the first matching state draws an image, checked in this order: not initialized,
        // off head, eSense not ready.
        if (!this.thinkGear.IsHeadsetInitialized)
        {
            GUI.color = this.offHeadColor;
            GUI.DrawTexture(this.signalRect, this.signals[0]);
        }
        else if (this.thinkGear.IsOffHead)
        {
            GUI.color = this.offHeadColor;
            GUI.DrawTexture(this.signalRect, this.signals[1]);
        }
        else if (!this.thinkGear.IsESenseReady)
        {
            GUI.color = this.lookingForEsenseColor;
            GUI.DrawTexture(this.signalRect, this.signals[2]);
        }
    }
}
