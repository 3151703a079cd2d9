// The scene builder: scenes are C# methods marked [Scene("Name")] (host/Scenes/), found by reflection. After a scene
// method runs, Wire fills what the Unity editor would have: serialized fields still empty get placeholders.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>Marks a static method `static void X(SceneBuilder b)` (or without the argument) that builds a scene.</summary>
[AttributeUsage(AttributeTargets.Method)]
public class SceneAttribute : Attribute
{
	public readonly string Name;
	public SceneAttribute(string name) { Name = name; }
}

public class SceneBuilder
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>A new active object under parent (null: at the root) with the given components.</summary>
	public GameObject Add(string name, GameObject parent, params Type[] components)
	{
		var go = new GameObject(name, components);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}
	public GameObject Add(string name, params Type[] components) { return Add(name, null, components); }
	/// <summary>A new object named after T (or name) holding a T; returns the T.</summary>
	public T Add<T>(GameObject parent = null, string name = null) where T : Component { return Add(name ?? typeof(T).Name, parent, typeof(T)).GetComponent<T>(); }
	/// <summary>The child at path (a/b/c) under parent, made (empty, active) where missing.</summary>
	public GameObject Child(GameObject parent, string path)
	{
		var t = parent.transform;
		foreach (var part in path.Split('/')) t = t.Find(part) ?? Add(part, t.gameObject).transform;
		return t.gameObject;
	}
	/// <summary>Sets a field or property of any visibility; returns the target.</summary>
	public T Set<T>(T target, string member, object value)
	{
		for (var t = target.GetType(); t != null; t = t.BaseType)
		{
			var f = t.GetField(member, Any | BindingFlags.DeclaredOnly | BindingFlags.Static);
			if (f != null) { f.SetValue(target, value); return target; }
			var p = t.GetProperty(member, Any | BindingFlags.DeclaredOnly | BindingFlags.Static);
			if (p != null) { p.SetValue(target, value); return target; }
		}
		throw new ArgumentException(target.GetType().Name + " has no member " + member);
	}

	/// <summary>Fills each serialized field (public or [SerializeField], not [HideInInspector]) of the project's own
	/// components that is still empty: an engine/UI type gets a blank placeholder object, one of the project's component
	/// types the scene's object of that type; strings, arrays, lists and serializable classes get empty values.</summary>
	public static void Wire()
	{
		foreach (var go in EngineLoop.Objects.ToArray())
			foreach (var c in go.GetComponents<Component>().Where(c => !Engine(c.GetType())))
				for (var t = c.GetType(); t != null && !Engine(t); t = t.BaseType)
					foreach (var f in t.GetFields(Any | BindingFlags.DeclaredOnly))
						if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField)))
							&& !f.IsDefined(typeof(HideInInspector)) && f.GetValue(c) == null)
							f.SetValue(c, Placeholder(f.FieldType, c.GetType().Name + "." + f.Name));
	}
	static bool Engine(Type t) { return t.Assembly == typeof(GameObject).Assembly; }
	static object Placeholder(Type type, string name)
	{
		if (type == typeof(string)) return "";
		if (type.IsArray) return Array.CreateInstance(type.GetElementType(), 0);
		if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) return Activator.CreateInstance(type);
		if (typeof(Component).IsAssignableFrom(type))
		{
			if (!Engine(type)) return UnityEngine.Object.FindObjectOfType(type, true);
			return type.IsAbstract ? null : new GameObject(name).AddComponent(type);
		}
		if (type == typeof(GameObject)) return new GameObject(name);
		if (type == typeof(Sprite)) return Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(.5f, .5f));
		if (type == typeof(Texture2D) || type == typeof(Texture)) return new Texture2D(2, 2) { name = name };
		if (typeof(UnityEngine.Object).IsAssignableFrom(type))
			return type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null ? null : Activator.CreateInstance(type);
		if (type.IsClass && type.IsSerializable && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
			return Activator.CreateInstance(type);
		return null;
	}
}
