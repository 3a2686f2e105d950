// Stand-in for the Unity engine's object model (not Unity): GameObject, Component, Transform,
// MonoBehaviour and its messages, Invoke and coroutines, run by PlayerLoop.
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

		internal virtual bool IsGone { get { return destroyed; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = a is null || a.IsGone, bNull = b is null || b.IsGone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static implicit operator bool (Object o) { return !(o is null) && !o.IsGone; }

		public static T Instantiate<T> (T original) where T : Object
		{
			// This stub only clones GameObjects, and a component argument throws
			// InvalidCastException. Unity also clones a component together with its GameObject.
			return (T)(Object)PlayerLoop.Clone ((GameObject)(Object)original);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// The rotation argument is ignored in this stub, and only the position is set. Unity
			// applies both.
			GameObject clone = (GameObject)(Object)Instantiate ((GameObject)original);
			clone.transform.position = position;
			return clone;
		}

		public static void Destroy (Object obj) { PlayerLoop.Destroy (obj, 0f); }

		public static void Destroy (Object obj, float delay) { PlayerLoop.Destroy (obj, delay); }

		public static void DestroyImmediate (Object obj) { PlayerLoop.DestroyNow (obj); }

		public static void DontDestroyOnLoad (Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }

		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return PlayerLoop.ActiveComponents ().OfType<T> ().ToArray ();
		}

		public static Object FindObjectOfType (Type type)
		{
			return PlayerLoop.ActiveComponents ().FirstOrDefault (type.IsInstanceOfType);
		}

		public override string ToString () { return name; }
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, kept, prefab;
		internal readonly List<Component> components = new List<Component> ();
		public Transform transform;

		public GameObject (string name = "GameObject")
		{
			this.name = name;
			// Every object gets a RectTransform in this stub. Unity gives a plain GameObject a
			// Transform.
			transform = new RectTransform ();
			transform.gameObject = this;
			components.Add (transform);
			PlayerLoop.Register (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			active = value;
			if (value)
				PlayerLoop.AwakeTree (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			PlayerLoop.Added (c);
			return c;
		}

		/// <summary>As in the engine, a type that is neither a component nor an interface throws.</summary>
		public T GetComponent<T> ()
		{
			if (!typeof (Component).IsAssignableFrom (typeof (T)) && !typeof (T).IsInterface)
				throw new ArgumentException ("GetComponent takes a component or an interface type, not " + typeof (T).Name);
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }

		public T[] GetComponentsInChildren<T> ()
		{
			List<T> found = new List<T> (components.OfType<T> ());
			foreach (Transform child in transform.children.Where (t => t.gameObject.active))
				found.AddRange (child.gameObject.GetComponentsInChildren<T> ());
			return found.ToArray ();
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// An undefined tag gives null in this stub, unlike Unity, which throws.
			return PlayerLoop.Live ().FirstOrDefault (g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		internal override bool IsGone { get { return gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Transform parent;
		internal readonly List<Transform> children = new List<Transform> ();

		public int childCount { get { return children.Count; } }
		public Transform root { get { return parent == null ? this : parent.root; } }
		public Transform GetChild (int index) { return children [index]; }

		/// <summary>
		/// worldPositionStays is ignored in this stub, and no position or scale is adjusted, unlike
		/// Unity.
		/// </summary>
		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			if (parent != null)
				parent.children.Remove (this);
			parent = newParent;
			if (newParent != null)
				newParent.children.Add (this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, anchoredPosition;
		public Rect rect { get { return new Rect (0, 0, sizeDelta.x, sizeDelta.y); } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal string methodName;
		internal float resumeAt;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>> ();

		public static void print (object message) { Debug.Log (message); }

		public void Invoke (string methodName, float time) { invokes.Add (new KeyValuePair<string, float> (methodName, Time.time + time)); }

		public void CancelInvoke (string methodName) { invokes.RemoveAll (i => i.Key == methodName); }

		public Coroutine StartCoroutine (IEnumerator routine) { return StartCoroutine (routine, null); }

		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			MethodInfo method = PlayerLoop.Method (GetType (), methodName);
			object[] args = method.GetParameters ().Length == 0 ? null : new[] { value };
			return StartCoroutine ((IEnumerator)method.Invoke (this, args), methodName);
		}

		Coroutine StartCoroutine (IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { routine = routine, methodName = methodName };
			coroutines.Add (c);
			PlayerLoop.Step (this, c);
			return c;
		}

		public void StopCoroutine (string methodName) { coroutines.RemoveAll (c => c.methodName == methodName); }
	}
}
