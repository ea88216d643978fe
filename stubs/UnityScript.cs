// Stand-in for the engine's script-language runtime (UnityScript.Lang): a small working
// replacement with a real list, real integer parsing and enumeration.
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>An ordered list of objects.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array(params object[] values) { items.AddRange(values); }

		public static implicit operator Array(string[] values) { return new Array(values); }

		/// <summary>Setting it shortens the list; 0 clears it.</summary>
		public int length
		{
			get { return items.Count; }
			set { items.RemoveRange(value, items.Count - value); }
		}

		public int Count { get { return items.Count; } }

		public object this[int index] { get { return items[index]; } set { items[index] = value; } }

		public int Push(object value)
		{
			items.Add(value);
			return items.Count;
		}

		public int push(object value) { return Push(value); }

		public void RemoveAt(int index) { items.RemoveAt(index); }

		public void Remove(object value) { items.Remove(value); }

		/// <summary>The items from start up to, not including, end.</summary>
		public Array Slice(int start, int end) { return new Array(items.GetRange(start, end - start).ToArray()); }

		public string Join(string separator) { return string.Join(separator, items); }

		/// <summary>Walks the live list by index, so a removal while walking shifts what comes next.</summary>
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < items.Count; i++) yield return items[i];
		}
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string value) { return int.Parse(value, CultureInfo.InvariantCulture); }

		/// <summary>Drops the fraction: 12.9 gives 12.</summary>
		public static int parseInt(float value) { return (int)value; }
	}

	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object value) { return ((IEnumerable)value).GetEnumerator(); }
	}
}
