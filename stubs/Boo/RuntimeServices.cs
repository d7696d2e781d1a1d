// Stand-in for Boo's runtime (Boo.Lang, Boo.Lang.Runtime), which no registry serves: the late binding
// that the converted UnityScript files call, done by reflection. Written from how src/ calls it.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace Boo.Lang
{
	/// <summary>Marks a member whose value is late-bound (duck-typed).</summary>
	[AttributeUsage(AttributeTargets.All)]
	public class DuckTypedAttribute : Attribute { }
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		const BindingFlags Instance = BindingFlags.Public | BindingFlags.Instance | BindingFlags.FlattenHierarchy;
		const BindingFlags Static = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;

		static Type TypeOf(object target, out object instance, out BindingFlags flags)
		{
			if (target == null) throw new NullReferenceException("Late-bound access on a null target.");
			if (target is Type t) { instance = null; flags = Static; return t; }
			instance = target; flags = Instance | BindingFlags.Static; return target.GetType();
		}

		static readonly System.Collections.Generic.Dictionary<(Type, BindingFlags, string), MethodInfo[]> methods = new System.Collections.Generic.Dictionary<(Type, BindingFlags, string), MethodInfo[]>();
		static readonly System.Collections.Generic.Dictionary<(Type, Type), MethodInfo> implicits = new System.Collections.Generic.Dictionary<(Type, Type), MethodInfo>();

		public static object Invoke(object target, string name, object[] args)
		{
			Type type = TypeOf(target, out object instance, out BindingFlags flags);
			args = args ?? new object[0];
			if (!methods.TryGetValue((type, flags, name), out MethodInfo[] named))
				methods[(type, flags, name)] = named = type.GetMethods(flags).Where(m => m.Name == name).ToArray();
			// The first overload, in reflection order, whose parameters take the arguments is the
			// one called. Boo's own runtime instead ranks every fitting candidate and picks the
			// closest match, so an overloaded name may reach a different method here.
			foreach (MethodInfo m in named)
			{
				object[] converted = Bind(m.GetParameters(), args);
				if (converted != null) return m.Invoke(m.IsStatic ? null : instance, BindingFlags.DoNotWrapExceptions, null, converted, null);
			}
			object member = TryGet(type, instance, flags, name, out bool found);
			if (found && member != null) return InvokeCallable(member, args);
			throw new MissingMemberException(type.FullName, name);
		}

		/// <summary>Matches arguments to parameters (params arrays and optional ones included); null when they do not fit.</summary>
		internal static object[] Bind(ParameterInfo[] ps, object[] args)
		{
			bool hasParams = ps.Length > 0 && ps[ps.Length - 1].IsDefined(typeof(ParamArrayAttribute), false);
			int fixedCount = hasParams ? ps.Length - 1 : ps.Length;
			if (args.Length > fixedCount && !hasParams) return null;
			var result = new object[ps.Length];
			for (int i = 0; i < fixedCount; i++)
			{
				if (i < args.Length)
				{
					if (!TryConvert(args[i], ps[i].ParameterType, out result[i])) return null;
				}
				else if (ps[i].HasDefaultValue) result[i] = ps[i].DefaultValue;
				else return null;
			}
			if (hasParams)
			{
				Type elem = ps[ps.Length - 1].ParameterType.GetElementType();
				if (args.Length == ps.Length && args[fixedCount] != null && ps[fixedCount].ParameterType.IsInstanceOfType(args[fixedCount]))
				{
					result[fixedCount] = args[fixedCount];
					return result;
				}
				int n = Math.Max(0, args.Length - fixedCount);
				var rest = System.Array.CreateInstance(elem, n);
				for (int i = 0; i < n; i++)
				{
					if (!TryConvert(args[fixedCount + i], elem, out object v)) return null;
					rest.SetValue(v, i);
				}
				result[fixedCount] = rest;
			}
			return result;
		}

		static bool IsNumeric(Type t) => t.IsPrimitive && t != typeof(bool) && t != typeof(char) && t != typeof(IntPtr) && t != typeof(UIntPtr);

		/// <summary>Converts as Boo does: numbers narrow (truncating) and widen, anything else must fit.</summary>
		internal static bool TryConvert(object value, Type type, out object result)
		{
			if (type.IsByRef) type = type.GetElementType();
			result = value;
			if (value == null) return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
			if (type.IsInstanceOfType(value)) return true;
			if (IsNumeric(type) && IsNumeric(value.GetType()) || type.IsEnum && IsNumeric(value.GetType()) || IsNumeric(type) && value is Enum)
			{
				object v = value is Enum ? Convert.ToInt64(value) : value;
				if ((v is float || v is double) && !(type == typeof(float) || type == typeof(double)))
					v = Math.Truncate(Convert.ToDouble(v));
				result = type.IsEnum ? Enum.ToObject(type, Convert.ToInt64(v)) : Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
				return true;
			}
			if (!implicits.TryGetValue((type, value.GetType()), out MethodInfo op))
				implicits[(type, value.GetType())] = op = type.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
					.FirstOrDefault(m => m.Name == "op_Implicit" && m.ReturnType == type && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
			if (op != null) { result = op.Invoke(null, new[] { value }); return true; }
			return false;
		}

		public static object Coerce(object value, Type toType)
		{
			if (TryConvert(value, toType, out object result)) return result;
			throw new InvalidCastException($"Cannot convert {value.GetType().FullName} to {toType.FullName}.");
		}

		static object TryGet(Type type, object instance, BindingFlags flags, string name, out bool found)
		{
			found = true;
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null && p.GetIndexParameters().Length == 0) return p.GetValue(p.GetMethod.IsStatic ? null : instance);
			FieldInfo f = type.GetField(name, flags);
			if (f != null) return f.GetValue(f.IsStatic ? null : instance);
			found = false;
			return null;
		}

		public static object GetProperty(object target, string name)
		{
			Type type = TypeOf(target, out object instance, out BindingFlags flags);
			object v = TryGet(type, instance, flags, name, out bool found);
			if (!found) throw new MissingMemberException(type.FullName, name);
			return v;
		}

		public static object SetProperty(object target, string name, object value)
		{
			Type type = TypeOf(target, out object instance, out BindingFlags flags);
			PropertyInfo p = type.GetProperty(name, flags);
			if (p != null && p.CanWrite)
			{
				p.SetValue(p.SetMethod.IsStatic ? null : instance, Coerce(value, p.PropertyType));
				return value;
			}
			FieldInfo f = type.GetField(name, flags);
			if (f != null)
			{
				f.SetValue(f.IsStatic ? null : instance, Coerce(value, f.FieldType));
				return value;
			}
			throw new MissingMemberException(type.FullName, name);
		}

		public static object GetSlice(object target, string name, object[] args)
		{
			object list = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
			switch (list)
			{
				case null: throw new NullReferenceException($"Indexing null ({name}).");
				case string s: return s[UnboxInt32(args[0])].ToString();
				case System.Array a: return a.GetValue(UnboxInt32(args[0]));
				case IList l: return l[UnboxInt32(args[0])];
				case IDictionary d: return d[args[0]];
			}
			return Invoke(list, "get_Item", args);
		}

		public static object SetSlice(object target, string name, object[] args)
		{
			object list = string.IsNullOrEmpty(name) ? target : GetProperty(target, name);
			object value = args[args.Length - 1];
			switch (list)
			{
				case null: throw new NullReferenceException($"Indexing null ({name}).");
				case System.Array a: a.SetValue(Coerce(value, a.GetType().GetElementType()), UnboxInt32(args[0])); return value;
				case UnityScript.Lang.Array ar: ar[UnboxInt32(args[0])] = value; return value;
				case IList l: l[UnboxInt32(args[0])] = value; return value;
				case IDictionary d: d[args[0]] = value; return value;
			}
			Invoke(list, "set_Item", args);
			return value;
		}

		public static IEnumerator GetEnumerator(object target)
		{
			if (target is IEnumerable e) return e.GetEnumerator();
			if (target is IEnumerator en) return en;
			throw new InvalidCastException($"{target?.GetType().FullName ?? "null"} is not enumerable.");
		}

		public static object InvokeCallable(object target, object[] args)
		{
			if (target is Delegate d)
			{
				object[] converted = Bind(d.Method.GetParameters(), args ?? new object[0]);
				if (converted == null) throw new ArgumentException($"Arguments do not fit {d.Method.Name}.");
				return d.DynamicInvoke(converted);
			}
			return Invoke(target, "Call", new object[] { args });
		}

		static bool IsNum(object o) => o != null && IsNumeric(o.GetType());

		public static object InvokeBinaryOperator(string op, object a, object b)
		{
			if (op == "op_Addition" && (a is string || b is string)) return ToText(a) + ToText(b);
			if (IsNum(a) && IsNum(b))
			{
				bool whole = !(a is float || a is double || b is float || b is double);
				if (whole)
				{
					long x = Convert.ToInt64(a), y = Convert.ToInt64(b);
					bool wide = a is long || b is long || a is ulong || b is ulong;
					object W(long r) => wide ? (object)r : (object)unchecked((int)r);
					switch (op)
					{
						case "op_Addition": return W(x + y);
						case "op_Subtraction": return W(x - y);
						case "op_Multiply": return W(x * y);
						case "op_Division": return W(x / y);
						case "op_Modulus": return W(x % y);
						case "op_ExclusiveOr": return W(x ^ y);
						case "op_BitwiseAnd": return W(x & y);
						case "op_BitwiseOr": return W(x | y);
						case "op_GreaterThan": return x > y;
						case "op_LessThan": return x < y;
						case "op_GreaterThanOrEqual": return x >= y;
						case "op_LessThanOrEqual": return x <= y;
					}
				}
				else
				{
					bool dbl = a is double || b is double;
					double x = Convert.ToDouble(a), y = Convert.ToDouble(b);
					if (!dbl) { x = (float)x; y = (float)y; }
					object R(double r) => dbl ? (object)r : (object)(float)r;
					switch (op)
					{
						case "op_Addition": return R(x + y);
						case "op_Subtraction": return R(x - y);
						case "op_Multiply": return R(x * y);
						case "op_Division": return R(x / y);
						case "op_Modulus": return R(x % y);
						case "op_GreaterThan": return x > y;
						case "op_LessThan": return x < y;
						case "op_GreaterThanOrEqual": return x >= y;
						case "op_LessThanOrEqual": return x <= y;
					}
				}
			}
			if (op == "op_ExclusiveOr" && a is bool p && b is bool q) return p ^ q;
			var candidates = new[] { a?.GetType(), b?.GetType() }.Where(t => t != null).Distinct()
				.SelectMany(t => t.GetMethods(BindingFlags.Public | BindingFlags.Static)).Where(m => m.Name == op);
			foreach (MethodInfo m in candidates)
			{
				object[] converted = Bind(m.GetParameters(), new[] { a, b });
				if (converted != null) return m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, converted, null);
			}
			throw new MissingMethodException($"No operator {op} for {a?.GetType().FullName ?? "null"} and {b?.GetType().FullName ?? "null"}.");
		}

		/// <summary>Text of a value as the game expects it: numbers in the invariant culture.</summary>
		internal static string ToText(object o) => o is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : o?.ToString() ?? "";

		public static string op_Addition(string a, object b) => a + ToText(b);
		public static string op_Addition(object a, string b) => ToText(a) + b;
		public static string op_Addition(string a, string b) => a + b;

		static bool IsNull(object o) => o == null || o is UnityEngine.Object u && u == null;

		public static bool EqualityOperator(object a, object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			if (IsNum(a) && IsNum(b)) return Convert.ToDouble(a) == Convert.ToDouble(b);
			if (a is Enum && IsNum(b) || IsNum(a) && b is Enum) return Convert.ToInt64(a) == Convert.ToInt64(b);
			MethodInfo op = a.GetType().GetMethod("op_Equality", new[] { a.GetType(), b.GetType() });
			if (op != null) return (bool)op.Invoke(null, BindingFlags.DoNotWrapExceptions, null, new[] { a, b }, null);
			return a.Equals(b);
		}

		public static bool ToBool(object o)
		{
			switch (o)
			{
				case null: return false;
				case bool b: return b;
				case string s: return s.Length > 0;
				case UnityEngine.Object u: return u != null;
			}
			if (IsNum(o)) return Convert.ToDouble(o) != 0;
			return true;
		}

		public static int UnboxInt32(object o) => (int)Coerce(o, typeof(int));
		public static float UnboxSingle(object o) => (float)Coerce(o, typeof(float));
		public static bool UnboxBoolean(object o) => (bool)Coerce(o, typeof(bool));
	}
}
