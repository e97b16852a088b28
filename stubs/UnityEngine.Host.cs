// Stand-in for the Unity engine (UnityEngine): a plain host, not the engine. Time, input, application and the host's frame step (Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeSinceLevelLoad { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
		public Vector2 position;
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;

		public static int touchCount { get { return touches.Length; } }
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{

		// GAME_SAVE_DIR if set, else ./save; the folder is created.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "save");
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}

		// Destroys the scene, then runs the builder the host registered under that name.
		public static void LoadLevel(string name)
		{
			Console.WriteLine("LoadLevel: " + name);
			Action builder;
			if (name == null || !Engine.scenes.TryGetValue(name, out builder))
			{
				Debug.Log("LoadLevel: no scene registered as '" + name + "'");
				return;
			}
			Engine.clearScene();
			Time.timeSinceLevelLoad = 0;
			builder();
		}
	}

	// Host side (not Unity API): what a player binary does around the scripts.
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		internal static List<GameObject> objects = new List<GameObject>();
		internal static int frameCount;
		private static double clock;
		private static List<Coroutine> coroutines = new List<Coroutine>();
		private static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		// One frame: Time, Start (once) then Update on active enabled MonoBehaviours, coroutines,
		// tweens, animations.
		public static void frame(float dt = 1f / 30f)
		{
			frameCount++;
			clock += dt;
			Time.time = (float)clock;
			Time.deltaTime = dt;
			Time.timeSinceLevelLoad += dt;

			GameObject[] snapshot = objects.ToArray();
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject go in snapshot)
				foreach (Component c in go.components)
					if (c is MonoBehaviour) behaviours.Add((MonoBehaviour)c);

			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.started || !runs(mb)) continue;
				mb.started = true;
				object r = call(mb, "Start");
				if (r is IEnumerator) mb.StartCoroutine((IEnumerator)r);
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (mb.started && runs(mb)) call(mb, "Update");
			}

			stepCoroutines();
			Holoville.HOTween.HOTween.step(dt);

			foreach (GameObject go in objects.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					Animation a = c as Animation;
					if ((object)a != null && !a.destroyed && a.enabled) a.step(dt);
				}
			}
		}

		// Frames of 1/30 s until that many seconds have passed.
		public static void run(float seconds)
		{
			int n = (int)Math.Ceiling(seconds * 30f - 1e-3f);
			for (int i = 0; i < n; i++) frame();
		}

		// Root objects of the scene in creation order.
		public static List<GameObject> roots()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects)
				if ((object)go.transform.parent == null) list.Add(go);
			return list;
		}

		// "Root/child/grandchild"; inactive objects are found too. Null when absent.
		public static GameObject find(string path)
		{
			int slash = path.IndexOf('/');
			string rootName = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in roots())
			{
				if (go.name != rootName) continue;
				if (slash < 0) return go;
				Transform t = go.transform.Find(path.Substring(slash + 1));
				if ((object)t != null) return t.gameObject;
			}
			return null;
		}

		// A click on the object under the pointer, as Unity sends it.
		public static void click(GameObject go)
		{
			mouse(go, "OnMouseDown");
			mouse(go, "OnMouseUp");
			mouse(go, "OnMouseUpAsButton");
		}

		public static void mouse(GameObject go, string message)
		{
			if (go && go.activeInHierarchy) go.SendMessage(message);
		}

		// Destroys every object and clears tweens and coroutines (tests use it).
		public static void reset()
		{
			clearScene();
			Holoville.HOTween.HOTween.clear();
			Time.timeSinceLevelLoad = 0;
		}

		internal static void clearScene()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed) Object.Destroy(go);
			objects.Clear();
			coroutines.Clear();
		}

		private static bool runs(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		private static object call(Component c, string name)
		{
			MethodInfo m = findMethod(c.GetType(), name);
			return m == null ? null : m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		// The most derived parameterless declaration of that name, any visibility (invoked, it
		// dispatches virtually).
		internal static MethodInfo findMethod(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
			methods[(type, name)] = m;
			return m;
		}

		internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.stack.Push(routine);
			advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		// Deactivating a GameObject stops the coroutines of the behaviours under it, as in Unity.
		internal static void stopCoroutines(GameObject go)
		{
			coroutines.RemoveAll(co => under(co.owner.gameObject, go));
		}

		private static bool under(GameObject go, GameObject root)
		{
			for (Transform t = go.transform; (object)t != null; t = t.parent)
				if ((object)t.gameObject == root) return true;
			return false;
		}

		private static void stepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)
				{
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (co.waitFor != null && !co.waitFor.done) continue;
				if (co.resumeAt >= 0 && clock < co.resumeAt - 1e-5) continue;
				if (co.resumeAfterFrame >= 0 && frameCount <= co.resumeAfterFrame) continue;
				advance(co);
				if (co.done) coroutines.Remove(co);
			}
		}

		// Runs the routine up to its next yield and records what it waits for.
		private static void advance(Coroutine co)
		{
			co.waitFor = null;
			co.resumeAt = -1;
			co.resumeAfterFrame = -1;
			while (co.stack.Count > 0)
			{
				IEnumerator e = co.stack.Peek();
				if (!e.MoveNext())
				{
					co.stack.Pop();
					continue;
				}
				object y = e.Current;
				if (y is IEnumerator)
				{
					co.stack.Push((IEnumerator)y);
					continue;
				}
				if (y is WaitForSeconds) co.resumeAt = clock + ((WaitForSeconds)y).seconds;
				else if (y is Coroutine) co.waitFor = (Coroutine)y;
				else co.resumeAfterFrame = frameCount;
				return;
			}
			co.done = true;
		}
	}
}
