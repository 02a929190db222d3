using System.Collections.Generic;

// The last values of one band, and where the newest stands between the least and greatest of them.
[System.Serializable]
public class GraphData
{
	int size;
	List<float> values = new List<float>();

	public GraphData(int size)
	{
		this.size = size;
	}

	public void Add(float value)
	{
		if(float.IsNaN(value) || float.IsInfinity(value)) return;
		values.Add(value);
		if(values.Count > size) values.RemoveAt(0);
	}

	public float NormalizedValue
	{
		get
		{
			if(values.Count == 0) return 0;
			float min = values[0], max = values[0];
			foreach(var value in values) { if(value < min) min = value; if(value > max) max = value; }
			return max == min ? 0 : (values[values.Count - 1] - min) / (max - min);
		}
	}
}
