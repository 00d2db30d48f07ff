// Stand-in for the Unity engine (it cannot run here): the frame loop, scenes, messages,
// coroutines, timed calls, time, input, prefs, the log and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	/// <summary>
	/// Runs what the engine runs each frame: Start once, Update, OnGUI, then coroutines and timed
	/// calls, then a pending scene load. The console program registers the scenes and
	/// steps the frames.
	/// </summary>
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();
		public static List<string> gui = new List<string>();
		public static string click;
		internal static int current = -1;
		static int pending = -1;
		static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine {
			public Object owner;
			public IEnumerator body;
			public Action action;
			public float due;
			public int frame;
		}

		public static void Register(string scene, Action build) { scenes.Add(new KeyValuePair<string, Action>(scene, build)); }

		/// <summary>Takes the object and its children out of the scene, to be cloned later.</summary>
		public static GameObject Prefab(GameObject go) {
			foreach (GameObject g in go.Tree()) { objects.Remove(g); g.inScene = false; }
			return go;
		}

		public static void Frame() {
			Time.frameCount++;
			Time.deltaTime = Time.timeScale / 60f;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (MonoBehaviour b in Live()) if (!b.started && Runs(b)) { b.started = true; Call(b, "Start"); }
			foreach (MonoBehaviour b in Live()) if (b.started && Runs(b)) Call(b, "Update");
			gui.Clear();
			foreach (MonoBehaviour b in Live()) if (Runs(b)) Call(b, "OnGUI");
			click = null;
			foreach (Routine r in routines.ToList()) {
				if (r.owner.destroyed) routines.Remove(r);
				else if (Time.time >= r.due && r.action != null) { routines.Remove(r); Guard(r.action); }
				else if (Time.time >= r.due && r.frame < Time.frameCount) Step(r);
			}
			if (pending >= 0) Build();
			Input.EndFrame();
		}

		static List<MonoBehaviour> Live() {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
		}

		static bool Runs(MonoBehaviour b) { return b.enabled && !b.destroyed && b.gameObject.activeInHierarchy; }

		static void Build() {
			int index = pending;
			pending = -1;
			foreach (GameObject g in objects.ToList()) Remove(g);
			routines.Clear();
			current = index;
			Time.timeSinceLevelLoad = 0;
			Guard(scenes[index].Value);
		}

		internal static void Load(int index) {
			if (index < 0 || index >= scenes.Count) Debug.LogError("Level " + index + " couldn't be loaded");
			else pending = index;
		}

		internal static int IndexOf(string scene) { return scenes.FindIndex(s => s.Key == scene); }
		internal static string SceneName() { return current < 0 ? "" : scenes[current].Key; }

		/// <summary>Calls a message by name, private ones included; false when there is none.</summary>
		internal static bool Call(object target, string name) {
			string key = target.GetType().FullName + "." + name;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = target.GetType(); t != null && m == null; t = t.BaseType)
					m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[key] = m;
			}
			if (m == null || ((Object)target).destroyed) return m != null;
			Guard(delegate { m.Invoke(target, null); });
			return true;
		}

		/// <summary>A script's exception is logged and the frame goes on, as in Unity.</summary>
		static void Guard(Action action) {
			try { action(); }
			catch (Exception e) { Debug.LogError(e is TargetInvocationException ? e.InnerException : e); }
		}

		internal static void StartRoutine(Object owner, IEnumerator body) {
			Routine r = new Routine();
			r.owner = owner;
			r.body = body;
			routines.Add(r);
			Step(r);
		}

		static void Step(Routine r) {
			try {
				if (!r.body.MoveNext()) { routines.Remove(r); return; }
				WaitForSeconds wait = r.body.Current as WaitForSeconds;
				r.due = Time.time + (wait != null ? wait.seconds : 0);
				r.frame = Time.frameCount;
			}
			catch (Exception e) { Debug.LogError(e); routines.Remove(r); }
		}

		internal static void Later(Object owner, float delay, Action action) {
			Routine r = new Routine();
			r.owner = owner;
			r.action = action;
			r.due = Time.time + delay;
			routines.Add(r);
		}

		/// <summary>Destroys now: OnDisable, OnDestroy, and out of the scene with its children.</summary>
		internal static void Remove(Object obj) {
			GameObject go = obj as GameObject;
			if (obj.destroyed) return;
			if (go == null) {
				Component c = (Component)obj;
				if (c is Behaviour && c.gameObject.inScene && c.gameObject.activeInHierarchy) Call(c, "OnDisable");
				Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			List<GameObject> tree = go.Tree().ToList();
			foreach (GameObject g in tree) if (g.inScene && g.activeInHierarchy) g.Broadcast("OnDisable");
			foreach (GameObject g in tree) {
				g.Broadcast("OnDestroy");
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
				objects.Remove(g);
			}
			go.transform.parent = null;
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A frame is 1/60 s of real time; deltaTime, time and timeSinceLevelLoad are scaled.</summary>
	public static class Time {
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
		public static float timeSinceLevelLoad;
		public static int frameCount;
	}

	public static class Screen {
		public static int width = 800;
		public static int height = 480;
	}

	public enum KeyCode { None, Escape }

	/// <summary>The console program sets input for one frame; a mouse button pressed is released the frame after.</summary>
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseDown, mouseUp;
		public static KeyCode key;
		public static float mouseX, mouseY;

		public static bool GetMouseButtonDown(int button) { return mouseDown; }
		public static bool GetMouseButtonUp(int button) { return mouseUp; }
		public static bool GetKeyDown(KeyCode code) { return key == code; }
		public static float GetAxis(string axisName) { return axisName == "Mouse X" ? mouseX : axisName == "Mouse Y" ? mouseY : 0; }

		internal static void EndFrame() {
			mouseUp = mouseDown;
			mouseDown = false;
			key = KeyCode.None;
			mouseX = mouseY = 0;
		}
	}

	public static class Random {
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>Writes to standard error, the engine's log.</summary>
	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Keeps ints in memory.</summary>
	public static class PlayerPrefs {
		public static SortedDictionary<string, int> values = new SortedDictionary<string, int>();
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static int GetInt(string key) { int v; values.TryGetValue(key, out v); return v; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	/// <summary>URLs opened and a quit are logged and remembered for the console program to show.</summary>
	public static class Application {
		public static List<string> openedURLs = new List<string>();
		public static bool quitRequested;
		public static int loadedLevel { get { return Engine.current; } }
		public static string loadedLevelName { get { return Engine.SceneName(); } }

		public static void LoadLevel(string name) { Engine.Load(Engine.IndexOf(name)); }
		public static void LoadLevel(int index) { Engine.Load(index); }
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); openedURLs.Add(url); }
		public static void Quit() { Debug.Log("Application.Quit"); quitRequested = true; }
	}
}
