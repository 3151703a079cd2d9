// The start: builds a scene, loads it as Unity does, runs frames and the commands read from standard input
// (wait, tap, key, call, show, pause, resume, quit). Tests use the same Runner.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public class Runner
{
	const BindingFlags Any = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
	readonly string scene, data;
	TextWriter output;
	bool ended;

	public Runner(string scene = "Main", string dataFolder = null) { this.scene = scene; data = dataFolder; }

	public static int Main(string[] args)
	{
		var r = new Runner(args.Length > 0 ? args[0] : "Main");
		r.Start(Console.Out);
		string line;
		while (!r.ended && (line = Console.In.ReadLine()) != null)
		{
			try { r.Execute(line); }
			catch (Exception e) { Console.Error.WriteLine("Error: " + (e is TargetInvocationException ? e.InnerException : e).Message); }
		}
		r.End();
		return 0;
	}

	/// <summary>Runs the scene with the given command lines; returns what `show` printed.</summary>
	public string Run(string commands)
	{
		var sw = new StringWriter();
		Start(sw);
		foreach (var line in commands.Split('\n'))
			if (!ended) Execute(line);
		End();
		return sw.ToString().TrimEnd('\n');
	}

	/// <summary>Sets PUNCH_DATA (when given), resets the engine, builds the scene, wires it, loads it.</summary>
	public void Start(TextWriter output)
	{
		this.output = output;
		CultureInfo.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
		if (data != null) Environment.SetEnvironmentVariable("PUNCH_DATA", data);
		EngineLoop.Reset();
		var m = Types().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			.FirstOrDefault(x => x.GetCustomAttribute<SceneAttribute>()?.Name == scene);
		if (m == null) throw new ArgumentException("No scene " + scene);
		m.Invoke(null, m.GetParameters().Length == 0 ? null : new object[] { new SceneBuilder() });
		SceneBuilder.Wire();
		EngineLoop.Load();
		EngineLoop.Flush();
		Check();
	}

	/// <summary>One command line. Ends the run on quit or when the game called Application.Quit.</summary>
	public void Execute(string line)
	{
		var w = line.Trim().Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0 || ended) return;
		var arg = w.Length > 1 ? w[1].Trim() : "";
		switch (w[0])
		{
			case "wait":
				for (int i = (int)Math.Round(double.Parse(arg) * 30); i > 0 && !ended; i--) Frame();
				break;
			case "tap":
				for (int i = arg == "" ? 1 : int.Parse(arg); i > 0 && !ended; i--)
				{
					EngineLoop.PointerHeld = true; Frame();
					EngineLoop.PointerHeld = false; if (!ended) Frame();
					// NGUI sends the click to what lies under the touch: the scene's play area, where it has one.
					if (!ended && GameObject.Find("TouchArea") is GameObject area) { Broadcast(new[] { area }, "OnClick"); Check(); }
				}
				break;
			case "key":
				EngineLoop.PendingKeys.Add((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				Frame();
				break;
			case "call": Call(arg); break;
			case "show": output.WriteLine(Format(Show(arg))); break;
			case "pause": Broadcast("OnApplicationPause", true); break;
			case "resume": Broadcast("OnApplicationPause", false); break;
			case "quit": End(); break;
			default: throw new ArgumentException("Unknown command: " + line);
		}
		Check();
	}

	/// <summary>Ends the run as Unity does on quit: OnApplicationQuit on every active behaviour.</summary>
	public void End()
	{
		if (ended) return;
		ended = true;
		Broadcast("OnApplicationQuit");
		// then the scene is unloaded, as Unity does at quit (OnDisable/OnDestroy: DsCrossPromotion ends its request thread there)
		foreach (var go in EngineLoop.Objects.Where(g => g.transform.parent == null).ToArray()) UnityEngine.Object.Destroy(go);
		EngineLoop.Flush();
	}

	void Frame() { EngineLoop.Frame(); Check(); }
	void Check() { if (EngineLoop.QuitRequested) End(); }

	static void Broadcast(string message, params object[] args) { Broadcast(EngineLoop.Objects.ToArray().Where(g => g.activeInHierarchy), message, args); }
	static void Broadcast(IEnumerable<GameObject> objects, string message, params object[] args)
	{
		foreach (var m in objects.SelectMany(g => g.GetComponents<MonoBehaviour>()).ToArray())
			EngineLoop.Send(m, message, args);
		EngineLoop.Flush();
	}

	static Type[] types;
	static int loadedAssemblies;
	/// <summary>The project's types (game, host, tests), then the stand-ins'.</summary>
	static Type[] Types()
	{
		try { Assembly.Load("Game"); } catch (FileNotFoundException) { }
		var all = AppDomain.CurrentDomain.GetAssemblies();
		if (types != null && all.Length == loadedAssemblies) return types;
		loadedAssemblies = all.Length;
		return types = all.Where(a => !a.IsDynamic && !new[] { "System", "Microsoft", "xunit", "Newtonsoft", "netstandard", "mscorlib" }.Any(a.FullName.StartsWith))
			.OrderBy(a => a == typeof(GameObject).Assembly ? 1 : 0).SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null); } }).ToArray();
	}
	static Type FindType(string name)
	{
		return Types().FirstOrDefault(t => t.Name == name || t.FullName == name) ?? throw new ArgumentException("No type " + name);
	}
	/// <summary>The scene's object of that type, active or not; Type@Name: the one on the object of that name.</summary>
	static object Target(string name)
	{
		var w = name.Split('@');
		var t = FindType(w[0]);
		if (!typeof(UnityEngine.Object).IsAssignableFrom(t)) return null;
		return w.Length == 1 ? UnityEngine.Object.FindObjectOfType(t, true) : EngineLoop.Objects.Where(g => g.name == w[1]).Select(g => g.GetComponent(t)).FirstOrDefault(c => c);
	}

	/// <summary>call Type[@Name][.member...].Method [args]: on the scene's object of that type (or static), or on the value of the
	/// member path as show walks it, arguments converted to the parameter types.</summary>
	void Call(string text)
	{
		var parts = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		int dot = parts[0].LastIndexOf('.');
		var path = parts[0].Substring(0, dot);
		object target = path.Contains('.') ? Show(path) ?? throw new ArgumentException(path + " is null") : null;
		var type = target?.GetType() ?? FindType(path.Split('@')[0]);
		var args = parts.Skip(1).ToArray();
		var mi = type.GetMethods(Any).FirstOrDefault(x => x.Name == parts[0].Substring(dot + 1) && x.GetParameters().Length == args.Length)
			?? throw new ArgumentException("No method " + parts[0] + " with " + args.Length + " arguments");
		// The methods of Shop and IAPMgr that take one bool are the purchase results they hand to the store: only the store answers them.
		if ((mi.DeclaringType == typeof(Shop) || mi.DeclaringType == typeof(IAPMgr)) && mi.GetParameters().Select(p => p.ParameterType).SequenceEqual(new[] { typeof(bool) }))
			throw new ArgumentException(parts[0] + " is a purchase's result: only the store answers a purchase");
		if (!mi.IsStatic) target ??= Target(path) ?? throw new ArgumentException("No " + path + " in the scene");
		var ps = mi.GetParameters();
		try { mi.Invoke(target, args.Select((a, i) => Convert(a, ps[i].ParameterType)).ToArray()); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		EngineLoop.Flush();
	}
	static object Convert(string s, Type t)
	{
		if (t.IsEnum) return Enum.Parse(t, s, true);
		return System.Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
	}

	/// <summary>show Type[@Name].member[.member...]: a static member or one on the scene's object of that type (and name).</summary>
	static object Show(string path)
	{
		var names = path.Split('.');
		var type = FindType(names[0].Split('@')[0]);
		object v = null;
		for (int i = 1; i < names.Length; i++)
		{
			if (i == 1 && Member(type, names[1], null, out v)) continue;
			if (i == 1) v = Target(names[0]) ?? throw new ArgumentException("No " + names[0] + " in the scene");
			if (v == null || v is UnityEngine.Object o && !o) throw new ArgumentException(path + ": null before " + names[i]);
			if (!Member(v.GetType(), names[i], v, out v)) throw new ArgumentException(path + ": no member " + names[i]);
		}
		return names.Length == 1 ? Target(names[0]) : v;
	}
	static bool Member(Type t, string n, object target, out object value)
	{
		var flags = target == null ? BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy : Any;
		value = null;
		if (n.EndsWith("()"))
		{
			var mi = t.GetMethods(flags).FirstOrDefault(x => x.Name == n.Substring(0, n.Length - 2) && x.GetParameters().Length == 0);
			if (mi == null) return false;
			value = mi.Invoke(target, null);
			return true;
		}
		for (var b = t; b != null; b = b.BaseType)
		{
			var f = b.GetField(n, flags | BindingFlags.DeclaredOnly);
			if (f != null) { value = f.GetValue(target); return true; }
			var p = b.GetProperty(n, flags | BindingFlags.DeclaredOnly);
			if (p != null && p.GetIndexParameters().Length == 0) { value = p.GetValue(target); return true; }
		}
		return false;
	}
	/// <summary>A label (anything with a string `text`) prints its text, a GameObject "active"/"inactive" (activeSelf),
	/// a collection its items, a destroyed object "null", anything else ToString().</summary>
	static string Format(object v)
	{
		if (v == null || v is UnityEngine.Object o && !o) return "null";
		if (v is string s) return s;
		if (v is GameObject go) return go.activeSelf ? "active" : "inactive";
		if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Select(Format)) + "]";
		if (v is IFormattable f && !(v is Vector3 || v is Vector2)) return f.ToString(null, CultureInfo.InvariantCulture);
		if (!(v is TextAsset) && Member(v.GetType(), "text", v, out var text) && (text is string || text == null)) return (string)text ?? "";
		return v.ToString();
	}
}
