// A stand-in for the runtime libraries of Unity's UnityScript and Boo, as the ported scripts call them.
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

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string a, string b) { return a + b; }
	}
}
