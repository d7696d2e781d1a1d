// Stand-in for UnityScript's runtime (UnityScript.Lang), which no registry serves: the dynamic Array
// of UnityScript, its late-binding services and its built-in functions. Written from how src/ calls them.
using System;
using System.Collections;
using System.Globalization;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	/// <summary>UnityScript's growable, duck-typed array.</summary>
	[Serializable]
	public class Array : CollectionBase
	{
		public Array() { }
		public Array(params object[] items) { InnerList.AddRange(items); }

		/// <summary>Elements are duck-typed, so they can go straight into typed parameters of late-bound calls.
		/// Setting past the end grows the array, as in JavaScript.</summary>
		public dynamic this[int index]
		{
			get => InnerList[index];
			set
			{
				while (Count <= index) InnerList.Add(null);
				InnerList[index] = value;
			}
		}

		public int length
		{
			get => Count;
			set
			{
				while (Count > value) InnerList.RemoveAt(Count - 1);
				while (Count < value) InnerList.Add(null);
			}
		}

		/// <summary>Adds a value and any more that follow it.</summary>
		public void Add(object value, params object[] items) { InnerList.Add(value); InnerList.AddRange(items); }
		public int push(params object[] items) { InnerList.AddRange(items); return Count; }
		public int Push(params object[] items) => push(items);
		public object Pop() { object o = InnerList[Count - 1]; InnerList.RemoveAt(Count - 1); return o; }
		public object Shift() { object o = InnerList[0]; InnerList.RemoveAt(0); return o; }
		public int Unshift(params object[] items) { InnerList.InsertRange(0, items); return Count; }
		public void Remove(object item) { InnerList.Remove(item); }
		/// <summary>Numbers by value, anything else by its text.</summary>
		public void Sort() => InnerList.Sort(Comparer.Create((a, b) => a is IConvertible && b is IConvertible && !(a is string) && !(b is string)
			? Convert.ToDouble(a).CompareTo(Convert.ToDouble(b))
			: string.CompareOrdinal(RuntimeServices.op_Addition("", a), RuntimeServices.op_Addition("", b))));
		public override string ToString() => Join(",");
		public string Join(string separator)
		{
			var parts = new string[Count];
			for (int i = 0; i < Count; i++) parts[i] = RuntimeServices.op_Addition("", InnerList[i]);
			return string.Join(separator, parts);
		}
	}

	static class Comparer
	{
		public static IComparer Create(Comparison<object> c) => new Fn(c);
		class Fn : IComparer { readonly Comparison<object> c; public Fn(Comparison<object> c) { this.c = c; } public int Compare(object a, object b) => c(a, b); }
	}

	public static class UnityBuiltins
	{
		public static int parseInt(string s) => int.Parse(s.Trim(), CultureInfo.InvariantCulture);
		public static int parseInt(float f) => (int)f;
		public static int parseInt(int i) => i;
		public static float parseFloat(string s) => float.Parse(s.Trim(), CultureInfo.InvariantCulture);
		public static float parseFloat(float f) => f;
		public static float parseFloat(int i) => i;
	}
}
