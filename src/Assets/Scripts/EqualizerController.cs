/*
 * Once a second, feeds the Equalizer on this object eight values: the base-10 logarithms of the
 * headset's band powers, from delta through high gamma, in that order.
 */
using UnityEngine;
[System.Serializable]
public class EqualizerController : MonoBehaviour
{
    private Equalizer equalizer;
    private DataController thinkGearClient;
	
    public virtual void Start()
    {
        this.thinkGearClient = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
        this.equalizer = (Equalizer)this.GetComponent(typeof(Equalizer));
        this.InvokeRepeating("UpdateGraph", 0f, 1f);
    }
	
    public virtual void UpdateGraph()
    {
        // When the headset is off the head or not yet initialized, an array of eight zeros is sent
        // instead, so the graph still gets one entry per tick.
        if (!this.thinkGearClient.IsOffHead && this.thinkGearClient.IsHeadsetInitialized)
        {
            this.equalizer.AddData(new float[] {Mathf.Log10(this.thinkGearClient.headsetData.delta), Mathf.Log10(this.thinkGearClient.headsetData.theta), Mathf.Log10(this.thinkGearClient.headsetData.lowAlpha), Mathf.Log10(this.thinkGearClient.headsetData.highAlpha), Mathf.Log10(this.thinkGearClient.headsetData.lowBeta), Mathf.Log10(this.thinkGearClient.headsetData.highBeta), Mathf.Log10(this.thinkGearClient.headsetData.lowGamma), Mathf.Log10(this.thinkGearClient.headsetData.highGamma)});
        }
        else
        {
            this.equalizer.AddData(new float[8]);
        }
    }
}
