/*
 * Each frame sets the AudioSource's volume and pitch from this object's world height, silencing it
 * at or below the cutoff.
 */
using UnityEngine;
[System.Serializable]
[RequireComponent(typeof(AudioSource))]
public class FloatHum : MonoBehaviour
{
    public float audioCutoffThreshold;
    public FloatHum()
    {
        this.audioCutoffThreshold = 0.05f;
    }
	
    public virtual void Update()
    {
        float targetHeight = this.transform.position.y;
        if (targetHeight > this.audioCutoffThreshold)
        {
            // Example: height 0.55 with cutoff 0.05 gives volume 0.5 and pitch 0.9, and pitch
            // stays clamped between 0.5 and 1.2.
            this.audio.volume = Mathf.Clamp(targetHeight - this.audioCutoffThreshold, 0f, 2f);
            this.audio.pitch = Mathf.Clamp(targetHeight - this.audioCutoffThreshold + 0.4f, 0.5f, 1.2f);
        }
        else
        {
            this.audio.volume = 0f;
            this.audio.pitch = 1f;
        }
    }
}
