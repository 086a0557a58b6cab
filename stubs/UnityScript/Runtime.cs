// Stand-in for the UnityScript runtime (UnityScript.Lang, UnityBuiltins): the pieces the decompiled scripts call.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		List<object> items = new List<object>();

		public Array() { }
		public Array(System.Array array) : this((ICollection)array) { }
		public Array(ICollection collection)
		{
			foreach (object o in collection)
				items.Add(o);
		}

		public static implicit operator Array(System.Array array) { return new Array(array); }

		public int length { get { return items.Count; } }
		public int Count { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public void Add(object value) { items.Add(value); }
		public int Push(object value) { items.Add(value); return items.Count; }
		public void RemoveAt(int index) { items.RemoveAt(index); }

		public System.Array ToBuiltin(System.Type type)
		{
			System.Array result = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				result.SetValue(items[i], i);
			return result;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
	}
}

public static class UnityBuiltins
{
	public static float parseFloat(string value) { return float.Parse(value, CultureInfo.InvariantCulture); }
}
