// A plain stand-in for the Unity engine: only the members that the game's scripts call, plus the
// frame loop (Engine) that the host drives. It renders nothing and plays no sound.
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
		public string name;

		public static void Destroy(Object obj)
		{
			Transform t = ((GameObject)obj).transform;
			if (t.parent == null) Engine.roots.Remove(t.gameObject);
			else t.parent.children.Remove(t);
			t.parent = null;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Active().Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>
		/// The new object joins the loaded scene, as a root or under parent.
		/// </summary>
		public GameObject(string name, GameObject parent = null)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			if (parent == null) Engine.roots.Add(this);
			else
			{
				transform.parent = parent.transform;
				parent.transform.children.Add(transform);
			}
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public static GameObject Find(string name)
		{
			return Engine.Active().FirstOrDefault(g => g.name == name);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Transform parent;
		internal List<Transform> children = new List<Transform>();

		public int childCount => children.Count;

		public Transform GetChild(int index)
		{
			return children[index];
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Resume(this, routine);
		}

		/// <summary>
		/// Calls the named method, private too, after time seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, time, () => Engine.Call(this, methodName));
		}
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
	}

	/// <summary>
	/// Ints kept in memory and in PlayerPrefs.txt in the working folder, one key=value a line.
	/// </summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static Dictionary<string, int> values = File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0)
		{
			return values.TryGetValue(key, out int value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			values.Clear();
			File.Delete(path);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public class AudioClip : Object
	{
		public float length;
	}

	public class AudioSource : Behaviour
	{
		bool playing;
		float oneShotEnd;

		public bool isPlaying => playing || Time.time < oneShotEnd;

		public void Play() { playing = true; }

		public void Stop() { playing = false; oneShotEnd = 0; }

		public void PlayOneShot(AudioClip clip)
		{
			oneShotEnd = Time.time + clip.length;
		}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	public class Sprite : Object
	{
	}

	public static class Resources
	{
		/// <summary>
		/// An object named name where Resources/name.png lies beside the program, else null.
		/// </summary>
		public static T Load<T>(string name) where T : Object, new()
		{
			return File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", name + ".png")) ? new T { name = name } : null;
		}
	}

	public static class Application
	{
		public static string bundleIdentifier = "com.example.shooter";

		public static void OpenURL(string url)
		{
			Console.WriteLine("Open URL: " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Application quit");
			Engine.quit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Collider : Component
	{
	}

	public class Animator : Behaviour
	{
	}

	/// <summary>
	/// The frame loop. The host registers a builder for each scene name, then calls Frame.
	/// </summary>
	public static class Engine
	{
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		public static List<GameObject> roots = new List<GameObject>();
		public static bool quit;
		internal static string pending;
		static List<(float due, MonoBehaviour owner, Action run)> waiting = new List<(float, MonoBehaviour, Action)>();

		/// <summary>
		/// Every object active in the hierarchy, parents before children.
		/// </summary>
		public static IEnumerable<GameObject> Active()
		{
			var stack = new Stack<GameObject>(Enumerable.Reverse(roots.Where(g => g.activeSelf)));
			while (stack.Count > 0)
			{
				GameObject g = stack.Pop();
				yield return g;
				foreach (Transform child in Enumerable.Reverse(g.transform.children))
				{
					if (child.gameObject.activeSelf) stack.Push(child.gameObject);
				}
			}
		}

		public static List<MonoBehaviour> Scripts()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		/// <summary>
		/// Calls the named method, private too, where target has it.
		/// </summary>
		public static void Call(object target, string method, params object[] args)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, args);
		}

		public static void Frame(float step)
		{
			if (pending != null)
			{
				roots.Clear();
				waiting.Clear();
				Console.WriteLine("Loaded scene " + pending);
				Scenes[pending]();
				pending = null;
				foreach (MonoBehaviour b in Scripts()) Call(b, "Awake");
			}
			Time.deltaTime = step * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> scripts = Scripts();
			foreach (MonoBehaviour b in scripts)
			{
				if (b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in scripts)
			{
				if (b.enabled && b.gameObject.activeInHierarchy) Call(b, "Update");
			}
			foreach (var w in waiting.Where(w => w.due <= Time.time).ToList())
			{
				waiting.Remove(w);
				if (InScene(w.owner.gameObject)) w.run();
			}
		}

		static bool InScene(GameObject g)
		{
			while (g.transform.parent != null) g = g.transform.parent.gameObject;
			return roots.Contains(g);
		}

		internal static void Later(MonoBehaviour owner, float seconds, Action run)
		{
			waiting.Add((Time.time + seconds, owner, run));
		}

		/// <summary>
		/// Runs routine to its next yield, and queues the rest once its WaitForSeconds has passed.
		/// </summary>
		internal static void Resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				Later(owner, routine.Current is WaitForSeconds w ? w.seconds : 0f, () => Resume(owner, routine));
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The load happens at the start of the next frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.pending = sceneName;
		}
	}
}

namespace UnityEngine.AI
{
	// Empty in use: PlayerHealth only has the using. The type lets the namespace exist.
	internal class NavMesh
	{
	}
}
