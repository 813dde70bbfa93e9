// Stand-in for the Unity engine's built-in components: transform, plain physics with collision
// messages, camera mapping, input, GUI labels, renderers, audio state and UI, as state only.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>Set by the host: the size of the object's collider box.</summary>
		public Vector3 localScale = new Vector3(1, 1, 1);

		public void Rotate(Vector3 eulers) { Rotate(eulers.x, eulers.y, eulers.z); }
		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		Vector3 force;

		public void AddForce(Vector3 f) { force = force + f; }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		// Mass 1 and gravity: the summed forces change the velocity, which moves the body.
		internal void Step(float dt)
		{
			velocity = velocity + new Vector3(force.x * dt, (force.y + Physics.gravity) * dt, force.z * dt);
			force = Vector3.zero;
			transform.position = transform.position + new Vector3(velocity.x * dt, velocity.y * dt, velocity.z * dt);
		}
	}

	/// <summary>An axis-aligned box centred on its object, of the object's scale.</summary>
	public class Collider : Component
	{
		// How far a point lies outside the box along each axis.
		internal Vector3 Gap(Vector3 p)
		{
			Vector3 d = p - transform.position, s = transform.localScale;
			return new Vector3(Math.Max(0, Math.Abs(d.x) - s.x / 2), Math.Max(0, Math.Abs(d.y) - s.y / 2), Math.Max(0, Math.Abs(d.z) - s.z / 2));
		}

		internal bool Overlaps(Collider o)
		{
			Vector3 d = transform.position - o.transform.position, s = transform.localScale + o.transform.localScale;
			return Math.Abs(d.x) < s.x / 2 && Math.Abs(d.y) < s.y / 2 && Math.Abs(d.z) < s.z / 2;
		}
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit { }

	public static class Physics
	{
		internal const float gravity = -9.81f;
		internal static HashSet<Tuple<Collider, Collider>> contacts = new HashSet<Tuple<Collider, Collider>>();

		public static Collider[] OverlapSphere(Vector3 center, float radius)
		{
			return Colliders().Where(c => c.Gap(center).magnitude <= radius).ToArray();
		}

		static List<Collider> Colliders() { return Host.Active().Select(go => go.GetComponent<Collider>()).Where(c => c != null).ToList(); }

		// Moves each body, then sends Enter, Stay or Exit to both objects of each pair whose
		// overlap begins, lasts or ends.
		internal static void Step()
		{
			List<Rigidbody> bodies = Host.Active().Select(go => go.GetComponent<Rigidbody>()).Where(rb => rb != null).ToList();
			bodies.ForEach(rb => rb.Step(Host.deltaTime));
			List<Collider> all = Colliders();
			var events = new List<Tuple<string, Tuple<Collider, Collider>>>();
			foreach (Collider a in bodies.Select(rb => rb.GetComponent<Collider>()).Where(c => c != null))
				foreach (Collider b in all.Where(b => b.gameObject != a.gameObject)) {
					var pair = Tuple.Create(a, b);
					bool was = contacts.Contains(pair), now = a.Overlaps(b);
					if (now || was) events.Add(Tuple.Create(now ? (was ? "OnCollisionStay" : "OnCollisionEnter") : "OnCollisionExit", pair));
					if (now) contacts.Add(pair); else contacts.Remove(pair);
				}
			contacts.RemoveWhere(p => !p.Item1 || !p.Item2);
			foreach (var e in events) {
				Host.Send(e.Item2.Item1.gameObject, e.Item1, new Collision { collider = e.Item2.Item2 });
				Host.Send(e.Item2.Item2.gameObject, e.Item1, new Collision { collider = e.Item2.Item1 });
			}
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		internal static int height { get { return 1280; } }
	}

	/// <summary>A perspective camera at its position looking along +z, 60 degrees high.</summary>
	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;

		public static Camera main
		{
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z)); }

		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float halfHeight = (float)Math.Tan(Math.PI / 6) * p.z, halfWidth = halfHeight * Screen.width / Screen.height;
			return transform.position + new Vector3((p.x * 2 - 1) * halfWidth, (p.y * 2 - 1) * halfHeight, p.z);
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Set by the host: one finger or none, and the tilt. A phone has no keyboard.</summary>
	public static class Input
	{
		internal static Vector2? finger;

		public static Vector3 acceleration { get; internal set; }
		public static int touchCount { get { return finger.HasValue ? 1 : 0; } }
		public static Touch[] touches { get { return finger.HasValue ? new[] { GetTouch(0) } : new Touch[0]; } }
		public static Touch GetTouch(int index) { return new Touch { position = finger.Value }; }
		public static bool GetKey(KeyCode key) { return false; }
		// Touches stand for the mouse, as on a phone.
		public static bool GetMouseButton(int button) { return finger.HasValue; }
		public static Vector3 mousePosition { get { return finger.HasValue ? new Vector3(finger.Value.x, finger.Value.y, 0) : Vector3.zero; } }
	}

	public static class GUI
	{
		public static Color contentColor;

		public static void Label(Rect position, string text) { Host.Labels.Add(text); }
	}

	public class Shader : Object
	{
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public enum TextureWrapMode { Repeat }

	public class Texture : Object
	{
		public TextureWrapMode wrapMode;
	}

	public class Sprite : Object { }

	public class Material : Object
	{
		public Texture mainTexture;

		public Material(Shader shader) { name = shader == null ? "Default" : shader.name; }

		public void SetTexture(string name, Texture value) { if (name == "_MainTex") mainTexture = value; }
	}

	public class Renderer : Component
	{
		Material made;

		public Material material { get { return made ?? (made = new Material(null)); } set { made = value; } }
	}

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace;
		public int sortingOrder;
		Vector3[] positions = new Vector3[0];

		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetWidth(float start, float end) { }
		public void SetColors(Color start, Color end) { }
		public void SetPositions(Vector3[] points) { positions = (Vector3[])points.Clone(); }
		public Vector3 GetPosition(int index) { return positions[index]; }
	}

	public class Canvas : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		/// <summary>The last clip played with PlayOneShot, for the host to read.</summary>
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public Sprite sprite;
	}

	public class Button : Component
	{
		public Image image { get { return GetComponent<Image>(); } }
	}
}
