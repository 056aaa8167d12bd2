// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement, UnityEngine.Purchasing):
// only the members the game's scripts call, and Engine.Frame, the frame loop through which the host advances time.
// Nothing is drawn, heard or simulated: audio prints what it plays, and scenes are built by the host, not loaded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		public static implicit operator bool(Object o) => o is not null && !o.destroyed;

		public static T Instantiate<T>(T original) where T : Object => (T)original.Copy(null);

		// Like the engine, removes the object at the end of the frame.
		public static void Destroy(Object o) => Engine.doomed.Add(o);

		internal virtual Object Copy(Transform parent) => (Object)MemberwiseClone();

		internal virtual void Kill() => destroyed = true;

		public override string ToString() => name;
	}

	/// <summary>
	/// The engine's frame loop: Awake runs when a component is added; each frame runs Start before a component's first
	/// Update, Update on active objects, coroutines, tweens, then Destroy.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();

		public static void Frame(float dt = 1 / 60f)
		{
			Time.deltaTime = dt;
			// Only activeSelf is checked here, so a script under an inactive parent still gets
			// Start and Update. Unity runs neither while the object is inactive in the hierarchy.
			MonoBehaviour[] live = scene.Where(go => go.activeSelf).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
			foreach (MonoBehaviour m in live.Where(m => !m.started))
			{
				m.started = true;
				m.Call("Start");
			}
			foreach (MonoBehaviour m in live.Where(m => m)) m.Call("Update");
			foreach (Coroutine routine in routines.ToArray())
				if ((routine.wait -= dt) <= 0) routine.Step();
			LeanTween.Update(dt);
			Object[] gone = doomed.ToArray();
			doomed.Clear();
			foreach (Object o in gone) o.Kill();
		}

		public static void Run(float seconds, float dt = 1 / 60f)
		{
			for (int i = (int)Math.Round(seconds / dt); i > 0; i--) Frame(dt);
		}

		internal static void Unload()
		{
			foreach (GameObject go in scene.ToArray()) go.Kill();
			doomed.Clear();
			routines.Clear();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			Attach(new Transform());
			Engine.scene.Add(this);
		}

		/// <summary>
		/// This stub also matches inactive objects and treats a slash as part of the name. Unity's
		/// Find returns only active objects and reads a slash as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name) => Engine.scene.Find(go => go.name == name);

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		// A Transform (or RectTransform) takes the place of the one the object has.
		Component Attach(Component c)
		{
			c.gameObject = this;
			if (c is Transform t)
			{
				components.Remove(transform);
				components.Insert(0, transform = t);
			}
			else components.Add(c);
			// Awake runs here even on an inactive object, unlike Unity, which waits until the
			// object becomes active.
			if (c is MonoBehaviour m) m.Call("Awake");
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SetActive(bool value) => activeSelf = value;

		/// <summary>Calls the method on every script of the object; the host delivers input and physics messages so.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			// A method name that no script has is skipped silently here. Unity's SendMessage by
			// default logs an error when nothing receives it.
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray()) m.Call(methodName, value);
		}

		internal override Object Copy(Transform parent)
		{
			GameObject go = new GameObject(parent ? name : name + "(Clone)") { activeSelf = activeSelf };
			foreach (Component c in components) go.Attach((Component)c.Copy(null));
			go.transform.SetParent(parent);
			foreach (Transform child in transform.children) child.gameObject.Copy(go.transform);
			return go;
		}

		internal override void Kill()
		{
			base.Kill();
			Engine.scene.Remove(this);
			foreach (Component c in components) c.Kill();
			foreach (Transform child in transform.children.ToArray()) child.gameObject.Kill();
			transform.SetParent(null);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			c.Step();
		}

		internal void Call(string methodName, object value = null)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = method?.GetParameters().Length > 0 ? new[] { value } : null;
			method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float wait;

		// Runs to the next yield: WaitForSeconds waits that long, anything else one frame.
		internal void Step()
		{
			// A coroutine ends here only when its owner is destroyed or the routine finishes;
			// Unity also stops it when the object is deactivated.
			if (!owner || !routine.MoveNext()) Engine.routines.Remove(this);
			else wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			// Parent rotation and scale are ignored here, unlike Unity's position.
			get => parent ? parent.position + localPosition : localPosition;
			set => localPosition = parent ? value - parent.position : value;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// The local position is kept here, so the world position moves. Unity's SetParent(p) keeps
		/// the world position instead.
		/// </summary>
		public void SetParent(Transform p)
		{
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}

		internal override Object Copy(Transform p)
		{
			Transform t = (Transform)base.Copy(p);
			t.parent = null;
			t.children = new List<Transform>();
			return t;
		}
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// Here anchoredPosition is not tied to position, unlike Unity, where setting either one
		/// moves the other.
		/// </summary>
		public Vector2 anchoredPosition;
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a = 1)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black => new Color(0, 0, 0);
		public static Color white => new Color(1, 1, 1);

		public static Color Lerp(Color from, Color to, float t) =>
			new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t, from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);

		public override string ToString() => $"RGBA({r:0.##}, {g:0.##}, {b:0.##}, {a:0.##})";
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public enum RigidbodyType2D { Dynamic, Kinematic, Static }

	/// <summary>Physics is not simulated: a force only adds to the velocity (mass 1).</summary>
	public class Rigidbody2D : Component
	{
		public RigidbodyType2D bodyType;
		public Vector2 velocity;

		public void AddForce(Vector2 force) => velocity += force;
	}

	public class Collider2D : Component { }

	public class ParticleSystem : Component
	{
		public bool isPlaying;

		public void Play() => isPlaying = true;
		public void Stop() => isPlaying = false;
	}

	/// <summary>The audio device: prints and keeps what it plays.</summary>
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool mute;
		public List<string> played = new List<string>();

		public void Play() => PlayOneShot(clip);

		public void PlayOneShot(AudioClip sound, float volumeScale = 1)
		{
			played.Add(sound.name);
			Console.WriteLine($"[Audio] {gameObject.name} plays {sound.name} at {volumeScale}{(mute ? " (muted)" : "")}");
		}
	}

	/// <summary>Gives what the host registered under a path, else a blank placeholder named after the path.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static void Add(string path, Object asset)
		{
			if (asset is GameObject go) Remove(go.transform);
			assets[path] = asset;
		}

		static void Remove(Transform t)
		{
			Engine.scene.Remove(t.gameObject);
			foreach (Transform child in t.children) Remove(child);
		}

		public static T Load<T>(string path) where T : Object, new()
		{
			if (!assets.TryGetValue(path, out Object asset)) Add(path, asset = new T { name = path });
			return asset as T;
		}
	}

	/// <summary>A key-value store in memory.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> store = new Dictionary<string, object>();

		public static void SetInt(string key, int value) => store[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static void SetString(string key, string value) => store[key] = value;
		public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => store.ContainsKey(key);
		public static void DeleteAll() => store.Clear();
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	/// <summary>A camera at z -10 that sees 100 screen pixels a world unit.</summary>
	public class Camera
	{
		public static Camera main = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(p.x / 100, p.y / 100, -10);
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Text : Component
	{
		public string text;
		public Color color = Color.black;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Scenes are not written: loading one records and prints its name and unloads the objects there are.</summary>
	public static class SceneManager
	{
		public static string loadedScene { get; private set; }

		/// <summary>
		/// Objects are unloaded at once here, unlike Unity, which completes a LoadScene on the next
		/// frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Console.WriteLine("[Scene] load " + sceneName);
			loadedScene = sceneName;
			Engine.Unload();
		}
	}
}

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable, NonConsumable, Subscription }
}
