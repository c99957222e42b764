// Stand-in of the Unity engine (not Unity's code): the object model the game's scripts use,
// GameObjects with components and a Transform hierarchy, behaving as Unity does where the game
// depends on it. Frames, time and scene loading are driven by Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.UI;

namespace UnityEngine
{
	public class Object
	{
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed;
			bool bNull = b is null || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return ReferenceEquals(this, other); }

		public override int GetHashCode() { return base.GetHashCode(); }

		// Copies a GameObject with its children and components. Listeners added in code are not
		// copied; listeners set up as part of the object are, pointing at the copy.
		public static T Instantiate<T>(T original) where T : Object
		{
			// Only a GameObject can be passed here; in this stub a component fails this cast,
			// while Unity copies the component's GameObject and returns the matching copied
			// component.
			var source = (GameObject)(Object)original;
			var map = new Dictionary<Object, Object>();
			GameObject copy = source.CloneTree(null, map);
			copy.name = source.name + "(Clone)";
			foreach (Button button in copy.GetComponentsInChildren<Button>())
			{
				button.onClick = button.onClick.CloneFor<Button.ButtonClickedEvent>(map);
			}
			if (copy.activeInHierarchy && !Host.loading)
			{
				copy.AwakeTree();
			}
			return (T)(Object)copy;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(GameObject obj)
		{
			if (!(obj is null)) Host.destroyQueue.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			// This marks the root even when target is a child, whereas Unity applies
			// DontDestroyOnLoad only to root objects and warns for others.
			go.transform.root.gameObject.persistent = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool asset;
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform in this stub, whereas Unity gives a plain
			// Transform to a GameObject made in code.
			transform = new RectTransform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !asset && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy && !Host.loading) AwakeTree();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy && !Host.loading) Host.Awake(component);
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>()
		{
			// Inactive children are included here, unlike Unity's GetComponentsInChildren without
			// arguments, which skips them.
			return Tree().SelectMany(o => o.components).OfType<T>().ToArray();
		}

		// Looks through active objects only; a name with slashes is a path from a root object.
		public static GameObject Find(string name)
		{
			string[] path = name.Split('/');
			foreach (GameObject go in Host.objects.ToList())
			{
				if (go.name != path[path.Length - 1] || !go.activeInHierarchy) continue;
				Transform t = go.transform;
				bool match = true;
				for (int i = path.Length - 2; i >= 0 && match; i--)
				{
					t = t.parent;
					match = !(t is null) && t.name == path[i];
				}
				if (match) return go;
			}
			return null;
		}

		// Calls the method on every MonoBehaviour of this object, as Unity's SendMessage does.
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				MethodInfo method = Host.FindMethod(behaviour.GetType(), methodName, value == null ? 0 : 1)
					?? Host.FindMethod(behaviour.GetType(), methodName, 0);
				if (method == null) continue;
				received = true;
				object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
				Host.Call(() => method.Invoke(behaviour, args));
			}
			if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (Transform child in transform)
			{
				foreach (GameObject go in child.gameObject.Tree()) yield return go;
			}
		}

		internal void AwakeTree()
		{
			foreach (GameObject go in Tree().ToList())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToList()) Host.Awake(c);
			}
		}

		internal GameObject CloneTree(Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(name);
			copy.active = active;
			map[this] = copy;
			map[transform] = copy.transform;
			copy.transform.CopyFrom(transform);
			foreach (Component c in components.Skip(1))
			{
				Component cc = c.CloneFor(copy);
				copy.components.Add(cc);
				map[c] = cc;
			}
			if (!(parent is null)) copy.transform.SetParent(parent, false);
			foreach (Transform child in transform)
			{
				child.gameObject.CloneTree(copy.transform, map);
			}
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		internal bool awoken;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		internal virtual Component CloneFor(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			copy.awoken = false;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Host.Step(coroutine);
			if (!coroutine.done) Host.coroutines.Add(coroutine);
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.FindMethod(GetType(), methodName, 0).Invoke(this, null));
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.Pending { owner = this, method = methodName, due = Host.time + time });
		}
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resumeAt;
		internal int resumeFrame;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } }

		public Transform root { get { return parentTransform is null ? this : parentTransform.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		/// <summary>
		/// worldPositionStays is ignored and localScale is left as it is, whereas Unity with true
		/// adjusts local values to keep the world ones.
		/// </summary>
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (!(parentTransform is null)) parentTransform.children.Remove(this);
			parentTransform = parent;
			if (!(parent is null)) parent.children.Add(this);
		}

		// Finds a child by name or by a "a/b" path, inactive children included.
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t is null) return null;
			}
			return t;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal virtual void CopyFrom(Transform other) { localScale = other.localScale; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		internal override void CopyFrom(Transform other)
		{
			base.CopyFrom(other);
			sizeDelta = ((RectTransform)other).sizeDelta;
		}
	}
}
