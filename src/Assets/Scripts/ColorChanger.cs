/*
 * Each frame copies the current color from the VisualizationController on the object named
 * Visualizer onto this object's required Light.
 */
using UnityEngine;
[System.Serializable]
[RequireComponent(typeof(Light))]
public class ColorChanger : MonoBehaviour
{
    private VisualizationController visualization;
	
    public virtual void Start()
    {
        this.visualization = (VisualizationController)GameObject.Find("Visualizer").GetComponent(typeof(VisualizationController));
    }
	
    public virtual void Update()
    {
        this.light.color = this.visualization.currentColor;
    }
}
