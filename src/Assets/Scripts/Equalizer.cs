/*
 * AddData sets the targets, Update eases eight current heights towards them each frame, and OnGUI
 * draws those heights as bars standing on the bottom edge of normalizedRect, which is given as
 * fractions of the screen.
 */
using UnityEngine;
// The eight bands as bars that move towards the latest data.
[System.Serializable]
public class Equalizer : MonoBehaviour
{
    public Texture2D barTexture;
    public Color barColor;
    public Rect normalizedRect;
    public float maxValue;
    public float speed;
    private float[] targetValues;
    private float[] currentValues;
    public Equalizer()
    {
        this.barColor = Color.white;
        this.normalizedRect = new Rect(0.3f, 0.65f, 0.4f, 0.3f);
        this.maxValue = 7f;
        this.speed = 2f;
        this.targetValues = new float[8];
        this.currentValues = new float[8];
    }
	
    public virtual void AddData(float[] data)
    {
        // Keeps a reference to the caller's array; Update reads its first eight entries, so it
        // needs at least eight.
        this.targetValues = data;
    }
	
    public virtual void Update()
    {
        for (int i = 0; i < this.currentValues.Length; i++)
        {
            // Each frame closes deltaTime*speed of the gap to the clamped target: at 60 fps and
            // speed 2, a thirtieth of it.
            this.currentValues[i] = Mathf.Lerp(this.currentValues[i], Mathf.Clamp(this.targetValues[i], 0, this.maxValue), Time.deltaTime * this.speed);
        }
    }
	
    public virtual void OnGUI()
    {
        GUI.color = this.barColor;
        float slot = Screen.width * this.normalizedRect.width / this.currentValues.Length;
        for (int i = 0; i < this.currentValues.Length; i++)
        {
            float height = this.currentValues[i] / this.maxValue * Screen.height * this.normalizedRect.height;
            GUI.DrawTexture(new Rect(Screen.width * this.normalizedRect.x + i * slot + slot / 4, Screen.height * (this.normalizedRect.y + this.normalizedRect.height) - height, slot / 2, height), this.barTexture);
        }
    }
}
