using UnityEngine;

// One visualization of the band-power curve; VisualizationController takes one from each of its children.
[System.Serializable]
public class VisualizationParameters : MonoBehaviour
{
	public string visualizationName;
	public Color[] lineColors = new Color[8];
	public Material lineMaterial;
	public float lineWidth;
	public float cameraDistance;
	public float captureInterval;
	public int captureHistorySize;
	public float captureColorMultiplicative;
	public bool growCapturedCurves;
	public float growthSpeed;
	public float lineSmoothness;
	public float lineDamping;
}
