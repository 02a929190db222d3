/*
 * Once a second, copies eight band powers from the DataController on the scene object found by
 * name into the PowerSpectrumGraph's values. It stores them as base-10 logarithms while the
 * headset is initialised and on the head.
 */
using System;
using UnityEngine;

[Serializable]
public class PowerSpectrumController : MonoBehaviour
{
    private PowerSpectrumGraph powerSpectrum;

    private DataController thinkGearClient;

    public virtual void Start()
    {
        this.thinkGearClient = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
        this.powerSpectrum = (PowerSpectrumGraph)this.GetComponent(typeof(PowerSpectrumGraph));
        this.InvokeRepeating("UpdateGraph", 0, 1f);
    }

    public virtual void UpdateGraph()
    {
        if(!this.thinkGearClient.IsOffHead && this.thinkGearClient.IsHeadsetInitialized) {
            // A band reading of 0 becomes negative infinity, and a reading of 1000 becomes 3.
            this.powerSpectrum.values = new float[]{Mathf.Log10(this.thinkGearClient.headsetData.delta), Mathf.Log10(this.thinkGearClient.headsetData.theta), Mathf.Log10(this.thinkGearClient.headsetData.lowAlpha), Mathf.Log10(this.thinkGearClient.headsetData.highAlpha), Mathf.Log10(this.thinkGearClient.headsetData.lowBeta), Mathf.Log10(this.thinkGearClient.headsetData.highBeta), Mathf.Log10(this.thinkGearClient.headsetData.lowGamma), Mathf.Log10(this.thinkGearClient.headsetData.highGamma)};
            return;
        }
        // Eight zeros, one per band above, when no valid data is available.
        this.powerSpectrum.values = new float[8];
    }
}
