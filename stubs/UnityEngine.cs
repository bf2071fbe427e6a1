// Stand-in for the part of Unity's engine (UnityEngine) that src/ calls, with the frame loop that
// Unity's player runs (Host). Unity is the host and is not rebuilt: this plain stand-in only lets the
// game's own scripts run in a console program and in tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool gone { get { return destroyed; } }

		/// <summary>
		/// Only this bool conversion treats a destroyed object as false. With no == overload here,
		/// obj == null stays false after Destroy, unlike Unity, where a destroyed object compares
		/// equal to null.
		/// </summary>
		public static implicit operator bool(Object o) { return !ReferenceEquals(o, null) && !o.gone; }

		public static void Destroy(Object obj, float t = 0f)
		{
			// The argument is cast to GameObject, so destroying a component throws
			// InvalidCastException here, unlike Unity, which removes just that component.
			Host.doomed.Add(new KeyValuePair<GameObject, float>((GameObject)obj, Host.time + t));
		}

		public static Object Instantiate(Object original)
		{
			Component c = original as Component;
			GameObject clone = (c ? c.gameObject : (GameObject)original).Clone(null);
			clone.name += "(Clone)";
			Host.Sync();
			return c ? clone.components[c.gameObject.components.IndexOf(c)] : (Object)clone;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is Component ? ((Component)clone).transform : ((GameObject)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		public static Object[] FindObjectsOfType(Type type)
		{
			List<GameObject> active = Host.scene.Where(g => g.activeInHierarchy).ToList();
			Object[] found = type == typeof(GameObject) ? active.ToArray() : active.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			Array.Copy(found, typed, found.Length);
			return (Object[])typed;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Host.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			activeSelf = value;
			Host.Sync();
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
			Host.Sync();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			Host.Sync();
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, object value = null)
		{
			if (!Send(methodName, value)) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		internal bool Send(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray())
				received |= b.Call(methodName, value, out object _);
			return received;
		}

		/// <summary>
		/// Only an exact name matches here, while Unity also accepts a path such as "Parent/Child".
		/// </summary>
		public static GameObject Find(string name) { return Host.scene.FirstOrDefault(g => g.name == name && g.activeInHierarchy); }

		public static GameObject FindWithTag(string tag) { return Host.scene.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy); }

		internal GameObject Clone(Transform parent)
		{
			GameObject go = new GameObject(name);
			go.tag = tag;
			go.activeSelf = activeSelf;
			go.transform.SetParent(parent, false);
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components.Skip(1)) go.components.Add(c.Copy(go));
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool gone { get { return gameObject.destroyed; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal virtual Component Copy(GameObject owner)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Behaviour : Component { }

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// Waits on real time, which goes on while timeScale is 0.
	public class WaitForSecondsRealtime : WaitForSeconds
	{
		public WaitForSecondsRealtime(float seconds) : base(seconds) { }
	}

	public class MonoBehaviour : Behaviour
	{
		class Routine
		{
			public IEnumerator it; public float until; public int frame; public bool real;
			public float now { get { return real ? Host.realtime : Host.time; } }
		}
		class Timer { public string method; public float next, rate; }
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		List<Routine> routines = new List<Routine>();
		List<Timer> timers = new List<Timer>();
		internal bool awoken, enabledSent, started;

		internal override Component Copy(GameObject owner)
		{
			MonoBehaviour b = (MonoBehaviour)base.Copy(owner);
			b.routines = new List<Routine>();
			b.timers = new List<Timer>();
			b.awoken = b.enabledSent = b.started = false;
			return b;
		}

		// Calls a message by name, public or private, as Unity does; an exception is logged and the game goes on.
		internal bool Call(string methodName, object value, out object result)
		{
			result = null;
			(Type, string) key = (GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try { result = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (Exception e) { Console.WriteLine(e.InnerException ?? e); }
			return true;
		}

		public void StartCoroutine(IEnumerator routine) { Step(new Routine { it = routine }, true); }

		public void StartCoroutine(string methodName)
		{
			Call(methodName, null, out object routine);
			if (routine is IEnumerator) StartCoroutine((IEnumerator)routine);
		}

		void Step(Routine r, bool add)
		{
			if (!r.it.MoveNext())
			{
				routines.Remove(r);
				return;
			}
			// Any other yielded value resumes after one frame here, unlike Unity, which waits on a
			// yielded Coroutine until it ends.
			WaitForSeconds wait = r.it.Current as WaitForSeconds;
			r.real = wait is WaitForSecondsRealtime;
			r.until = r.now + (wait == null ? 0 : wait.seconds);
			r.frame = Host.frame;
			if (add) routines.Add(r);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			timers.Add(new Timer { method = methodName, next = Host.time + time, rate = repeatRate });
		}

		public bool IsInvoking(string methodName) { return timers.Any(t => t.method == methodName); }

		internal void StopCoroutines() { routines.Clear(); }

		internal void RunRoutinesAndTimers()
		{
			foreach (Routine r in routines.ToArray())
				if (routines.Contains(r) && r.frame < Host.frame && r.now >= r.until) Step(r, false);
			foreach (Timer t in timers.ToArray())
				if (gameObject.activeInHierarchy && Host.time >= t.next)
				{
					t.next += t.rate;
					Call(t.method, null, out object _);
				}
		}
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 p = position;
			Quaternion r = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays)
			{
				position = p;
				rotation = r;
			}
			Host.Sync();
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
			set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }

		Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
			return parent == null ? q : parent.TransformPoint(q);
		}

		Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Floor(float f) { return (float)Math.Floor(f); }
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1f;
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Application
	{
		public static int loadedLevel;

		public static void LoadLevel(int index)
		{
			if (Host.scenes.ContainsKey(index)) Host.pendingLoad = index;
			else Debug.Log("Level " + index + " couldn't be loaded because it is not in the build");
		}

		public static void LoadLevel(string name)
		{
			foreach (KeyValuePair<int, KeyValuePair<string, Action>> s in Host.scenes)
				if (s.Value.Key == name)
				{
					Host.pendingLoad = s.Key;
					return;
				}
			Debug.Log("Level '" + name + "' couldn't be loaded because it is not in the build");
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		/// <summary>
		/// Quit only sets a flag, which ends Program's input loop after the current command.
		/// </summary>
		public static void Quit() { Host.quit = true; }
	}

	// Held in memory; Open names the file that Save() writes and that is read back at the next start.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		static string path;

		public static void Open(string file)
		{
			path = file;
			DeleteAll();
			if (File.Exists(file))
				foreach (string[] p in File.ReadAllLines(file).Select(l => l.Split('\t')))
					prefs[p[0]] = p[1] == "i" ? (object)int.Parse(p[2]) : p[2];
		}

		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int ? (int)v : defaultValue; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static void DeleteAll() { prefs.Clear(); }

		public static void Save()
		{
			if (path != null) File.WriteAllLines(path, prefs.Select(p => p.Key + (p.Value is int ? "\ti\t" : "\ts\t") + p.Value));
		}
	}

	public enum KeyCode { None, Escape = 27 }

	// What the host feeds: the held mouse button or touch, its position, a key pressed this frame, the axes.
	public class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseButton;
		public static KeyCode key;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool wasHeld;

		public static bool GetKeyDown(KeyCode k) { return key == k; }
		/// <summary>
		/// Only button 0 can read as held here, while Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && wasHeld && !mouseButton; }
		// An axis runs from -1 to 1, however far the stick is pushed.
		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? Math.Max(-1f, Math.Min(1f, v)) : 0f; }
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		/// <summary>
		/// These are plain writable fields, which Program sets; in Unity, width and height are
		/// read-only.
		/// </summary>
		public static int width = 800, height = 480;
		public static ScreenOrientation orientation;
	}

	public struct Ray
	{
		internal Vector3 origin, direction;
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
	}

	// A plain orthographic camera of size 5 looking along +z.
	public class Camera : Behaviour
	{
		const float size = 5f;

		public static Camera main { get { return Host.scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			float unit = Screen.height / 2f / size;
			return new Ray { origin = transform.position + new Vector3((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, 0), direction = Vector3.forward };
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			float unit = Screen.height / 2f / size;
			Vector3 d = p - transform.position;
			return new Vector3(d.x * unit + Screen.width / 2f, d.y * unit + Screen.height / 2f, d.z);
		}
	}

	// A box of the given size, centred on its transform.
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		/// <summary>
		/// The box ignores the transform's rotation and scale, unlike Unity's BoxCollider, whose
		/// size turns and scales with its object.
		/// </summary>
		internal float[] Box(int axis)
		{
			float c = axis == 0 ? transform.position.x : axis == 1 ? transform.position.y : transform.position.z;
			float h = (axis == 0 ? size.x : axis == 1 ? size.y : size.z) / 2;
			return new[] { c - h, c + h };
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				// Because near starts at 0, a box that contains the ray's origin counts as a hit
				// at distance 0, unlike Unity, where a raycast does not detect a collider it
				// starts inside.
				float near = 0, far = float.MaxValue;
				for (int a = 0; a < 3; a++)
				{
					float o = a == 0 ? ray.origin.x : a == 1 ? ray.origin.y : ray.origin.z;
					float d = a == 0 ? ray.direction.x : a == 1 ? ray.direction.y : ray.direction.z;
					float[] box = c.Box(a);
					if (d == 0)
					{
						if (o < box[0] || o > box[1]) far = -1;
						continue;
					}
					float t1 = (box[0] - o) / d, t2 = (box[1] - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < best)
				{
					best = near;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}

		internal static bool Overlap(Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++)
				if (a.Box(i)[1] < b.Box(i)[0] || b.Box(i)[1] < a.Box(i)[0]) return false;
			return true;
		}
	}

	// Flat ground at the height of its transform.
	public class Terrain : Behaviour
	{
		public static Terrain activeTerrain { get { return Object.FindObjectOfType<Terrain>(); } }
		public float SampleHeight(Vector3 worldPosition) { return 0f; }
	}

	public class Animation : Behaviour
	{
		public string playing;
		public void Play(string animation) { playing = animation; }
	}

	public class Animator : Behaviour
	{
		public string playing;
		public void Play(string stateName) { playing = stateName; }
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	// A one-shot counts as playing for one second of game time; each is logged.
	public class AudioSource : Behaviour
	{
		float until;

		public bool isPlaying { get { return Host.time < until; } }

		public void PlayOneShot(AudioClip clip)
		{
			until = Host.time + 1f;
			Debug.Log("Sound: " + clip.name);
		}
	}

	public class Sprite : Object { }

	public class TextMesh : Component
	{
		public string text;
	}

	// The frame loop of Unity's player: the host registers a builder for each build index and runs frames.
	public static class Host
	{
		internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>>();
		internal static int? pendingLoad;
		internal static int frame;
		internal static float time, realtime;
		static bool building;
		public static bool quit;

		public static void AddScene(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }

		public static string SceneName(int index) { return scenes[index].Key; }

		// Takes an object out of the scene: it gets no messages and no Find sees it.
		public static GameObject Prefab(GameObject go)
		{
			scene.Remove(go);
			foreach (Transform child in go.transform.children) Prefab(child.gameObject);
			return go;
		}

		// A level load takes effect at the end of the frame that asks for it; one asked for between frames
		// (by the host) takes effect before the next frame runs.
		public static void Frame(float seconds)
		{
			Load();
			Time.deltaTime = seconds * Time.timeScale;
			time += Time.deltaTime;
			realtime += seconds;
			frame++;
			foreach (MonoBehaviour b in Scripts())
				if (!b.started && b.gameObject.activeInHierarchy)
				{
					b.started = true;
					b.Call("Start", null, out object _);
				}
			foreach (MonoBehaviour b in Scripts())
				if (b.started && b.gameObject.activeInHierarchy && !b.gameObject.destroyed) b.Call("Update", null, out object _);
			foreach (MonoBehaviour b in Scripts()) b.RunRoutinesAndTimers();
			if (Time.deltaTime > 0)
			{
				Collider[] colliders = (Collider[])Object.FindObjectsOfType(typeof(Collider));
				// Only OnTriggerStay is sent, on each frame with time running and with no
				// Rigidbody needed; Unity also sends OnTriggerEnter and OnTriggerExit and needs a
				// Rigidbody on one of the pair.
				foreach (Collider t in colliders.Where(c => c.isTrigger))
					foreach (Collider o in colliders)
						if (o != t && Physics.Overlap(t, o))
						{
							t.gameObject.Send("OnTriggerStay", o);
							o.gameObject.Send("OnTriggerStay", t);
						}
			}
			foreach (KeyValuePair<GameObject, float> d in doomed.ToArray())
				if (d.Value <= time)
				{
					doomed.Remove(d);
					Kill(d.Key);
				}
			Load();
			Input.wasHeld = Input.mouseButton;
			Input.key = KeyCode.None;
		}

		static void Load()
		{
			if (pendingLoad == null) return;
			foreach (GameObject go in scene.ToArray()) Kill(go);
			doomed.Clear();
			Application.loadedLevel = pendingLoad.Value;
			pendingLoad = null;
			building = true;
			scenes[Application.loadedLevel].Value();
			building = false;
			Sync();
		}

		static List<MonoBehaviour> Scripts() { return scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		static void Kill(GameObject go)
		{
			if (go.destroyed) return;
			foreach (Transform child in go.transform.children.ToArray()) Kill(child.gameObject);
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>())
			{
				b.StopCoroutines();
				if (b.enabledSent) b.Call("OnDisable", null, out object _);
				if (b.awoken) b.Call("OnDestroy", null, out object _);
			}
			go.destroyed = true;
			scene.Remove(go);
			go.transform.SetParent(null, false);
		}

		// Sends Awake, OnEnable and OnDisable to the scripts whose object has come or gone active; a
		// deactivated object's coroutines stop.
		internal static void Sync()
		{
			if (building) return;
			foreach (MonoBehaviour b in Scripts())
			{
				bool on = b.gameObject.activeInHierarchy;
				if (on == b.enabledSent) continue;
				b.enabledSent = on;
				if (!on)
				{
					b.StopCoroutines();
					b.Call("OnDisable", null, out object _);
					continue;
				}
				if (!b.awoken)
				{
					b.awoken = true;
					b.Call("Awake", null, out object _);
				}
				b.Call("OnEnable", null, out object _);
			}
		}
	}
}
