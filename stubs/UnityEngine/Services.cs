// Stands in for UnityEngine's static services: Time, Input, Screen, PlayerPrefs, Resources (with prefabs), JsonUtility,
// Debug, Application, SystemInfo.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
	public static partial class Time
	{
		public static float deltaTime { get; private set; }
		static double t;
		public static float time { get { return (float)t; } }
		public static int frameCount { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		internal static void Reset() { deltaTime = 0; t = 0; frameCount = 0; fixedDeltaTime = 0.02f; timeScale = 1f; }
		internal static void Advance(float dt)
		{
			frameCount++;
			deltaTime = dt * timeScale;
			t += (double)dt * timeScale;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public partial struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static partial class Input
	{
		static bool held, prevHeld;
		static HashSet<KeyCode> keys = new HashSet<KeyCode>(), prevKeys = new HashSet<KeyCode>();
		internal static void Reset() { held = prevHeld = false; keys.Clear(); prevKeys.Clear(); }
		internal static void Advance(bool nowHeld, HashSet<KeyCode> pressed)
		{
			prevHeld = held; held = nowHeld;
			prevKeys = keys; keys = new HashSet<KeyCode>(pressed);
		}
		public static Vector3 mousePosition { get { return EngineLoop.PointerPosition; } }
		/// <summary>
		/// Only button 0 can report a press here, and it comes from the single pointer; Unity also
		/// reports the right and middle buttons.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && held && !prevHeld; }
		public static int touchCount { get { return held || prevHeld ? 1 : 0; } }
		public static Touch GetTouch(int index)
		{
			if (index >= touchCount) throw new ArgumentException("Index out of bounds.");
			// A touch here is only ever Began, Stationary or Ended and follows the held pointer;
			// Unity also reports Moved and Canceled.
			return new Touch { position = mousePosition, phase = !prevHeld ? TouchPhase.Began : held ? TouchPhase.Stationary : TouchPhase.Ended };
		}
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !prevKeys.Contains(key); }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319, Mouse0 = 323, Mouse1
	}

	public static partial class Screen
	{
		/// <summary>
		/// These are fixed, writable fields here; Unity's Screen.width and Screen.height are
		/// read-only properties that give the real window size.
		/// </summary>
		public static int width = 720, height = 1280;
	}

	public static partial class PlayerPrefs
	{
		internal class Store { [JsonIgnore] public string path; public Dictionary<string, int> i = new Dictionary<string, int>(); public Dictionary<string, string> s = new Dictionary<string, string>(); }
		internal static Store cache;
		static Store Prefs
		{
			get
			{
				var p = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (cache == null || cache.path != p)
					cache = File.Exists(p) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(p)) : new Store();
				cache.path = p;
				return cache;
			}
		}
		public static void Save()
		{
			var st = Prefs;
			Directory.CreateDirectory(Path.GetDirectoryName(st.path));
			File.WriteAllText(st.path, JsonConvert.SerializeObject(st));
		}
		/// <summary>
		/// Each set or delete writes the file at once, while Unity keeps changes in memory until
		/// Save is called or the application quits.
		/// </summary>
		static void Set(Action<Store> a, string key) { var st = Prefs; st.i.Remove(key); st.s.Remove(key); a(st); Save(); }
		public static void SetString(string key, string value) { Set(st => st.s[key] = value, key); }
		public static void SetInt(string key, int value) { Set(st => st.i[key] = value, key); }
		public static int GetInt(string key, int defaultValue = 0) { return Prefs.i.TryGetValue(key, out var v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Prefs.s.TryGetValue(key, out var v) ? v : defaultValue; }
		public static void DeleteKey(string key) { Set(st => { }, key); }
	}

	public partial class TextAsset : Object
	{
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		internal TextAsset(byte[] data) { bytes = data; text = System.Text.Encoding.UTF8.GetString(data); }
		public override string ToString() { return text; }
	}

	/// <summary>Reads from the Resources folder beside the running program (src/Resources is copied there).</summary>
	public static partial class Resources
	{
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();
		public static string BaseFolder { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			var key = path + "|" + type.Name;
			if (cache.TryGetValue(key, out var hit)) return hit;
			var file = Path.Combine(BaseFolder, path);
			var name = path.Split('/').Last();
			Object r = null;
			if ((type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type)) && File.Exists(file + ".prefab"))
			{
				var go = Prefab.Build(JObject.Parse(File.ReadAllText(file + ".prefab")), null, name);
				r = type == typeof(Object) || type == typeof(GameObject) ? go : (Object)go.GetComponent(type);
			}
			else if (type == typeof(Object) || type == typeof(TextAsset))
			{
				var f = new[] { ".csv", ".txt", ".json", ".bytes" }.Select(e => file + e).FirstOrDefault(File.Exists);
				if (f != null) r = new TextAsset(File.ReadAllBytes(f)) { name = name };
			}
			else if (type == typeof(Sprite)) r = Sprite.Create(new Texture2D(2, 2) { name = name }, new Rect(0, 0, 2, 2), new Vector2(.5f, .5f));
			else if (type == typeof(Texture2D) || type == typeof(Texture)) r = new Texture2D(2, 2);
			else if (type == typeof(AudioClip)) r = new AudioClip();
			if (r != null && !(r is GameObject) && !(r is Component)) r.name = name;
			// A Sprite, Texture or AudioClip request gets a blank placeholder even when no file is
			// at the path, where Unity returns null; a missing prefab or text gives null, and that
			// null is cached too.
			return cache[key] = r;
		}
	}

	/// <summary>Builds a GameObject from the prefab JSON of DESIGN.md ("Prefabs").</summary>
	public static partial class Prefab
	{
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		public static Type FindType(string name)
		{
			if (types.TryGetValue(name, out var t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
				.FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
			if (t == null) throw new ArgumentException("Prefab: no component type " + name);
			return types[name] = t;
		}
		public static GameObject Build(JObject j, Transform parent, string defaultName)
		{
			var go = new GameObject((string)j["name"] ?? defaultName, true);
			if (j["tag"] != null) go.tag = (string)j["tag"];
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (var c in (JArray)j["components"] ?? new JArray())
			{
				var comp = go.AddComponent(FindType(c.Type == JTokenType.String ? (string)c : (string)c["type"]));
				if (c is JObject o && o["fields"] is JObject fields) foreach (var p in fields.Properties()) SetMember(comp, p.Name, p.Value);
			}
			foreach (JObject ch in (JArray)j["children"] ?? new JArray()) Build(ch, go.transform, "GameObject");
			if (j["active"] != null && !(bool)j["active"]) go.SetActive(false);
			return go;
		}
		public static void SetMember(object target, string name, JToken value)
		{
			const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var f = t.GetField(name, all | BindingFlags.DeclaredOnly);
				if (f != null) { f.SetValue(target, Value(value, f.FieldType)); return; }
				var p = t.GetProperty(name, all | BindingFlags.DeclaredOnly);
				if (p != null && p.CanWrite) { p.SetValue(target, Value(value, p.PropertyType)); return; }
			}
			throw new ArgumentException("Prefab: " + target.GetType().Name + " has no member " + name);
		}
		/// <summary>A field value from JSON; a string for an engine object field is a Resources path (art gets a blank placeholder).</summary>
		static object Value(JToken v, Type t) { return v.Type == JTokenType.String && typeof(Object).IsAssignableFrom(t) ? Resources.Load((string)v, t) : v.ToObject(t); }
	}

	public static partial class JsonUtility
	{
		class Fields : DefaultContractResolver
		{
			protected override List<MemberInfo> GetSerializableMembers(Type t)
			{
				var r = new List<MemberInfo>();
				for (var b = t; b != null && b != typeof(object); b = b.BaseType)
					r.InsertRange(0, b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(f => !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
				return r;
			}
			protected override JsonProperty CreateProperty(MemberInfo m, MemberSerialization ms)
			{
				var p = base.CreateProperty(m, ms);
				p.Readable = p.Writable = true;
				return p;
			}
		}
		static readonly JsonSerializerSettings settings = new JsonSerializerSettings { ContractResolver = new Fields(), ReferenceLoopHandling = ReferenceLoopHandling.Ignore };
		public static string ToJson(object obj) { return ToJson(obj, false); }
		public static string ToJson(object obj, bool prettyPrint) { return obj == null ? "" : JsonConvert.SerializeObject(obj, prettyPrint ? Formatting.Indented : Formatting.None, settings); }
		public static T FromJson<T>(string json) { return (T)FromJson(json, typeof(T)); }
		public static object FromJson(string json, Type type) { return JsonConvert.DeserializeObject(json, type, settings); }
	}

	/// <summary>Writes to standard error.</summary>
	public static partial class Debug
	{
		static void Write(string kind, object message) { Console.Error.WriteLine(kind + (message == null ? "Null" : message.ToString())); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static partial class Application
	{
		/// <summary>
		/// Platform and identifier are fixed values here, not the running platform and bundle id
		/// that Unity reports.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string identifier { get { return "com.local.game"; } }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		/// <summary>The saved-data folder: env PUNCH_DATA (default "save" in the working folder), read at each use.</summary>
		public static string persistentDataPath { get { return Path.GetFullPath(Environment.GetEnvironmentVariable("PUNCH_DATA") is string s && s != "" ? s : "save"); } }
		/// <summary>Ends the run: the host sees EngineLoop.QuitRequested.</summary>
		public static void Quit() { EngineLoop.QuitRequested = true; }
		/// <summary>
		/// This only logs the address, where Unity opens it with the platform's browser or handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static partial class SystemInfo
	{
		/// <summary>A stable id kept under PUNCH_DATA.</summary>
		public static string deviceUniqueIdentifier
		{
			get
			{
				var p = Path.Combine(Application.persistentDataPath, "device_id");
				if (File.Exists(p)) return File.ReadAllText(p).Trim();
				Directory.CreateDirectory(Application.persistentDataPath);
				var id = Guid.NewGuid().ToString("N");
				File.WriteAllText(p, id);
				return id;
			}
		}
	}
}
