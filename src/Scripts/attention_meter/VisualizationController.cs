/*
 * Draws the headset's eight band powers as a closed Bezier curve on a LineRenderer, with one
 * anchor per band placed around a circle. Once a second, SetTargetPoints turns the latest log10
 * band powers into target radii. Each frame, SetCurrentPoints eases the anchors toward those
 * targets and rebuilds the control points, CreateCurve samples the segments into mainCurve, and
 * RenderCurve pushes it to the line. On the capture interval, CaptureCurveState copies mainCurve
 * into a history of faded trailing lines. The VisualizationParameters children set material,
 * colours, damping and timing, and Next/PreviousVisualization swap them by cancelling and
 * restarting the repeating invokes.
 */
using UnityEngine;

[System.Serializable]
public class VisualizationController : MonoBehaviour
{
	public GUIText visualizationDisplay;
	public bool showCenterPoint = false;
	public PowerSpectrumGraph powerSpectrumGraph;
	public Rect normalizedRect;

	/// <summary>
	/// One GraphData per band, each built with 20. SetTargetPoints feeds them log values and reads
	/// their NormalizedValue.
	/// </summary>
	GraphData[] data;
	int axesCount = 8;
	/// <summary>
	/// Bezier samples per band segment. It is a float because CreateCurve divides step by it.
	/// </summary>
	float segmentCount = 20.0f;

	LineRenderer line;
	Vector3[] targetAnchor;
	Vector3[] currentControlLeft;
	Vector3[] currentControlRight;
	Vector3[] currentAnchor;
	float[] anchorVelocityX;
	float[] anchorVelocityY;

	Vector3[] mainCurve;
	int vertexCount;
	float extent;

	Vector3 centerPoint;
	Vector3 offset;
	Vector3 cameraDistanceVector;
	Color targetColor;
	public Color currentColor;

	/// <summary>
	/// Four parallel lists in which index k refers to the same captured curve in each. The newest
	/// is at 0 via Unshift, and the oldest is popped from the end.
	/// </summary>
	UnityScript.Lang.Array oldCurves;
	UnityScript.Lang.Array oldLines;
	UnityScript.Lang.Array oldCurveColors;
	UnityScript.Lang.Array oldLineObjects;

	VisualizationParameters[] visualizations;
	int visualizationIndex = 0;
	VisualizationParameters currentVisualization;

	GameObject centerPointObject;
	DataController client;
	Camera mainCamera;

	public void Awake()
	{
		data = new GraphData[axesCount];
		for(var i=0; i<data.Length; i++) data[i] = new GraphData(20);

		var visualizationComponents = GetComponentsInChildren(typeof(VisualizationParameters));
		visualizations = new VisualizationParameters[visualizationComponents.Length];
		for(var i=0; i<visualizationComponents.Length; i++) visualizations[i] = visualizationComponents[i] as VisualizationParameters;

		var mainLine = new GameObject("MainLine");
		line = mainLine.AddComponent(typeof(LineRenderer)) as LineRenderer;

		currentControlLeft = new Vector3[axesCount];
		currentControlRight = new Vector3[axesCount];
		currentAnchor = new Vector3[axesCount];
		targetAnchor = new Vector3[axesCount];
		anchorVelocityX = new float[axesCount];
		anchorVelocityY = new float[axesCount];

		// 8 segments of 20 samples plus one closing vertex gives 161 vertices, the count
		// CreateCurve writes and every LineRenderer is sized to.
		vertexCount = (int)(axesCount*segmentCount + 1);
		mainCurve = new Vector3[vertexCount];

		oldCurves = new UnityScript.Lang.Array();
		oldLines = new UnityScript.Lang.Array();
		oldCurveColors = new UnityScript.Lang.Array();
		oldLineObjects = new UnityScript.Lang.Array();

		// Requires the scene to have a GameObject named ThinkGear that carries a DataController.
		client = GameObject.Find("ThinkGear").GetComponent(typeof(DataController)) as DataController;
		mainCamera = Camera.main;

		// This runs before StartVisualization sets cameraDistanceVector, so offset is recomputed
		// by the repeating Relayout that Start begins.
		Relayout();
	}

	public void Start()
	{
		line.SetVertexCount(vertexCount);

		for(var i=0; i<axesCount; i++)
		{
			currentControlLeft[i] = Vector3.zero;
			currentControlRight[i] = Vector3.zero;
		}

		// StartVisualization must come first because SetTargetPoints reads currentVisualization
		// for colours. InitializeCurrentPoints then copies the targets so the first frame does not
		// animate in from the origin.
		StartVisualization();

		SetTargetPoints();
		InitializeCurrentPoints();
		SetCurrentPoints();

		InvokeRepeating("Relayout", 0, 0.5f);
	}

