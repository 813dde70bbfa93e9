// Stand-in for the Unity engine (UnityEngine, UnityEngine.SceneManagement): objects, components,
// messages, coroutines, scene loads and the frame loop, doing the plain working thing, with the
// host's side (Host) that example/ drives. Not the engine: no rendering and no real physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Dead { get { return destroyed; } }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.Dead; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, rotation); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			Component match = null;
			foreach (Component c in source.components) {
				Component clone = c is Transform ? copy.transform : c.Clone(copy);
				if (c is Transform) {
					copy.transform.position = position ?? c.transform.position;
					copy.transform.rotation = rotation ?? c.transform.rotation;
					copy.transform.localScale = c.transform.localScale;
				}
				if (c == original) match = clone;
			}
			return (Object)match ?? copy;
		}

		public static void Destroy(Object obj) { Destroy(obj, 0); }

		public static void Destroy(Object obj, float t)
		{
			// Only a GameObject is queued for destruction; destroying a component does nothing
			// here, while Unity removes that component.
			if (obj is GameObject) Host.destroys.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Host.time + t));
		}

		public static void DontDestroyOnLoad(Object target)
		{
			(target is Component ? ((Component)target).gameObject : (GameObject)target).kept = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.Active().SelectMany(go => go.components).FirstOrDefault(c => type.IsInstanceOfType(c));
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, false) { }

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			AddComponent(typeof(Transform));
			if (!asset) Host.scene.Add(this);
		}

		/// <summary>
		/// No OnDisable or OnEnable is sent here, and the object's coroutines keep running, unlike
		/// Unity, which sends both and stops the coroutines of an object set inactive.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		// No hierarchy is kept: children and parent look-ups search the object itself.
		public T GetComponentInChildren<T>() { return GetComponent<T>(); }
		public T GetComponentInParent<T>() { return GetComponent<T>(); }

		public static GameObject Find(string name) { return Host.Active().FirstOrDefault(go => go.name == name); }
		public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(go => go.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(go => go.tag == tag).ToArray(); }
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		internal override bool Dead { get { return owner.Dead; } }

		// A copy with the component's fields as they are, on the given object.
		internal Component Clone(GameObject to)
		{
			Component c = (Component)MemberwiseClone();
			c.owner = to;
			if (c is MonoBehaviour) ((MonoBehaviour)c).started = false;
			to.components.Add(c);
			return c;
		}

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return owner.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component { }

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float resumeAt;
		internal int frame;
		internal bool done;

		internal void Step()
		{
			frame = Host.frame;
			done = !Host.Call(() => routine.MoveNext()) || done;
			WaitForSeconds wait = done ? null : routine.Current as WaitForSeconds;
			resumeAt = Host.time + (wait == null ? 0 : wait.seconds);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { routine = routine, owner = this };
			c.Step();
			if (!c.done) Host.coroutines.Add(c);
			return c;
		}

		public void StopCoroutine(Coroutine routine) { routine.done = true; }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.Invoke { owner = this, method = methodName, next = Host.time + time, rate = repeatRate });
		}
	}

	public static class Application
	{
		// The app closes normally; PlayerPrefs has written each change already.
		public static void Quit() { Environment.Exit(0); }
	}

	public static class Time
	{
		/// <summary>
		/// The value is fixed at 0.02 s; Unity's is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return Host.deltaTime; } }
	}

	/// <summary>
	/// The host's side of the stand-in, for example/ and tests only: reset, scene builders, input,
	/// frames, and what the last frame showed.
	/// </summary>
	public static class Host
	{
		internal class Invoke { internal MonoBehaviour owner; internal string method; internal float next, rate; }

		internal const float deltaTime = 0.02f;
		internal static int frame;
		internal static float time { get { return frame * deltaTime; } }
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<KeyValuePair<GameObject, float>> destroys = new List<KeyValuePair<GameObject, float>>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static int activeScene = -1, pendingScene = -1;
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

		/// <summary>A builder for each build index: it creates that scene's objects.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		/// <summary>The GUI labels drawn in the last frame.</summary>
		public static readonly List<string> Labels = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return scene.ToList(); } }

		internal static IEnumerable<GameObject> Active() { return scene.Where(go => go.activeSelf && !go.destroyed); }

		public static void Reset(string prefsFile)
		{
			scene.Clear(); destroys.Clear(); coroutines.Clear(); invokes.Clear(); Labels.Clear(); Scenes.Clear();
			Physics.contacts.Clear();
			frame = 0; activeScene = pendingScene = -1;
			SetInput(null, 0);
			Random.state = new System.Random(9);
			Social.Active = null;
			PlayerPrefs.Open(prefsFile);
		}

		/// <summary>A finger held at a screen point (or none) and the phone's tilt.</summary>
		public static void SetInput(Vector2? finger, float tilt)
		{
			Input.finger = finger;
			Input.acceleration = new Vector3(tilt, 0, 0);
		}

		// Runs a script's call as Unity does: an exception is logged and the frame goes on.
		internal static bool Call(Func<bool> call)
		{
			try { return call(); }
			catch (Exception e) { Console.Error.WriteLine(e is TargetInvocationException ? e.InnerException : e); return false; }
		}

		internal static void Send(GameObject go, string message, object arg = null)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList()) Send(mb, message, arg);
		}

		// Messages are found by name whatever their visibility, with or without their parameter.
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			string key = mb.GetType().FullName + "." + message;
			MethodInfo m;
			if (!messages.TryGetValue(key, out m))
				messages[key] = m = mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x => x.Name == message);
			if (m != null && mb.gameObject.activeSelf && !mb.gameObject.destroyed)
				Call(() => { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg }); return true; });
		}

		static void SendAll(string message)
		{
			foreach (GameObject go in Active().ToList()) Send(go, message);
		}

		public static void Frame()
		{
			frame++;
			List<MonoBehaviour> fresh;
			// No Awake is sent here, and OnEnable goes out at the start of the next frame, just
			// before Start. Unity calls Awake and OnEnable when an active object's component is
			// added.
			while ((fresh = Active().SelectMany(go => go.components.OfType<MonoBehaviour>()).Where(mb => !mb.started).ToList()).Count > 0) {
				fresh.ForEach(mb => mb.started = true);
				fresh.ForEach(mb => Send(mb, "OnEnable"));
				fresh.ForEach(mb => Send(mb, "Start"));
			}
			// FixedUpdate runs exactly once per frame here, while Unity runs it zero or more times
			// per frame to keep its fixed step.
			SendAll("FixedUpdate");
			Physics.Step();
			SendAll("Update");
			foreach (Coroutine c in coroutines.ToList())
				if (!c.done && c.owner && c.frame < frame && time >= c.resumeAt - 1e-4f) c.Step();
			coroutines.RemoveAll(c => c.done || !c.owner);
			foreach (Invoke i in invokes.ToList())
				if (i.owner && time >= i.next - 1e-4f) {
					i.next += i.rate;
					Send(i.owner, i.method);
				}
			invokes.RemoveAll(i => !i.owner);
			SendAll("LateUpdate");
			Labels.Clear();
			SendAll("OnGUI");
			foreach (KeyValuePair<GameObject, float> d in destroys.Where(d => time >= d.Value - 1e-4f).ToList()) {
				d.Key.destroyed = true;
				destroys.Remove(d);
			}
			if (pendingScene >= 0) {
				foreach (GameObject go in scene.Where(go => !go.kept)) go.destroyed = true;
				activeScene = pendingScene;
				pendingScene = -1;
				Physics.contacts.Clear();
				Scenes[activeScene]();
			}
			scene.RemoveAll(go => go.destroyed);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene() { return new Scene { buildIndex = Host.activeScene }; }

		// The scene is swapped at the end of the frame.
		public static void LoadScene(int sceneBuildIndex) { Host.pendingScene = sceneBuildIndex; }
	}
}
