// Stand-in for UnityScript's runtime services (UnityScript.Lang.UnityRuntimeServices), which no registry
// serves: late binding over Boo's, plus what UnityScript adds (coroutines started when called,
// `length` on arrays and strings, value-type write-back).
using System;
using System.Collections;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public static class UnityRuntimeServices
	{
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			object result = RuntimeServices.Invoke(target, name, args);
			if (result is IEnumerator routine && target is UnityEngine.MonoBehaviour mb)
				return mb.StartCoroutine(routine);
			return result;
		}

		public static object GetProperty(object target, string name)
		{
			if (name == "length")
			{
				switch (target)
				{
					case System.Array a: return a.Length;
					case string s: return s.Length;
					case Array ar: return ar.length;
				}
			}
			return RuntimeServices.GetProperty(target, name);
		}

		public static IEnumerator GetEnumerator(object target) => RuntimeServices.GetEnumerator(target);

		/// <summary>Writes a changed loop value back; nothing to do unless a value type must be stored.</summary>
		public static void Update(IEnumerator enumerator, object value) { }

		public static void PropagateValueTypeChanges(ValueTypeChange[] changes)
		{
			foreach (ValueTypeChange change in changes) change.Propagate();
		}

		public abstract class ValueTypeChange
		{
			public abstract void Propagate();
		}

		public class MemberValueTypeChange : ValueTypeChange
		{
			readonly object target; readonly string member; readonly object value;
			public MemberValueTypeChange(object target, string member, object value) { this.target = target; this.member = member; this.value = value; }
			public override void Propagate()
			{
				// A value type read out of the member is a copy: store it back. A reference needs nothing,
				// and some members (transform) cannot be assigned.
				if (value != null && value.GetType().IsValueType) RuntimeServices.SetProperty(target, member, value);
			}
		}
	}
}
