/*
 * Every 0.01 seconds, sets the RawLine's targetValue to the headset's raw sample from the
 * DataController found by name. It uses 0 while the headset is off the head or not initialised.
 */
using System;
using UnityEngine;

[Serializable]
public class RawLineController : MonoBehaviour
{
    private RawLine rawLine;

    private DataController thinkGearClient;

    public virtual void Start()
    {
        this.thinkGearClient = (DataController)GameObject.Find("ThinkGear").GetComponent(typeof(DataController));
        this.rawLine = (RawLine)this.GetComponent(typeof(RawLine));
        this.InvokeRepeating("UpdateRawLine", 0, 0.01f);
    }

    public virtual void UpdateRawLine()
    {
        if (!this.thinkGearClient.IsOffHead && this.thinkGearClient.IsHeadsetInitialized) {
            this.rawLine.targetValue = this.thinkGearClient.headsetData.raw;
        }
        else {
            this.rawLine.targetValue = 0;
        }
    }
}