	public void Relayout()
	{
		// Pixel centre derived from normalizedRect and the current screen size, recomputed every
		// half second so it follows resolution changes.
		centerPoint = new Vector3(
			(normalizedRect.width-normalizedRect.x)*Screen.width/2.0f,
			Screen.height - (normalizedRect.height-normalizedRect.y)*Screen.height/2.0f,
			0
		);
		// The full anchor radius. SetTargetPoints scales it by a factor of 0.2 to 1, and
		// RenderCurve multiplies by 0.01, so a full-radius anchor lands 2 units from the origin.
		extent = 200;
		offset = centerPoint + cameraDistanceVector;
	}
	
	public void Update()
	{
		SetCurrentPoints();
		CreateCurve(mainCurve, currentAnchor, currentControlLeft, currentControlRight);
		
		if(currentVisualization.growCapturedCurves)
		{
			// Captured curves grow outward each frame by growthSpeed units per second.
			for(var i=0; i<(oldLines.length-1); i++)
			{
				ExpandCurve(oldCurves[i] as Vector3[], Time.deltaTime * currentVisualization.growthSpeed);
			}
		}
		// Eases toward the colour of the strongest band. At 60 fps each frame covers about 3% of
		// the remaining difference.
		currentColor = Color.Lerp(currentColor, targetColor, Time.deltaTime * 2);
		RenderCurve(mainCurve, line, currentColor);
		for(var i=0; i<(oldLines.length-1); i++)
		{
			RenderCurve(oldCurves[i] as Vector3[], oldLines[i] as LineRenderer, (Color)oldCurveColors[i]);
		}

		if(visualizationDisplay) visualizationDisplay.text = currentVisualization.visualizationName;
	}

	public void NextVisualization()
	{
		CleanupVisualization();
		// Wraps around, so the last index goes back to 0.
		visualizationIndex = (visualizationIndex + 1) % visualizations.Length;
		StartVisualization();
	}

	public void PreviousVisualization()
	{
		CleanupVisualization();
		// Adding Length before subtracting keeps the operand non-negative. From index 0 with 3
		// visualizations, (0+3-1)%3 gives 2.
		visualizationIndex = (visualizationIndex + visualizations.Length - 1) % visualizations.Length;
		StartVisualization();
	}

	public void StartVisualization()
	{
		currentVisualization = visualizations[visualizationIndex];

		currentColor = currentVisualization.lineColors[0];

		line.material = currentVisualization.lineMaterial;
		line.SetWidth(currentVisualization.lineWidth, currentVisualization.lineWidth); 
		line.SetColors(currentColor, currentColor);

		cameraDistanceVector = new Vector3(0, 0, currentVisualization.cameraDistance);

		// CleanupVisualization cancels both repeats. Starting a visualization without that cleanup
		// would stack a second set of them.
		InvokeRepeating("SetTargetPoints", 0, 1.0f);
		InvokeRepeating("CaptureCurveState", 0, currentVisualization.captureInterval);

		if(powerSpectrumGraph)
		{
			for(var i=0; i<axesCount; i++) {
				// Spectrum bars take the per-band line colours at 70% of their alpha, so
				// lineColors needs an entry for each of the 8 axes.
				var color = currentVisualization.lineColors[i]; color.a *= 0.7f;
				powerSpectrumGraph.barColors[i] = color;
			}
		}
	}

	public void CleanupVisualization()
	{
		CancelInvoke("SetTargetPoints");
		CancelInvoke("CaptureCurveState");
	}

	public void ExpandCurve(Vector3[] curve, float amount)
	{
		for(var i=0; i<curve.Length; i++)
		{
			// Pushes each point along its direction from the origin, so the curve scales outward
			// around the centre. A point at the origin has a zero normalized vector and stays put.
			curve[i] = curve[i] + curve[i].normalized * amount;
		}
	}

	public void RenderCurve(Vector3[] curve, LineRenderer lineObject, Color color)
	{
		lineObject.SetColors(color, color);
		lineObject.enabled = true;
		// 0.01 converts curve units to line positions. The curve length must not exceed the vertex
		// count set on lineObject.
		for(var i=0; i<curve.Length; i++) lineObject.SetPosition(i, 0.01f*curve[i]);
	}

	public void CreateCurve(Vector3[] curvePoints, Vector3[] anchorPoints, Vector3[] controlLeft, Vector3[] controlRight)
	{
		var anchor = 0;
		var left = 0;
		var right = 1;
		var v = 0;
		for(var axis=0; axis<anchorPoints.Length; axis++)
		{
			curvePoints[v++] = anchorPoints[anchor];

			// The segment from anchor k to anchor k+1 uses controlLeft[k] and controlRight[k+1].
			// The modulo closes the loop from the last anchor back to anchor 0.
			var next = (anchor + 1) % axesCount;
			
			// Steps 1 to 19 of 20, because the anchors themselves supply the start of each
			// segment.
			for(var step=1.0f; step<segmentCount; step+=1.0f, v++)
			{
				curvePoints[v]
					= CustomTransform.Bezier(
						anchorPoints[anchor], controlLeft[left],
						controlRight[right], anchorPoints[next], step/segmentCount
					);
			}

			left = next;
			right = (next + 1) % axesCount;
			anchor = next;
		}
		
		// Repeats anchor 0 so the line closes. For 8 axes, v is 160 here.
		curvePoints[v] = anchorPoints[0];
	}

