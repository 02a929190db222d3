/*
 * Each frame, fits the largest square inside the VisualizationController's normalized rectangle,
 * centred along the longer side. OnGUI then draws the axes texture in that square at depth 10.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(VisualizationController))]
public class VisualizerAxes : MonoBehaviour
{
    public Texture axes;

    private Rect axesRect;

    private VisualizationController controller;

    public virtual void Start()
    {
        this.controller = (VisualizationController)this.GetComponent(typeof(VisualizationController));
    }

    public virtual void Update()
    {
        // determine the square size and offset that will be used to render the axes labels
        int width = (int)(Screen.width * (this.controller.normalizedRect.width - this.controller.normalizedRect.x));
        int height = (int)(Screen.height * (this.controller.normalizedRect.height - this.controller.normalizedRect.y));
        // Example: a 1200 by 800 screen with rectangle (0, 0, 1, 1) gives width 1200 and height
        // 800, so size is 800 and the square starts at x 200, y 0.
        int size = Mathf.Min(width, height);
        if (width < height) {
            this.axesRect.x = this.controller.normalizedRect.x * Screen.width;
            this.axesRect.y = this.controller.normalizedRect.y * Screen.height + (height - size) / 2f;
        }
        else {
            this.axesRect.x = this.controller.normalizedRect.x * Screen.width + (width - size) / 2f;
            this.axesRect.y = this.controller.normalizedRect.y * Screen.height;
        }
        this.axesRect.width = this.axesRect.height = size;
    }

    public virtual void OnGUI()
    {
        GUI.depth = 10;
        GUI.Label(this.axesRect, this.axes);
    }
}
