// Stands in for UnityEngine's built-in components and assets: renderers, sprites, textures, audio, TextMesh,
// 2D box colliders and Rigidbody2D (with the physics step and trigger contacts), Camera, RectTransform, ScriptableObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Renderer : Component
	{
		public bool enabled = true;
	}
	public partial class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public partial class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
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
	}

	public partial class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		/// <summary>
		/// The rect and pivot arguments are ignored, and the sprite only keeps the texture and its
		/// name. Unity builds the sprite's area and bounds from both.
		/// </summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, name = texture == null ? "" : texture.name }; }
	}

	public partial class AudioClip : Object { }
	public partial class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, loop;
		/// <summary>
		/// Neither Play nor PlayOneShot produces any sound in this stub. Unity starts playback of
		/// the clip.
		/// </summary>
		public void Play() { }
		public void PlayOneShot(AudioClip clip) { }
	}

	public partial class Collider2D : Behaviour
	{
		public Vector2 offset;
	}
	public partial class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}
	public partial class Collider : Component
	{
		public bool enabled = true;
	}
	public partial class BoxCollider : Collider { }

	public partial class Rigidbody2D : Component
	{
		public Vector2 velocity;
		/// <summary>A force over one physics step (mass 1).</summary>
		public void AddForce(Vector2 force) { velocity += force * Time.fixedDeltaTime; }
	}

	/// <summary>One physics step: Rigidbody2D velocity moves its object, then each pair of enabled BoxCollider2D on active
	/// objects that starts overlapping gets OnTriggerEnter2D on both sides (box = position + offset, size times scale).</summary>
	static class Contacts2D
	{
		static HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();
		internal static void Clear() { contacts.Clear(); }
		internal static void Step(float dt, List<Rigidbody2D> bodies, List<BoxCollider2D> colliders)
		{
			// Bodies move by their velocity alone, with no gravity, drag, mass or rotation. A
			// Unity Rigidbody2D falls under gravity by default (gravityScale 1).
			foreach (var rb in bodies) if (!rb.destroyed && rb.gameObject.activeInHierarchy) rb.transform.position += (Vector3)(rb.velocity * dt);
			var cols = colliders.FindAll(c => c.enabled && !c.destroyed && c.gameObject.activeInHierarchy);
			var boxes = cols.Select(Box).ToArray();
			var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
			// Every pair of enabled boxes counts as a trigger, including boxes without a
			// Rigidbody2D and boxes that only touch at an edge. Rotation is ignored. Only
			// OnTriggerEnter2D is sent, never Stay, Exit or collision messages. Unity sends
			// OnTriggerEnter2D only when at least one collider is a trigger and one of the pair
			// has a Rigidbody2D.
			for (int i = 0; i < cols.Count; i++)
				for (int j = i + 1; j < cols.Count; j++)
					if (!ReferenceEquals(cols[i].gameObject, cols[j].gameObject) && Math.Abs(boxes[i].x - boxes[j].x) * 2 <= boxes[i].width + boxes[j].width
						&& Math.Abs(boxes[i].y - boxes[j].y) * 2 <= boxes[i].height + boxes[j].height)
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
		// centre and size
		static Rect Box(BoxCollider2D c)
		{
			var s = c.transform.lossyScale;
			var p = c.transform.position;
			return new Rect(p.x + c.offset.x * s.x, p.y + c.offset.y * s.y, Math.Abs(c.size.x * s.x), Math.Abs(c.size.y * s.y));
		}
	}

	/// <summary>An orthographic camera over a Screen.width x Screen.height screen.</summary>
	public partial class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { return FindObjectsOfType(typeof(Camera), false).Cast<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera")); } }
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			var c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
	}

	public partial class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		/// <summary>Centred on its pivot.</summary>
		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}

	public partial class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			var o = (T)Activator.CreateInstance(typeof(T), true);
			EngineLoop.Send(o, "Awake", null);
			EngineLoop.Send(o, "OnEnable", null);
			return o;
		}
	}

	public sealed partial class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed partial class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public partial class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Class)] public sealed partial class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
}