	public void InitializeCurrentPoints()
	{
		for(var i=0; i<axesCount; i++) currentAnchor[i] = targetAnchor[i];
	}

	public void SetTargetPoints()
	{
		// 45 degrees in radians per band for 8 axes.
		var angle = 2.0f * Mathf.PI / axesCount;
		var angleSum = 0.0f;

		var index = 0;
		var currentMin = 0.0f;
		var data = new float[] {
			Mathf.Log10(client.headsetData.delta),
			Mathf.Log10(client.headsetData.theta),
			Mathf.Log10(client.headsetData.lowAlpha),
			Mathf.Log10(client.headsetData.highAlpha),
			Mathf.Log10(client.headsetData.lowBeta),
			Mathf.Log10(client.headsetData.highBeta),
			Mathf.Log10(client.headsetData.lowGamma),
			Mathf.Log10(client.headsetData.highGamma)
		};
		
		for(var i=0; i<axesCount; i++) {
			this.data[i].Add(data[i]);

			// Off-head draws a full circle. Otherwise a normalized value of 0 to 1 maps to 0.6 to
			// 1, so 0.5 gives 0.8, and the clamp bounds anything outside that range.
			var minExtentFactor = client.IsOffHead ? 1.0f : Mathf.Clamp(this.data[i].NormalizedValue * 0.4f + 0.6f, 0.2f, 1.0f);
			// The strict > keeps the first band on ties. index selects the colour for the largest
			// factor.
			if(minExtentFactor > currentMin) { currentMin = minExtentFactor; index = i; }
			targetAnchor[i] = CustomTransform.Rotate(angleSum, new Vector3(0, extent*minExtentFactor, 0));
			angleSum += angle;
		}
		
		targetColor = currentVisualization.lineColors[index];
	}

	public void CaptureCurveState()
	{
		// Trims from the end until there is room for one more, so the history holds at most
		// captureHistorySize curves.
		while(oldCurves.length >= currentVisualization.captureHistorySize)
		{
			var line = oldLines.Pop() as LineRenderer;
			line.enabled = false;
			
			oldCurves.Pop();
			var oldLineObject = oldLineObjects.Pop();
			Destroy(oldLineObject as Object);
			oldCurveColors.Pop();
		}
		
		var curveObject = new GameObject("Line"+Time.time);
		var lineObject = curveObject.AddComponent(typeof(LineRenderer)) as LineRenderer;
		lineObject.material = currentVisualization.lineMaterial;
		lineObject.SetWidth(currentVisualization.lineWidth, currentVisualization.lineWidth); 
		lineObject.SetColors(currentColor, currentColor);
		lineObject.SetVertexCount(vertexCount);
		
		oldLineObjects.Unshift(curveObject);
		// Clone gives a separate copy, because mainCurve is rewritten every frame.
		oldCurves.Unshift(mainCurve.Clone());
		oldLines.Unshift(lineObject);
		// Multiplying by this colour keeps RGB and scales alpha by captureColorMultiplicative.
		oldCurveColors.Unshift(currentColor*new Color(1.0f, 1.0f, 1.0f, currentVisualization.captureColorMultiplicative));

		// Starts hidden, since RenderCurve is what enables a captured line.
		lineObject.enabled = false;
	}

	public void SetCurrentPoints()
	{
		// Control-point distance scales with camera pixel width relative to 1200, so at 2400
		// pixels wide the offset is twice lineSmoothness.
		var normalizedSmoothness = mainCamera.pixelWidth / 1200.0f * currentVisualization.lineSmoothness;

		for(var i=0; i<axesCount; i++)
		{
			currentAnchor[i].x = Mathf.SmoothDamp(currentAnchor[i].x, targetAnchor[i].x, ref anchorVelocityX[i], currentVisualization.lineDamping);
			currentAnchor[i].y = Mathf.SmoothDamp(currentAnchor[i].y, targetAnchor[i].y, ref anchorVelocityY[i], currentVisualization.lineDamping);
			
			var a = currentAnchor[i];
			// (-y, x) is the anchor vector turned 90 degrees and scaled to length
			// normalizedSmoothness. The two controls lie on opposite sides along that tangent,
			// which keeps the curve smooth through each anchor.
			currentControlRight[i] = a + new Vector3(-a.y, a.x, 0) * (normalizedSmoothness / a.magnitude);
			currentControlLeft[i] = a + new Vector3(a.y, -a.x, 0) * (normalizedSmoothness / a.magnitude);
		}
	}

	/// <summary>
	/// Places a small sphere at the world position under a screen point and returns it to the
	/// caller.
	/// </summary>
	public GameObject DrawPoint(Vector3 point)
	{
		var pointObject =  GameObject.CreatePrimitive(PrimitiveType.Sphere);
		pointObject.transform.localScale = new Vector3(0.1f,0.1f,0.1f);
		pointObject.transform.localPosition = mainCamera.ScreenToWorldPoint( point );
		return pointObject;
	}
}
