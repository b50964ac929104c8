// Stands in for the Unity engine: a plain stand-in with only the members the scripts of src/ call,
// and one more class, Engine, that does the Unity player's part. Nothing here is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }

		public static void Destroy(Object obj) {
			// Takes only a GameObject and removes it and every object under it from the scene at
			// once, unlike Unity, which also destroys single components and delays destruction
			// until after the current Update loop.
			GameObject gameObject = (GameObject)obj;
			gameObject.transform.SetParent(null);
			foreach (GameObject item in Engine.Objects.ToArray()) {
				for (Transform t = item.transform; t != null; t = t.parent) {
					if (t == gameObject.transform) Engine.Objects.Remove(item);
				}
			}
		}
	}

	public class GameObject : Object {
		readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>A RectTransform among the components takes the Transform's place.</summary>
		public GameObject(string name, params Type[] components) {
			this.name = name;
			if (!components.Any(typeof(Transform).IsAssignableFrom)) AddComponent(typeof(Transform));
			foreach (Type type in components) AddComponent(type);
			Engine.Objects.Add(this);
		}

		/// <summary>
		/// Only sets the flag, unlike Unity, which also calls OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive(bool value) {
			activeSelf = value;
		}

		public Component AddComponent(Type type) {
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			if (component is Transform t) transform = t;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type) {
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		public T GetComponent<T>() where T : Component {
			return (T)GetComponent(typeof(T));
		}

		internal IEnumerable<Component> GetComponents() {
			return components;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag) {
			// An unknown tag gives an empty array here, unlike Unity, which throws for a tag that
			// is not defined in the project.
			return Engine.Objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray();
		}

		/// <summary>Calls the method on each script of the object that has it, as the host's triggers do.</summary>
		public void SendMessage(string methodName, object value) {
			// A method that no script has is skipped in silence here, unlike Unity, which logs an
			// error when a message has no receiver.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray()) {
				Engine.Call(script, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void Invoke(string methodName, float time) {
			Engine.invokes.Add((this, methodName, Time.time + time));
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// A plain field, so moving a parent leaves its children where they are, unlike Unity's
		/// world-space position.
		/// </summary>
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent { get; private set; }
		public int childCount => children.Count;

		public void SetParent(Transform parent) {
			this.parent?.children.Remove(this);
			this.parent = parent;
			parent?.children.Add(this);
		}

		public Transform GetChild(int index) {
			return children[index];
		}
	}

	public class RectTransform : Transform { }

	public class Collider : Component { }

	public class Animation : Behaviour {
		public bool isPlaying { get; private set; }

		public void Play() {
			// Stays true from then on, unlike Unity, where isPlaying goes false when the clip
			// ends.
			isPlaying = true;
		}
	}

	public class AudioSource : Behaviour {
		public List<AudioClip> played = new List<AudioClip>();

		public void PlayOneShot(AudioClip clip) {
			played.Add(clip);
		}
	}

	public class AudioClip : Object { }

	public class Sprite : Object { }

	public class Material : Object { }

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) {
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static float Distance(Vector3 a, Vector3 b) {
			return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color red => new Color { r = 1, a = 1 };
	}

	public static class Mathf {
		public static int Min(int a, int b) {
			return Math.Min(a, b);
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random {
		static readonly System.Random random = new System.Random();

		/// <summary>The max is excluded.</summary>
		public static int Range(int min, int max) {
			return random.Next(min, max);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public enum KeyCode { Escape }

	public static class Input {
		internal static KeyCode[] keysDown = new KeyCode[0];

		public static bool GetKeyDown(KeyCode key) {
			return keysDown.Contains(key);
		}
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(int index) {
			Engine.levelToLoad = index;
		}

		public static void Quit() {
			Engine.QuitRequested = true;
		}

		public static void OpenURL(string url) {
			Engine.OpenedURL = url;
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory for this process only, unlike Unity, which keeps them on disk between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt(string key) {
			return ints.TryGetValue(key, out int value) ? value : 0;
		}

		public static void SetInt(string key, int value) {
			ints[key] = value;
		}

		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class HideInInspector : Attribute { }

	public class SpaceAttribute : Attribute {
		public SpaceAttribute(float height) { }
	}

	/// <summary>
	/// No Unity API: what the Unity player does for the scripts. It holds the loaded scene's objects,
	/// runs frames and loads scenes through the host's scene builder.
	/// </summary>
	public static class Engine {
		public static List<GameObject> Objects = new List<GameObject>();
		public static Action<int> LoadScene;
		public static bool QuitRequested;
		public static string OpenedURL;
		internal static List<(MonoBehaviour script, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		internal static int levelToLoad = -1;

		public static IEnumerable<T> Components<T>() {
			return Objects.SelectMany(o => o.GetComponents()).OfType<T>();
		}

		/// <summary>
		/// Awake for each script of an active object that has not had it, Start for each enabled one that
		/// has not had it, Update for each enabled one, then the Invokes that are due, then a LoadLevel.
		/// </summary>
		public static void Frame(float deltaTime, params KeyCode[] keysDown) {
			Input.keysDown = keysDown;
			Time.deltaTime = deltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			MonoBehaviour[] scripts = Components<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour script in scripts.Where(s => !s.awoken && Live(s))) {
				script.awoken = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.awoken && !s.started && s.enabled && Live(s))) {
				script.started = true;
				Call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.started && s.enabled && Live(s))) {
				Call(script, "Update");
			}
			for (int i; (i = invokes.FindIndex(x => x.time <= Time.time)) >= 0;) {
				var due = invokes[i];
				invokes.RemoveAt(i);
				if (Live(due.script)) Call(due.script, due.method);
			}
			Input.keysDown = new KeyCode[0];
			if (levelToLoad >= 0) Load(levelToLoad);
		}

		/// <summary>Empties the scene, drops pending Invokes and builds build scene <paramref name="level"/>.</summary>
		public static void Load(int level) {
			Objects.Clear();
			invokes.Clear();
			levelToLoad = -1;
			Application.loadedLevel = level;
			LoadScene(level);
		}

		static bool Live(MonoBehaviour script) {
			return Objects.Contains(script.gameObject) && script.gameObject.activeInHierarchy;
		}

		/// <summary>Calls a method of the script by name, private ones too.</summary>
		public static void Call(MonoBehaviour script, string method, params object[] args) {
			MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			info?.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
		}
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Text : Behaviour {
		public string text = "";
		public Color color;
	}

	public class Scrollbar : Behaviour {
		public float value;
	}
}

namespace UnityEngine.AI {

	public class NavMeshAgent : Behaviour {
		public Vector3 destination;

		public void SetDestination(Vector3 target) {
			destination = target;
		}
	}
}
