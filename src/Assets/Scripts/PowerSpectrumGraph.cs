/*
 * Each entry of values is drawn as a bar across normalizedRect, its height its share of maxValue
 * of the rect's height, tinted with the barColors entry at the same index, so barColors needs at
 * least as many entries.
 */
using System;
using UnityEngine;

// A bar for each of the eight bands, its height by its value (the log of the band's power), in its colour.
[Serializable]
public class PowerSpectrumGraph : MonoBehaviour
{
    public Texture2D barTexture;

    public Rect normalizedRect;

    public float maxValue;

    public float[] values;

    public Color[] barColors;

    public PowerSpectrumGraph()
    {
        this.normalizedRect = new Rect(0.7f, 0.6f, 0.25f, 0.3f);
        this.maxValue = 7f;
        this.values = new float[8];
        this.barColors = new Color[8];
    }

    public virtual void OnGUI()
    {
        float barWidth = Screen.width * this.normalizedRect.width / this.values.Length;
        float maxHeight = Screen.height * this.normalizedRect.height;
        float bottom = Screen.height * this.normalizedRect.y + maxHeight;
        for (int i = 0; i < this.values.Length; i++) {
            // With maxValue 7, a value of 3.5 fills half the height and anything from 7 up fills
            // all of it.
            float height = Mathf.Clamp01(this.values[i] / this.maxValue) * maxHeight;
            GUI.color = this.barColors[i];
            GUI.DrawTexture(new Rect(Screen.width * this.normalizedRect.x + i * barWidth, bottom - height, barWidth - 2, height), this.barTexture);
        }
        GUI.color = Color.white;
    }
}
