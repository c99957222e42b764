// Stand-in of the Unity engine (not Unity's code): what Unity's player does that has no public
// API. The start (example/) and the tests use it to build objects as a scene would, advance
// frames and time, click buttons and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static bool loading;
		internal static float time;
		internal static int frame;
		internal static string pendingScene;

		internal sealed class Pending
		{
			internal MonoBehaviour owner;
			internal string method;
			internal float due;
		}

		// Every sound played and every Debug.Log line.
		public static event Action<string> Printed;

		public static string DataPath { get; set; }

		const float FrameTime = 0.02f;

		internal static void Print(string line)
		{
			if (Printed != null) Printed(line);
		}

		// Creates objects as a scene load does: Awake runs once all of them exist.
		public static void Build(Action create)
		{
			int first = objects.Count;
			loading = true;
			try { create(); }
			finally { loading = false; }
			foreach (GameObject go in objects.Skip(first).Where(o => o.activeInHierarchy).ToList())
			{
				foreach (Component c in go.components.ToList()) Awake(c);
			}
		}

		// Marks an object as an asset (a prefab): it is not in the scene, and only its copies are.
		public static GameObject Prefab(GameObject go)
		{
			go.asset = true;
			return go;
		}

		public static void Frame()
		{
			frame++;
			foreach (MonoBehaviour b in Live().ToList())
			{
				if (b.awoken && !b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Live().ToList())
			{
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed) Call(b, "Update");
			}
			time += FrameTime;
			foreach (Pending p in invokes.Where(p => p.due <= time).ToList())
			{
				invokes.Remove(p);
				if (!p.owner.destroyed) Call(p.owner, p.method);
			}
			foreach (Coroutine c in coroutines.ToList())
			{
				if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) c.done = true;
				else if (frame >= c.resumeFrame && time >= c.resumeAt) Step(c);
				if (c.done) coroutines.Remove(c);
			}
			EndOfFrame();
		}

		public static void Run(float seconds)
		{
			float end = time + seconds;
			while (time < end - FrameTime / 2) Frame();
		}

		// What a tap on a button does: it is selected, and its onClick runs if it can be pressed.
		public static bool Click(GameObject go)
		{
			Button button = go == null ? null : go.GetComponent<Button>();
			if (button == null || !button.enabled || !button.interactable || !go.activeInHierarchy) return false;
			EventSystem.current.SetSelectedGameObject(go);
			button.onClick.Invoke();
			return true;
		}

		// The parameters set to true: what the animation would show.
		public static IEnumerable<string> Shown(Animator animator) { return animator.bools.Where(b => b.Value).Select(b => b.Key); }

		public static void Quit()
		{
			foreach (MonoBehaviour b in Live().ToList()) Call(b, "OnApplicationQuit");
		}

		// Ends the program's run: every object goes, and saved data is read anew on next use.
		public static void Reset()
		{
			foreach (GameObject go in objects) MarkDestroyed(go);
			objects.Clear();
			destroyQueue.Clear();
			coroutines.Clear();
			invokes.Clear();
			pendingScene = null;
			SceneManager.active = new Scene();
			SaveData.Forget();
		}

		internal static void LoadScene(string name)
		{
			pendingScene = name;
		}

		static void EndOfFrame()
		{
			foreach (GameObject go in destroyQueue.ToList())
			{
				go.transform.SetParent(null);
				foreach (GameObject g in go.Tree().ToList()) MarkDestroyed(g);
			}
			destroyQueue.Clear();
			objects.RemoveAll(o => o.destroyed);
			if (pendingScene != null)
			{
				string name = pendingScene;
				pendingScene = null;
				foreach (GameObject go in objects.Where(o => o.transform.parent is null && !o.persistent).ToList())
				{
					foreach (GameObject g in go.Tree().ToList()) MarkDestroyed(g);
				}
				objects.RemoveAll(o => o.destroyed);
				SceneManager.active = new Scene(name);
				Build(() => SceneManager.OnLoaded());
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>();
		}

		internal static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			if (c is MonoBehaviour) Call((MonoBehaviour)c, "Awake");
		}

		internal static void Step(Coroutine c)
		{
			bool more = false;
			Call(() => more = c.routine.MoveNext());
			if (!more)
			{
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeAt = wait == null ? 0 : time + wait.seconds;
		}

		static void Call(MonoBehaviour b, string method)
		{
			MethodInfo m = FindMethod(b.GetType(), method, 0);
			if (m != null) Call(() => m.Invoke(b, null));
		}

		// A script's exception is logged and the game goes on, as in Unity.
		internal static void Call(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception inner = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Print("Exception: " + inner.GetType().Name + ": " + inner.Message + " " + inner.StackTrace.Split('\n').FirstOrDefault()?.Trim());
			}
		}

		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length == parameters);
			}
			methods[key] = found;
			return found;
		}
	}
}
