// Stands in for UnityEngine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Object
	{
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string _name;
		public virtual string name { get { return _name; } set { _name = value; } }

		static bool Dead(Object o) { return o is null || o.destroyed; }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public static bool operator ==(Object a, Object b) { return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ob ? this == ob : o == null && destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static Object Instantiate(Object original) { return Clone.Copy(original, null, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone.Copy(original, null, position, rotation); }
		public static Object Instantiate(Object original, Transform parent) { return Clone.Copy(original, parent, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone.Copy(original, null, null, null); }

		/// <summary>Carried out at the end of the frame (EngineLoop.Flush).</summary>
		public static void Destroy(Object obj) { if (!Dead(obj) && !EngineLoop.toDestroy.Contains(obj)) EngineLoop.toDestroy.Add(obj); }
		/// <summary>
		/// Empty in this stub, so the call has no effect, while Unity keeps the target alive across
		/// scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static Object FindObjectOfType(Type type) { return FindObjectOfType(type, false); }
		public static Object FindObjectOfType(Type type, bool includeInactive) { return FindObjectsOfType(type, includeInactive).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T), false).Cast<T>().ToArray(); }
		internal static Object[] FindObjectsOfType(Type type, bool includeInactive)
		{
			var r = new List<Object>();
			foreach (var go in EngineLoop.objects.ToArray())
				if (!go.destroyed && (includeInactive || go.activeInHierarchy))
				{
					if (type.IsInstanceOfType(go)) r.Add(go);
					r.AddRange(go.comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)));
				}
			return r.ToArray();
		}
	}


	public sealed partial class GameObject : Object
	{
		[NonSerialized] internal List<Component> comps = new List<Component>();
		[NonSerialized] internal bool asset, loaded;
		[NonSerialized] bool active = true;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components) : this(name, false)
		{
			foreach (var t in components) AddComponent(t);
		}
		internal GameObject(string name, bool isAsset)
		{
			this.name = name;
			asset = isAsset;
			Add(typeof(Transform));
			if (!asset) EngineLoop.objects.Add(this);
		}

		public Transform transform { get { return (Transform)comps[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get
			{
				for (var g = this; ; g = g.transform.parent.gameObject)
				{
					if (!g.active || g.destroyed) return false;
					if (g.transform.parent is null) return true;
				}
			}
		}
		/// <summary>
		/// Only compares strings, so a tag that is not defined just gives false here, while Unity
		/// reports an error for an undefined tag.
		/// </summary>
		public bool CompareTag(string t) { return tag == t; }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool before = activeInHierarchy;
			active = value;
			EngineLoop.Changed(this, before);
		}

		Component Add(Type t)
		{
			var c = (Component)Activator.CreateInstance(t, true);
			c.gameObject = this;
			comps.Add(c);
			return c;
		}
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(Transform) || componentType == typeof(RectTransform) && transform is RectTransform) return transform;
			if (componentType == typeof(RectTransform))
			{
				var old = transform;
				var rt = new RectTransform { gameObject = this };
				rt.CopyTransform(old);
				comps[0] = rt;
				return rt;
			}
			var c = Add(componentType);
			if (EngineLoop.loaded && !asset && activeInHierarchy) EngineLoop.Wake(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return comps.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component[] GetComponents(Type type) { return comps.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
		{
			var r = new List<Component>();
			r.AddRange(GetComponents(type));
			foreach (Transform ch in transform) if (includeInactive || ch.gameObject.activeInHierarchy) r.AddRange(ch.gameObject.GetComponentsInChildren(type, includeInactive));
			return r.ToArray();
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }


		public static GameObject Find(string name)
		{
			var parts = name.Trim('/').Split('/');
			foreach (var go in EngineLoop.objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				var t = go.transform;
				bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.name == parts[i]; }
				if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
			}
			return null;
		}
	}

	public partial class Component : Object
	{
		[NonSerialized] GameObject _go;
		public GameObject gameObject { get { return _go; } internal set { _go = value; } }
		public Transform transform { get { return _go.transform; } }
		public override string name { get { return _go.name; } set { _go.name = value; } }
		public string tag { get { return _go.tag; } set { _go.tag = value; } }
		public bool CompareTag(string t) { return _go.tag == t; }
		public Component GetComponent(Type type) { return _go.GetComponent(type); }
		public T GetComponent<T>() { return _go.GetComponent<T>(); }
		public Component[] GetComponents(Type type) { return _go.GetComponents(type); }
		public T[] GetComponents<T>() { return _go.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type, bool includeInactive = false) { return _go.GetComponentInChildren(type, includeInactive); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return _go.GetComponentInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return _go.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return _go.GetComponentsInChildren<T>(includeInactive); }
	}

	public partial class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[NonSerialized] Transform _parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		internal void CopyTransform(Transform o)
		{
			localPosition = o.localPosition; localRotation = o.localRotation; localScale = o.localScale;
			_parent = o._parent; children = o.children;
			foreach (var c in children) c._parent = this;
			if (_parent != null) _parent.children[_parent.children.IndexOf(o)] = this;
		}

		public Transform parent { get { return _parent; } set { SetParent(value, true); } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, _parent)) return;
			bool before = gameObject.activeInHierarchy;
			Vector3 pos = position; Quaternion rot = rotation; Vector3 sc = lossyScale;
			if (_parent != null) _parent.children.Remove(this);
			_parent = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos; rotation = rot;
				var ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(sc.x, ps.x), Div(sc.y, ps.y), Div(sc.z, ps.z));
			}
			EngineLoop.Changed(gameObject, before);
		}
		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (var part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		internal Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		internal Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			var v = Quaternion.Inverse(rotation) * (p - position);
			var s = lossyScale;
			return new Vector3(Div(v.x, s.x), Div(v.y, s.y), Div(v.z, s.z));
		}
	}

	public partial class Behaviour : Component
	{
		bool _enabled = true;
		public bool enabled
		{
			get { return _enabled; }
			set { if (_enabled == value) return; _enabled = value; EngineLoop.Enabled(this); }
		}
		public bool isActiveAndEnabled { get { return _enabled && gameObject.activeInHierarchy; } }
	}

	public partial class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started, onEnabled;
		[NonSerialized] internal System.Reflection.MethodInfo[] loop;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutine.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName)
		{
			var r = EngineLoop.Send(this, methodName, null, false) as IEnumerator;
			return r == null ? null : Coroutine.Start(this, r, methodName);
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.Stop(); }
		public void StopCoroutine(IEnumerator routine) { foreach (var c in Coroutine.all.Where(c => c.owner == this && c.root == routine).ToList()) c.Stop(); }
		public void StopCoroutine(string methodName) { foreach (var c in Coroutine.all.Where(c => c.owner == this && c.method == methodName).ToList()) c.Stop(); }

		public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { EngineLoop.invokes.Add(new EngineLoop.Invocation { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { EngineLoop.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { EngineLoop.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
	}
}
