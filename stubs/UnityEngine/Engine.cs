// Stand-in for the Unity 4 engine (UnityEngine), which is not rebuilt: the frame loop and the small
// public API of the stand-in's own through which the host (example/) drives it: scenes, frames,
// input, the draw list, screen size, seed and prefs path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Behaviour> toStart = new List<Behaviour>();
		static readonly List<(Object target, float time)> toDestroy = new List<(Object, float)>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static string levelToLoad;
		static int building;
		static float fixedTime;

		/// <summary>While set, new GameObjects are assets (prefabs): kept out of the scene, only cloned.</summary>
		public static bool MakingAssets { get; set; }
		/// <summary>Every message exception logged so far (tests fail on any).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Where Debug output goes; the host prints it.</summary>
		public static Action<string> Log = s => Console.WriteLine(s);

		class Invocation { public MonoBehaviour target; public string name; public float time, repeat; }

		internal static IEnumerable<GameObject> Live => objects.Where(g => !g.destroyed).ToList();
		internal static void Register(GameObject g) => objects.Add(g);

		/// <summary>Forgets every object, scene and timer: a fresh engine (tests start from one).</summary>
		public static void Reset()
		{
			objects.Clear(); toStart.Clear(); toDestroy.Clear(); invokes.Clear(); coroutines.Clear(); scenes.Clear();
			Errors.Clear(); levelToLoad = null; building = 0; fixedTime = 0; MakingAssets = false;
			Application.loadedLevelName = ""; Time.Reset(); Input.Clear(); GUI.Reset(); Physics.Reset();
			Screen.showCursor = true; Screen.SetResolution(1024, 768, false);
		}

		public static void RegisterScene(string name, Action build) => scenes[name] = build;
		internal static bool HasScene(string name) => scenes.ContainsKey(name);

		/// <summary>Builds objects as a scene file holds them: Awake runs once all are built and set.</summary>
		public static void Build(Action build)
		{
			building++;
			int first = objects.Count;
			try { build(); }
			finally { building--; }
			if (building == 0) AwakeAll(objects.Skip(first).ToList());
		}

		/// <summary>Makes a prefab: an asset that is never in the scene.</summary>
		public static GameObject Asset(Func<GameObject> make)
		{
			bool was = MakingAssets;
			MakingAssets = true;
			try { return make(); }
			finally { MakingAssets = was; }
		}

		public static void LoadFirst(string name) { levelToLoad = name; DoLoad(); }

		internal static void RequestLoad(string name) => levelToLoad = name;

		static void DoLoad()
		{
			string name = levelToLoad;
			levelToLoad = null;
			if (!scenes.TryGetValue(name, out Action build)) { Debug.LogError($"Level '{name}' is not in the build."); return; }
			foreach (GameObject g in Live.Where(g => g.transform.parent == null && !g.keepOnLoad)) Kill(g);
			objects.RemoveAll(g => g.destroyed);
			Application.loadedLevelName = name;
			Build(build);
			foreach (GameObject g in Live.Where(g => g.activeInHierarchy))
				Send(g, "OnLevelWasLoaded", null, false);
		}

		static void AwakeAll(List<GameObject> created)
		{
			foreach (Component c in created.SelectMany(g => g.components)) Deserialised(c);
			foreach (GameObject g in created)
				if (g.activeInHierarchy)
					foreach (Component c in g.components.ToList()) Added(c);
		}

		/// <summary>What Unity's loading leaves in a script's serialised fields: a string is never null, nor an
		/// array, list or [Serializable] class.</summary>
		static void Deserialised(Component c)
		{
			if (c.GetType().Assembly == typeof(Engine).Assembly) return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Serialised(f) || typeof(Object).IsAssignableFrom(f.FieldType) || f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				f.SetValue(c, t == typeof(string) ? "" : t.IsArray ? System.Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true));
			}
		}

		internal static void Activated(GameObject g)
		{
			if (building > 0 || g.isAsset) return;
			foreach (Transform t in g.transform.SelfAndDescendants().ToList())
				if (t.gameObject.activeInHierarchy)
					foreach (Component c in t.gameObject.components.ToList()) Added(c);
		}

		/// <summary>A component comes alive: Awake at once, Start before its first Update.</summary>
		internal static void Added(Component c)
		{
			GameObject g = c.gameObject;
			if (building > 0 || g.isAsset || !g.activeInHierarchy || c.destroyed) return;
			if (c is Behaviour b)
			{
				if (b.awoken) return;
				b.awoken = true;
				if (c is MonoBehaviour) Call(b, "Awake", null, false);
				toStart.Add(b);
				b.pendingStart = true;
			}
		}

		internal static MethodInfo FindMethod(Type type, string name, int args)
		{
			if (methods.TryGetValue((type, name, args), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			return methods[(type, name, args)] = m;
		}

		/// <summary>Calls a script's message; an exception is logged, as Unity does, and the frame goes on.</summary>
		internal static bool Call(Behaviour target, string name, object value, bool hasValue)
		{
			MethodInfo m = hasValue ? FindMethod(target.GetType(), name, 1) : null;
			object[] args = null;
			if (m != null)
			{
				args = Boo.Lang.Runtime.RuntimeServices.Bind(m.GetParameters(), new[] { value });
				if (args == null) m = null;
			}
			if (m == null) { m = FindMethod(target.GetType(), name, 0); args = null; }
			if (m == null && !hasValue)
			{
				m = FindMethod(target.GetType(), name, 1);
				if (m != null) args = new object[] { m.GetParameters()[0].ParameterType.IsValueType ? Activator.CreateInstance(m.GetParameters()[0].ParameterType) : null };
			}
			if (m == null) return false;
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}

		internal static void Report(Exception e)
		{
			Errors.Add(e);
			Log($"Exception: {e}");
		}

		internal static bool Send(GameObject g, string name, object value, bool hasValue)
		{
			bool any = false;
			foreach (Component c in g.components.ToList())
				if (c is MonoBehaviour b && !c.destroyed) any |= Call(b, name, value, hasValue);
			return any;
		}

		// ---- Invoke and coroutines -------------------------------------------------------------

		internal static void AddInvoke(MonoBehaviour target, string name, float time, float repeat) =>
			invokes.Add(new Invocation { target = target, name = name, time = Time.time + time, repeat = repeat });
		internal static void CancelInvoke(MonoBehaviour target, string name) =>
			invokes.RemoveAll(i => i.target == (object)target && (name == null || i.name == name));
		internal static bool IsInvoking(MonoBehaviour target, string name) =>
			invokes.Any(i => i.target == (object)target && (name == null || i.name == name));

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static bool Ready(Coroutine co)
		{
			switch (co.waiting)
			{
				case float until: return Time.time >= until;
				case Coroutine other: return other.done;
				default: return true;
			}
		}

		/// <summary>Runs a coroutine up to its next yield.</summary>
		static void Step(Coroutine co)
		{
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); co.done = true; return; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				switch (y)
				{
					case IEnumerator nested: co.stack.Push(nested); continue;
					case WaitForSeconds w: co.waiting = Time.time + w.seconds; return;
					// Any other yielded value that is not a Coroutine, null included, resumes
					// after the next frame's Update. Unity instead resumes WaitForEndOfFrame after
					// rendering and WaitForFixedUpdate after the next fixed step.
					default: co.waiting = y; return;
				}
			}
			co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				// A coroutine whose GameObject is inactive is only skipped here and resumes once
				// it is active again. Unity stops such coroutines for good when their GameObject
				// is deactivated.
				if (co.owner == null) co.done = true;
				else if (!co.done && co.owner.gameObject.activeInHierarchy && Ready(co)) Step(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
			{
				if (i.target == null) { invokes.Remove(i); continue; }
				if (i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
				if (!Call(i.target, i.name, null, false)) Debug.LogError($"Trying to Invoke method: {i.target.GetType().Name}.{i.name} couldn't be called.");
			}
		}

		// ---- Destroy and Instantiate -----------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float t) => toDestroy.Add((obj, Time.time + t));

		static void Kill(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g)
			{
				foreach (Transform c in g.transform.Descendants().Reverse().ToList()) KillOne(c.gameObject);
				KillOne(g);
				g.transform.parent_?.children.Remove(g.transform);
			}
			else if (obj is Component c)
			{
				// In this stub, destroying a Transform destroys its whole GameObject. Unity
				// refuses instead, with an error that destroying the Transform component is not
				// allowed.
				if (c is Transform) { Kill(c.gameObject); return; }
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		static void KillOne(GameObject g)
		{
			foreach (Component c in g.components) { if (c is MonoBehaviour b && b.awoken) Call(b, "OnDestroy", null, false); }
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		static void EndOfFrame()
		{
			foreach (var d in toDestroy.Where(d => d.time <= Time.time).ToList())
			{
				toDestroy.Remove(d);
				Kill(d.target);
			}
			objects.RemoveAll(g => g.destroyed);
			toStart.RemoveAll(b => b.destroyed);
			if (levelToLoad != null) DoLoad();
		}

		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			bool was = MakingAssets;
			MakingAssets = false;
			GameObject copy;
			building++;
			try { copy = CloneTree(source, null, map); }
			finally { building--; MakingAssets = was; }
			foreach (var pair in map.ToList())
				if (pair.Key is Component from) { CopyFields(from, (Component)pair.Value, map); Deserialised((Component)pair.Value); }
			copy.name = source.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			if (building == 0) Activated(copy);
			return original is GameObject ? (Object)copy : (Object)map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<object, object> map)
		{
			var g = new GameObject(source.name) { tag = source.tag, layer = source.layer, activeSelf_ = source.activeSelf_ };
			map[source] = g;
			map[source.transform] = g.transform;
			Transform t = g.transform;
			t.localPosition_ = source.transform.localPosition_; t.localRotation_ = source.transform.localRotation_; t.localScale_ = source.transform.localScale_;
			if (parent != null) { t.parent_ = parent; parent.children.Add(t); }
			foreach (Component c in source.components.Skip(1))
			{
				Component n = g.AddComponentInternal(c.GetType());
				if (c is Behaviour b) ((Behaviour)n).enabled_ = b.enabled_;
				map[c] = n;
			}
			foreach (Transform child in source.transform.children) CloneTree(child.gameObject, t, map);
			return g;
		}

		static readonly Type[] unityStructs = { typeof(Vector2), typeof(Vector3), typeof(Quaternion), typeof(Rect), typeof(Color), typeof(Matrix4x4), typeof(Bounds) };

		/// <summary>Copies what Unity serialises; an engine component (the stand-in's own) is copied whole.</summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			bool engine = from.GetType().Assembly == typeof(Engine).Assembly;
			for (Type t = from.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engine ? f.IsInitOnly : !Serialised(f)) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map, engine));
				}
		}

		/// <summary>A field that Unity serialises: public or [SerializeField], not [NonSerialized] or readonly, of a serialisable type.</summary>
		static bool Serialised(FieldInfo f) =>
			(f.IsPublic || f.IsDefined(typeof(SerializeField))) && (f.Attributes & FieldAttributes.NotSerialized) == 0 && !f.IsInitOnly && Serialisable(f.FieldType);

		static bool Serialisable(Type t)
		{
			if (t.IsPrimitive || t == typeof(string) || t.IsEnum || unityStructs.Contains(t) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Serialisable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialisable(t.GetGenericArguments()[0]);
			return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(IEnumerable).IsAssignableFrom(t) && t.IsClass && t != typeof(object) && !t.IsAbstract && t.Namespace != "UnityScript.Lang";
		}

		static object CopyValue(object v, Dictionary<object, object> map, bool shallow)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out object m) ? m : o;
				case System.Array a when !shallow:
					var na = System.Array.CreateInstance(a.GetType().GetElementType(), a.Length);
					for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map, false), i);
					return na;
				case IList l when !shallow && v.GetType().IsGenericType:
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (object e in l) nl.Add(CopyValue(e, map, false));
					return nl;
			}
			Type t = v.GetType();
			if (shallow || t.IsValueType || t == typeof(string)) return v;
			object n = Activator.CreateInstance(t, true);
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				f.SetValue(n, CopyValue(f.GetValue(v), map, false));
			return n;
		}

		// ---- The frame -------------------------------------------------------------------------

		static IEnumerable<Behaviour> Behaviours() =>
			Live.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>().Where(b => b.enabled_ && !b.destroyed && b.awoken && !b.pendingStart)).ToList();

		/// <summary>Start runs before a script's first Update, whenever in the frame it was made.</summary>
		static void RunStarts()
		{
			foreach (Behaviour b in toStart.ToList())
			{
				if (b.destroyed || !b.enabled_ || !b.gameObject.activeInHierarchy) continue;
				toStart.Remove(b);
				b.pendingStart = false;
				if (b is MonoBehaviour) Call(b, "Start", null, false);
			}
		}

		static void Each(string message)
		{
			RunStarts();
			foreach (Behaviour b in Behaviours())
				if (b is MonoBehaviour && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, message, null, false);
		}

		/// <summary>Runs one frame of 1/60 s (scaled by Time.timeScale).</summary>
		public static void Frame()
		{
			Time.Advance();
			while (fixedTime + Time.fixedDeltaTime <= Time.time)
			{
				fixedTime += Time.fixedDeltaTime;
				Each("FixedUpdate");
				Physics.Step(Time.fixedDeltaTime);
			}
			Each("Update");
			RunInvokes();
			RunCoroutines();
			Each("LateUpdate");
			RunStarts();
			GUI.BeginFrame();
			// OnGUI runs once per frame here. Unity calls it at least twice a frame, for the
			// Layout and Repaint events, and once more for each input event.
			foreach (Behaviour b in Behaviours())
				if (b is MonoBehaviour && !b.destroyed) { GUI.BeginCall(); Call(b, "OnGUI", null, false); }
			GUI.EndFrame();
			Input.EndFrame();
			EndOfFrame();
		}

		/// <summary>Runs frames for the given seconds of unscaled frame time.</summary>
		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame();
		}
	}
}
