/*
 * Update shifts the buffer one step left, puts targetValue at the end and lays every sample out on
 * the LineRenderer, x spread over length from the object's position and y the sample times scale,
 * so -120 sits 0.6 below.
 */
using System;
using UnityEngine;

// The recent raw signal as a line that scrolls to the left, the newest sample at its right end.
[RequireComponent(typeof(LineRenderer))]
[Serializable]
public class RawLine : MonoBehaviour
{
    public float targetValue;

    public int sampleCount;

    public float length;

    public float scale;

    private float[] samples;

    private LineRenderer line;

    public RawLine()
    {
        this.sampleCount = 100;
        this.length = 10f;
        this.scale = 0.005f;
    }

    public virtual void Awake()
    {
        this.line = (LineRenderer)this.GetComponent(typeof(LineRenderer));
        // Buffer and vertex count are sized once here, so sampleCount must not change afterwards.
        this.line.SetVertexCount(this.sampleCount);
        this.samples = new float[this.sampleCount];
    }

    public virtual void Update()
    {
        Array.Copy(this.samples, 1, this.samples, 0, this.sampleCount - 1);
        this.samples[this.sampleCount - 1] = this.targetValue;
        for (int i = 0; i < this.sampleCount; i++) {
            this.line.SetPosition(i, this.transform.position + new Vector3(i * this.length / this.sampleCount, this.samples[i] * this.scale, 0));
        }
    }
}
