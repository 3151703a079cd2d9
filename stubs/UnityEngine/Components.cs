// Stands in for UnityEngine's built-in components and assets: renderers, sprites, textures, audio, TextMesh,
// 2D colliders and Rigidbody2D (with the physics step and trigger contacts), Camera, RectTransform, ScriptableObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}
	public partial class MeshRenderer : Renderer { }

	public partial class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1;
	}

	public partial class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
	public partial class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		/// <summary>Reads the size of PNG or JPEG data; the pixels are not kept.</summary>
		public bool LoadImage(byte[] data)
		{
			if (data == null || data.Length < 24) return false;
			if (data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
			{
				width = BE(data, 16, 4); height = BE(data, 20, 4);
				return true;
			}
			for (int i = 2; data[0] == 0xFF && data[1] == 0xD8 && i + 9 < data.Length; i += 2 + BE(data, i + 2, 2))
			{
				if (data[i] != 0xFF) return false;
				if (data[i + 1] >= 0xC0 && data[i + 1] <= 0xC3) { height = BE(data, i + 5, 2); width = BE(data, i + 7, 2); return true; }
			}
			return false;
		}
		static int BE(byte[] d, int at, int n) { int v = 0; for (int k = 0; k < n; k++) v = v << 8 | d[at + k]; return v; }
		public void Apply() { }
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Vector2 pivot { get; private set; }
		public float pixelsPerUnit { get; private set; }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit, name = texture == null ? "" : texture.name };
		}
	}

	public partial class AudioClip : Object
	{
		public float length { get { return 0; } }
	}
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool mute, loop, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}

	public partial class Collider2D : Behaviour
	{
		public bool isTrigger;
		public Vector2 offset;
	}
	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
	}
	public partial class Collider : Component
	{
		public bool enabled = true, isTrigger;
	}
	public partial class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}

	public enum ForceMode2D { Force = 0, Impulse = 1 }
	public enum RigidbodyType2D { Dynamic = 0, Kinematic = 1, Static = 2 }
	public partial class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1, drag;
		public bool isKinematic, simulated = true;
		public void AddForce(Vector2 force) { AddForce(force, ForceMode2D.Force); }
		public void AddForce(Vector2 force, ForceMode2D mode) { velocity += force / mass * (mode == ForceMode2D.Force ? Time.fixedDeltaTime : 1); }
	}

	/// <summary>One physics step: Rigidbody2D velocity (with gravity for non-kinematic bodies) moves its object, then
	/// each pair of enabled BoxCollider2D on active objects that starts overlapping gets OnTriggerEnter2D on both sides.</summary>
	public static partial class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		internal static void Clear() { contacts.Clear(); }
		internal static void Step(float dt)
		{
			foreach (var rb in EngineLoop.objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()))
			{
				if (!rb.simulated) continue;
				if (!rb.isKinematic) rb.velocity += gravity * rb.gravityScale * dt;
				rb.transform.position += (Vector3)(rb.velocity * dt);
			}
			var cols = EngineLoop.objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToArray();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			var boxes = cols.Select(Box).ToArray();
			for (int i = 0; i < cols.Length; i++)
				for (int j = i + 1; j < cols.Length; j++)
					if (cols[i].gameObject != cols[j].gameObject && boxes[i].xMin <= boxes[j].xMax && boxes[j].xMin <= boxes[i].xMax && boxes[i].yMin <= boxes[j].yMax && boxes[j].yMin <= boxes[i].yMax)
						now.Add((cols[i], cols[j]));
			foreach (var (a, b) in now.Where(p => !contacts.Contains(p)).ToList())
			{
				Touch(a, b);
				Touch(b, a);
			}
			contacts = now;
		}
		static void Touch(Collider2D self, Collider2D other)
		{
			if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy) return;
			foreach (var m in self.gameObject.GetComponents<MonoBehaviour>()) EngineLoop.Send(m, "OnTriggerEnter2D", new object[] { other });
		}
		static Rect Box(BoxCollider2D c)
		{
			var s = c.transform.lossyScale;
			var size = new Vector2(Math.Abs(c.size.x * s.x), Math.Abs(c.size.y * s.y));
			var centre = c.transform.position + new Vector3(c.offset.x * s.x, c.offset.y * s.y, 0);
			return new Rect(centre.x - size.x / 2, centre.y - size.y / 2, size.x, size.y);
		}
	}

	/// <summary>An orthographic camera over a Screen.width x Screen.height screen.</summary>
	public partial class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public bool orthographic = true;
		public Color backgroundColor = Color.black;
		public static Camera main { get { return FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
	}

	public partial class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100), anchorMin = new Vector2(.5f, .5f), anchorMax = new Vector2(.5f, .5f), pivot = new Vector2(.5f, .5f);
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = new Vector3(value.x, value.y, localPosition.z); } }
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}

	public partial class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			var o = (ScriptableObject)Activator.CreateInstance(type, true);
			o.name = "";
			EngineLoop.Send(o, "Awake", null);
			EngineLoop.Send(o, "OnEnable", null);
			return o;
		}
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public sealed partial class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
}
