// Stands in for Unity's player loop: messages by name, the frame clock, coroutines, Invoke, 2D physics steps,
// Instantiate's copy. EngineLoop is the host-facing control (not a Unity type).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		public static event Action OnFrame;
		public static event Action OnReset;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static bool loaded;
		static float fixedAcc;
		/// <summary>
		/// Every frame advances time by exactly 1/30 s. Unity's deltaTime instead follows the real
		/// time the frame took.
		/// </summary>
		public const float FrameTime = 1f / 30f;

		/// <summary>Set by Application.Quit; the host ends the run when it sees it.</summary>
		public static bool QuitRequested;
		/// <summary>Input the host sets: touch/left button held, pointer position, keys pressed for the next frame.</summary>
		public static bool PointerHeld;
		public static Vector3 PointerPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		public static readonly HashSet<KeyCode> PendingKeys = new HashSet<KeyCode>();
		/// <summary>Every live scene object, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => !o.destroyed); } }

		internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

		/// <summary>Ends the current scene: destroys everything, clears time and input, raises OnReset.</summary>
		public static void Reset()
		{
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
			objects.Clear(); toDestroy.Clear(); invokes.Clear(); Coroutine.all.Clear(); Contacts2D.Clear();
			loaded = false; QuitRequested = false; PointerHeld = false; PendingKeys.Clear(); fixedAcc = 0;
			PointerPosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
			Time.Reset(); Input.Reset(); Random.InitState(0); Resources.cache.Clear(); PlayerPrefs.cache = null;
			OnReset?.Invoke();
		}

		/// <summary>Loads the built scene as Unity does: Awake and OnEnable on each active object in order.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (var go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.comps.ToArray()) Wake(c);
		}

		static readonly string[] loopMessages = { "Start", "FixedUpdate", "Update", "LateUpdate" };
		static readonly Dictionary<Type, MethodInfo[]> loops = new Dictionary<Type, MethodInfo[]>();
		/// <summary>The frame messages a behaviour has (null when none).</summary>
		static MethodInfo[] Loop(MonoBehaviour m)
		{
			if (m.loop != null) return m.loop.Length == 0 ? null : m.loop;
			var t = m.GetType();
			if (!loops.TryGetValue(t, out var l))
			{
				l = loopMessages.Select(n => Method(Methods(n, 0), t, n, 0)).ToArray();
				if (l.All(x => x == null)) l = new MethodInfo[0];
				loops[t] = l;
			}
			m.loop = l;
			return l.Length == 0 ? null : l;
		}
		static void Each(List<MonoBehaviour> list, int msg)
		{
			foreach (var m in list)
			{
				var mi = m.loop[msg];
				if (mi != null && !m.destroyed && m.isActiveAndEnabled) Call(m, mi, null);
			}
		}

		/// <summary>One frame of 1/30 s: time, input, Start, fixed steps (physics, triggers), Update, Invoke, coroutines, LateUpdate, OnFrame.</summary>
		public static void Frame()
		{
			Time.Advance(FrameTime);
			Input.Advance(PointerHeld, PendingKeys);
			PendingKeys.Clear();
			var live = new List<MonoBehaviour>(); var bodies = new List<Rigidbody2D>(); var boxes = new List<BoxCollider2D>();
			foreach (var g in objects.ToArray())
				if (g.activeInHierarchy)
					foreach (var c in g.comps)
						if (c is MonoBehaviour m) { if (m.enabled && Loop(m) != null) live.Add(m); }
						else if (c is Rigidbody2D rb) bodies.Add(rb);
						else if (c is BoxCollider2D box) boxes.Add(box);
			foreach (var m in live) if (!m.started && !m.destroyed && m.isActiveAndEnabled) { m.started = true; Call(m, m.loop[0], null); }
			for (fixedAcc += Time.deltaTime; fixedAcc >= Time.fixedDeltaTime - 1e-5f; fixedAcc -= Time.fixedDeltaTime)
			{
				Each(live, 1);
				Contacts2D.Step(Time.fixedDeltaTime, bodies, boxes);
			}
			Each(live, 2);
			foreach (var inv in invokes.Where(i => i.due <= Time.time + 1e-5f).ToList())
			{
				if (!invokes.Contains(inv)) continue;
				if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
				if (inv.owner.destroyed) invokes.Remove(inv); else Send(inv.owner, inv.method, null);
			}
			Coroutine.Run(false);
			Each(live, 3);
			Coroutine.Run(true);
			Flush();
			OnFrame?.Invoke();
		}

		/// <summary>Carries out the Destroy calls made so far (Unity does this at the end of the frame).</summary>
		public static void Flush()
		{
			while (toDestroy.Count > 0) { var o = toDestroy[0]; toDestroy.RemoveAt(0); DestroyNow(o); }
		}

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) Deactivate(go);
				var t = go.transform;
				if (t.parent != null) t.parent.children.Remove(t);
				Kill(go);
			}
			else if (o is MonoBehaviour m)
			{
				if (m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable", null); }
				if (m.awoken) Send(m, "OnDestroy", null);
				Gone(m);
			}
			else if (o is Component c && !(c is Transform)) { c.gameObject.comps.Remove(c); c.destroyed = true; }
			else o.destroyed = true;
		}
		static void Kill(GameObject go)
		{
			foreach (Transform ch in go.transform) Kill(ch.gameObject);
			foreach (var m in go.comps.OfType<MonoBehaviour>().ToArray()) if (m.awoken) Send(m, "OnDestroy", null);
			foreach (var c in go.comps.ToArray()) Gone(c);
			objects.Remove(go);
			go.destroyed = true;
		}
		static void Gone(Component c)
		{
			if (c is MonoBehaviour m) { Coroutine.StopAll(m); invokes.RemoveAll(i => i.owner == m); }
			if (!(c is Transform)) c.gameObject.comps.Remove(c);
			c.destroyed = true;
		}

		internal static void Wake(Component c)
		{
			if (!(c is MonoBehaviour m) || m.destroyed) return;
			if (!m.awoken) { m.awoken = true; Send(m, "Awake", null); }
			if (m.enabled && !m.onEnabled && !m.destroyed && m.gameObject.activeInHierarchy) { m.onEnabled = true; Send(m, "OnEnable", null); }
		}
		static void Activate(GameObject go)
		{
			foreach (var c in go.comps.ToArray()) Wake(c);
			foreach (Transform ch in go.transform) if (ch.gameObject.activeInHierarchy) Activate(ch.gameObject);
		}
		static void Deactivate(GameObject go)
		{
			foreach (var m in go.comps.OfType<MonoBehaviour>().ToArray())
			{
				Coroutine.StopAll(m);
				if (m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable", null); }
			}
			foreach (Transform ch in go.transform) if (ch.gameObject.activeSelf) Deactivate(ch.gameObject);
		}
		internal static void Changed(GameObject go, bool before)
		{
			if (!loaded || go.asset || go.destroyed || before == go.activeInHierarchy) return;
			if (before) Deactivate(go); else Activate(go);
		}
		internal static void Enabled(Behaviour b)
		{
			if (!loaded || !(b is MonoBehaviour m) || m.gameObject.asset || !m.gameObject.activeInHierarchy) return;
			if (m.enabled) Wake(m);
			else if (m.onEnabled) { m.onEnabled = false; Send(m, "OnDisable", null); }
		}

		static readonly Dictionary<(string, int), Dictionary<Type, MethodInfo>> methods = new Dictionary<(string, int), Dictionary<Type, MethodInfo>>();
		static Dictionary<Type, MethodInfo> Methods(string name, int argc)
		{
			if (!methods.TryGetValue((name, argc), out var d)) methods[(name, argc)] = d = new Dictionary<Type, MethodInfo>();
			return d;
		}
		static MethodInfo Method(Dictionary<Type, MethodInfo> cache, Type t, string name, int argc)
		{
			if (cache.TryGetValue(t, out var mi)) return mi;
			for (var b = t; b != null && mi == null; b = b.BaseType)
				mi = b.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition).OrderBy(x => x.GetParameters().Length == argc ? 0 : 1)
					.FirstOrDefault(x => x.GetParameters().Length == argc || x.GetParameters().Length == 0);
			return cache[t] = mi;
		}

		/// <summary>Calls a message by name as Unity does (any visibility; an IEnumerator result runs as a coroutine); exceptions are logged.</summary>
		public static object Send(object target, string name, object[] args, bool coroutine = true)
		{
			int argc = args == null ? 0 : args.Length;
			return Call(target, Method(Methods(name, argc), target.GetType(), name, argc), args, coroutine);
		}
		static object Call(object target, MethodInfo mi, object[] args, bool coroutine = true)
		{
			if (mi == null) return null;
			object r;
			try { r = mi.Invoke(target, mi.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (coroutine && r is IEnumerator e2 && target is MonoBehaviour mb) { Coroutine.Start(mb, e2, null); return null; }
			return r;
		}
	}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal static List<Coroutine> all = new List<Coroutine>();
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal string method;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		object wait;
		float until;
		int frame;
		internal bool done;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (EngineLoop.loaded && !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = owner, root = routine, method = method };
			c.stack.Push(routine);
			all.Add(c);
			c.Step();
			return c;
		}
		internal void Stop() { done = true; all.Remove(this); }
		internal static void StopAll(MonoBehaviour m) { foreach (var c in all.Where(c => c.owner == m).ToList()) c.Stop(); }

		void Step()
		{
			while (!done)
			{
				var top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); Stop(); return; }
				if (done) return;
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0) { Stop(); return; }
					continue;
				}
				var cur = top.Current;
				if (cur is IEnumerator nested) { stack.Push(nested); continue; }
				wait = cur; frame = Time.frameCount;
				if (cur is WaitForSeconds w) until = Time.time + w.seconds;
				return;
			}
		}
		bool Ready(bool endOfFrame)
		{
			if (wait is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (wait is WaitForSeconds) return Time.time >= until - 1e-5f;
			if (wait is Coroutine c) return c.done;
			// Any other yielded value, null included, resumes on the first frame after the one in
			// which it was yielded. Unity instead waits for an AsyncOperation to finish and for
			// WaitForFixedUpdate's fixed step.
			return Time.frameCount > frame;
		}
		internal static void Run(bool endOfFrame)
		{
			foreach (var c in all.ToList())
				if (!c.done && (c.owner == null || !c.owner.destroyed) && c.Ready(endOfFrame)) c.Step();
		}
	}

	public partial class YieldInstruction { }
	public sealed partial class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }

	/// <summary>Instantiate: a deep copy of a GameObject tree (or of a component's object) with serialized field values,
	/// references inside the copied tree pointing to the copy.</summary>
	static class Clone
	{
		internal static Object Copy(Object original, Transform parent, Vector3? pos, Quaternion? rot)
		{
			if (original is null) throw new ArgumentException("The Object you want to instantiate is null.");
			var srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var o = (Object)Activator.CreateInstance(original.GetType(), true);
				CopyFields(original, o, new Dictionary<object, object>());
				o.name = original.name + "(Clone)";
				return o;
			}
			var map = new Dictionary<object, object>();
			var copy = Tree(srcGo, map);
			foreach (var kv in map.ToList()) if (kv.Key is Component c) CopyFields(c, kv.Value, map);
			copy.name = srcGo.name + "(Clone)";
			var t = copy.transform;
			if (parent != null) t.SetParent(parent, pos.HasValue);
			if (pos.HasValue) { t.position = pos.Value; t.rotation = rot.Value; }
			if (EngineLoop.loaded && copy.activeInHierarchy) EngineLoop.Changed(copy, false);
			return original is GameObject ? copy : (Object)map[original];
		}
		static GameObject Tree(GameObject src, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false) { tag = src.tag };
			if (!src.activeSelf) go.SetActive(false);
			map[src] = go;
			if (src.transform is RectTransform) go.AddComponent(typeof(RectTransform));
			map[src.transform] = go.transform;
			foreach (var c in src.comps.Skip(1))
			{
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.gameObject = go;
				go.comps.Add(n);
				map[c] = n;
			}
			foreach (Transform ch in src.transform) Tree(ch.gameObject, map).transform.SetParent(go.transform, false);
			return go;
		}
		static bool Serialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsNotSerialized || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false) || f.DeclaringType.Assembly == typeof(Object).Assembly;
		}
		internal static void CopyFields(object from, object to, Dictionary<object, object> map)
		{
			for (var t = from.GetType(); t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (Serialized(f)) f.SetValue(to, Value(f.GetValue(from), map));
		}
		static object Value(object v, Dictionary<object, object> map)
		{
			if (v == null || v is string || v.GetType().IsPrimitive || v.GetType().IsEnum) return v;
			// A Dictionary field ends up shared between the original and the copy. Unity does not
			// serialize dictionaries, so in Unity the copy keeps whatever its field initializer
			// made.
			if (v is IDictionary || v is Delegate) return v;
			if (v is Object) return map.TryGetValue(v, out var m) ? m : v;
			// An object met twice within one Instantiate is copied once, so references that were
			// shared stay shared in the copy. Unity's plain serialization gives each field its own
			// copy unless SerializeReference is used.
			if (map.TryGetValue(v, out var done)) return done;
			var t = v.GetType();
			if (v is Array a)
			{
				var na = Array.CreateInstance(t.GetElementType(), a.Length);
				map[v] = na;
				for (int i = 0; i < a.Length; i++) na.SetValue(Value(a.GetValue(i), map), i);
				return na;
			}
			if (v is IList l && t.IsGenericType)
			{
				var nl = (IList)Activator.CreateInstance(t);
				map[v] = nl;
				foreach (var x in l) nl.Add(Value(x, map));
				return nl;
			}
			if (t.IsValueType) return v;
			// An instance of a class that is not marked serializable is shared with the copy
			// rather than copied. Unity does not serialize such a field at all.
			if (!t.IsSerializable) return v;
			var n = Activator.CreateInstance(t, true);
			map[v] = n;
			CopyFields(v, n, map);
			return n;
		}
	}
}
