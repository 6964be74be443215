// Stand-in for the Unity engine's player loop and its static services (Time, Input, Screen, Application,
// PlayerPrefs, Resources, Debug, scene loading). Engine is the host-only entry: the Player steps frames
// of 1/60 s through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invoke
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float at, rate;
		}

		internal static List<Transform> roots = new List<Transform>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static List<Invoke> invokes = new List<Invoke>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static int frame;
		internal static bool loading;
		public static KeyCode? key;
		public static List<Transform> Roots { get { return roots.ToList(); } }

		public static void Reset()
		{
			roots.Clear();
			toDestroy.Clear();
			invokes.Clear();
			coroutines.Clear();
			LeanTween.tweens.Clear();
			SceneManager.scenes.Clear();
			Resources.prefabs.Clear();
			PlayerPrefs.values.Clear();
			Time.time = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
			Screen.width = 640;
			Screen.height = 960;
			AudioListener.pause = false;
			Advertisements.Advertisement.ready = false;
		}

		// Runs frames for that much time, at least one.
		public static void Run(float seconds)
		{
			for (int i = 0; i < Mathf.Max(1, (int)Math.Round(seconds * 60)); i++)
			{
				Step();
			}
		}

		public static void Step()
		{
			frame++;
			// Every frame here lasts exactly timeScale / 60 seconds, unlike Unity's measured frame
			// time. A timeScale of 0 therefore freezes Time.time and every WaitForSeconds.
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in RunStarts())
			{
				Guard(() => Call(b, "Update"));
			}
			foreach (Invoke i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
			{
				if (i.rate < 0 || !Object.Alive(i.owner)) invokes.Remove(i); else i.at += i.rate;
				if (Object.Alive(i.owner)) Guard(() => Call(i.owner, i.method));
			}
			foreach (Coroutine c in coroutines.Where(c => !c.endOfFrame && c.frame < frame && c.resumeAt <= Time.time).ToList())
			{
				Resume(c);
			}
			LeanTween.Update(Time.deltaTime);
			foreach (Coroutine c in coroutines.Where(c => c.endOfFrame).ToList())
			{
				Resume(c);
			}
			List<Object> dead = toDestroy.ToList();
			toDestroy.Clear();
			foreach (Object o in dead)
			{
				Remove(o);
			}
			key = null;
			SceneManager.LoadPending();
		}

		// Start once before the first Update; the host runs them before input too, as the event system
		// takes input in the Update phase. Returns the scripts that are live.
		public static List<MonoBehaviour> RunStarts()
		{
			List<MonoBehaviour> live = GameObject.AllActive.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled && b.awoken).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Guard(() => Call(b, "Start"));
			}
			return live.Where(b => Object.Alive(b)).ToList();
		}

		static void Remove(Object o)
		{
			o.destroyed = true;
			if (o is GameObject g)
			{
				g.transform.siblings.Remove(g.transform);
				g.components.ForEach(c => c.destroyed = true);
				g.transform.children.ForEach(t => Remove(t.gameObject));
			}
			else if (o is Component c)
			{
				c.gameObject.components.Remove(c);
			}
		}

		internal static void DestroyScene()
		{
			roots.Where(t => !t.gameObject.kept).ToList().ForEach(t => Remove(t.gameObject));
		}

		// An exception out of a script is printed and the frame goes on, as in Unity's console.
		public static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
			}
		}

		// Calls a method by name, private too, picking the overload by argument count.
		internal static bool Call(MonoBehaviour b, string name, params object[] args)
		{
			MethodInfo m = null;
			for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
			}
			if (m == null)
			{
				return false;
			}
			try
			{
				m.Invoke(b, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		// Awake once, then OnEnable, for each script of each object that has just become active.
		internal static void Activate(GameObject g)
		{
			foreach (Component c in g.components.ToList())
			{
				Wake(c);
			}
			foreach (Transform child in g.transform)
			{
				if (child.gameObject.activeSelf) Activate(child.gameObject);
			}
		}

		internal static void Wake(Component c)
		{
			if (c is MonoBehaviour b)
			{
				if (!b.awoken)
				{
					b.awoken = true;
					Guard(() => Call(b, "Awake"));
				}
				Guard(() => Call(b, "OnEnable"));
			}
		}

		internal static void Resume(Coroutine c)
		{
			coroutines.Remove(c);
			bool more = false;
			if (Object.Alive(c.owner) && c.owner.gameObject.activeInHierarchy)
			{
				Guard(() => more = c.routine.MoveNext());
			}
			if (more)
			{
				c.endOfFrame = c.routine.Current is WaitForEndOfFrame;
				c.resumeAt = Time.time + (c.routine.Current is WaitForSeconds w ? w.seconds : 0);
				c.frame = frame;
				coroutines.Add(c);
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame { }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKeyDown(KeyCode key) { return Engine.key == key; }
	}

	public static class Screen
	{
		/// <summary>
		/// These are writable fields so tests can set the resolution, whereas Unity's Screen.width
		/// and height are read-only.
		/// </summary>
		public static int width = 640;
		public static int height = 960;
	}

	public static class Application
	{
		public static int loadedLevel { get { return SceneManager.names.IndexOf(SceneManager.loaded); } }
		public static void LoadLevel(string name) { SceneManager.LoadLevel(name); }
		public static void LoadLevel(int index) { SceneManager.LoadLevel(SceneManager.names[index]); }
		public static void OpenURL(string url) { Console.WriteLine("open: " + url); }
		public static void Quit() { Console.WriteLine("quit"); }
		public static string persistentDataPath { get { return Path.Combine(Path.GetTempPath(), "persistent"); } }

		// The project's Assets folder, found above the running program.
		public static string dataPath
		{
			get
			{
				DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory);
				while (d.Parent != null && !Directory.Exists(Path.Combine(d.FullName, "Assets")))
				{
					d = d.Parent;
				}
				return Path.Combine(d.FullName, "Assets");
			}
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Only ints are kept, in memory until Reset. Unity's PlayerPrefs also hold floats and
		/// strings and keep them on disk.
		/// </summary>
		internal static Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class Resources
	{
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

		// Host only: a prefab is kept out of the scene and handed out by Load.
		public static void Register(string path, GameObject prefab)
		{
			Engine.roots.Remove(prefab.transform);
			prefabs[path] = prefab;
		}

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// A registered prefab, else a sprite from Assets/Resources/PATH.png with the file's size.
		public static Object Load(string path, Type type)
		{
			if (prefabs.TryGetValue(path, out GameObject prefab))
			{
				return prefab;
			}
			// Only PNG sprites are found on disk here, given a blank texture of the file's size,
			// whereas Unity loads assets of any type from its built Resources.
			string file = Path.Combine(Application.dataPath, "Resources", path + ".png");
			if (!File.Exists(file))
			{
				return null;
			}
			using (FileStream s = File.OpenRead(file))
			{
				StbImageSharp.ImageInfo info = StbImageSharp.ImageInfo.FromStream(s).Value;
				Sprite sprite = Sprite.Create(new Texture2D(info.Width, info.Height), new Rect(0, 0, info.Width, info.Height), new Vector2(0.5f, 0.5f));
				sprite.name = Path.GetFileName(path);
				return sprite;
			}
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
	}
}

namespace UnityEngine.SceneManagement
{
	// Host only: the Player registers a builder per scene name; a load runs at the end of the frame.
	public static class SceneManager
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<string> names { get { return scenes.Keys.ToList(); } }
		internal static string loaded;
		static string pending;

		public static void Register(string name, Action builder) { scenes[name] = builder; }

		internal static void LoadLevel(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Console.WriteLine("error: Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			pending = name;
		}

		internal static void LoadPending()
		{
			if (pending != null)
			{
				Load(pending);
			}
		}

		public static void Load(string name)
		{
			pending = null;
			loaded = name;
			Engine.DestroyScene();
			Console.WriteLine("scene: " + name);
			Time.timeSinceLevelLoad = 0;
			List<Transform> before = Engine.roots.ToList();
			Engine.loading = true;
			scenes[name]();
			Engine.loading = false;
			foreach (Transform t in Engine.roots.Except(before).ToList())
			{
				if (t.gameObject.activeSelf) Engine.Activate(t.gameObject);
			}
		}
	}
}
