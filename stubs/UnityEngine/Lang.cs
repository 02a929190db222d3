// A stand-in for the runtime library of Unity's UnityScript: the Array that VisualizationController keeps its captured curves in.
using System.Collections.Generic;

namespace UnityScript.Lang
{
	public class Array
	{
		List<object> items = new List<object>();
		public int length { get { return items.Count; } }
		public object this[int index] { get { return items[index]; } set { items[index] = value; } }
		public object Pop() { object last = items[items.Count - 1]; items.RemoveAt(items.Count - 1); return last; }
		public void Unshift(object item) { items.Insert(0, item); }
	}
}
