// Stand-in for the Unity engine's components, assets, PlayerPrefs and Android bridge (not Unity):
// each keeps the state the scripts set, so that it can be read back.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public Dictionary<string, bool> bools = new Dictionary<string, bool> ();
		public List<string> triggers = new List<string> ();

		public bool GetBool (string name) { return bools.TryGetValue (name, out bool value) && value; }
		public void SetBool (string name, bool value) { bools [name] = value; }
		public void SetTrigger (string name) { triggers.Add (name); }
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float pitch = 1;
		public bool ignoreListenerPause;
		public List<string> played = new List<string> ();

		public void Play () { PlayOneShot (clip); }
		public void PlayOneShot (AudioClip shot) { played.Add (shot == null ? "" : shot.name); }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public static Camera main
		{
			get { return PlayerLoop.Live ().Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null); }
		}

		public Vector3 ScreenToWorldPoint (Vector3 point)
		{
			float unit = 2 * orthographicSize / Screen.height;
			return new Vector3 (transform.position.x + (point.x - Screen.width / 2f) * unit, transform.position.y + (point.y - Screen.height / 2f) * unit, point.z);
		}
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class ParticleSystem : Component
	{
		public void Play () { }
	}

	public class Sprite : Object
	{
		public Sprite (string name) { this.name = name; }
	}

	public class Font : Object
	{
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Resources/NAME.txt beside the program, or null.</summary>
		public static Object Load (string name)
		{
			string path = Path.Combine (AppContext.BaseDirectory, "Resources", name + ".txt");
			return File.Exists (path) ? new TextAsset { name = name, text = File.ReadAllText (path) } : null;
		}
	}

	/// <summary>Kept in the file named by PLAYERPREFS, else playerprefs.txt, one key a line.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();

		static string FilePath { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS") ?? "playerprefs.txt"; } }

		internal static void Load ()
		{
			values.Clear ();
			if (!File.Exists (FilePath))
				return;
			foreach (string[] f in File.ReadAllLines (FilePath).Select (l => l.Split ('\t')).Where (f => f.Length == 3))
				values [Uri.UnescapeDataString (f [0])] = f [1] == "i" ? (object)int.Parse (f [2]) : Uri.UnescapeDataString (f [2]);
		}

		static void Save ()
		{
			File.WriteAllLines (FilePath, values.Select (p => Uri.EscapeDataString (p.Key) + "\t" + (p.Value is int ? "i" : "s") + "\t" + Uri.EscapeDataString ("" + p.Value)));
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static int GetInt (string key, int defaultValue = 0) { return values.TryGetValue (key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString (string key, string defaultValue = "") { return values.TryGetValue (key, out object v) && v is string s ? s : defaultValue; }

		public static void SetInt (string key, int value)
		{
			values [key] = value;
			Save ();
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
			Save ();
		}

		public static void DeleteAll ()
		{
			values.Clear ();
			Save ();
		}
	}

	/// <summary>The phone's Java side: every call and static read is logged as one line.</summary>
	public class AndroidJavaObject
	{
		internal readonly string javaName;

		public AndroidJavaObject (string className, params object[] args)
		{
			javaName = className;
			if (GetType () == typeof (AndroidJavaObject) && args.Length > 0)
				Log ("new", args);
		}

		public void Call (string methodName, params object[] args) { Log (methodName, args); }

		public T Call<T> (string methodName, params object[] args) { return Result<T> (methodName, args); }

		public T CallStatic<T> (string methodName, params object[] args) { return Result<T> (methodName, args); }

		public T GetStatic<T> (string fieldName) { return Result<T> (fieldName, null); }

		T Result<T> (string member, object[] args)
		{
			Log (member, args);
			if (typeof (T) == typeof (string))
				return (T)(object)(javaName + "." + member);
			return typeof (T) == typeof (AndroidJavaObject) ? (T)(object)new AndroidJavaObject (member) : default (T);
		}

		void Log (string member, object[] args)
		{
			string list = args == null ? "" : "(" + string.Join (", ", args.Select (a => a is AndroidJavaObject o ? o.javaName : a is AndroidJavaProxy p ? p.javaInterface : "" + a)) + ")";
			Debug.Log ("android: " + javaName + "." + member + list);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) : base (className) { }
	}

	public class AndroidJavaProxy
	{
		public readonly string javaInterface;
		public AndroidJavaProxy (string javaInterface) { this.javaInterface = javaInterface; }
	}
}
