// Stand-in for Unity's UI and event types (not Unity): the state the scripts set and read, and
// clicks that the host invokes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public class UnityEvent
	{
		readonly List<Action> listeners = new List<Action> ();

		public void AddListener (Action call) { listeners.Add (call); }

		public void Invoke ()
		{
			foreach (Action call in listeners.ToList ())
				try
				{
					call ();
				}
				catch (Exception e)
				{
					Debug.LogError (e);
				}
		}

		internal UnityEvent Copy (Func<Action, Action> remap)
		{
			UnityEvent copy = new UnityEvent ();
			copy.listeners.AddRange (listeners.Select (remap));
			return copy;
		}
	}
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();

		/// <summary>Off when not interactable, or when a parent CanvasGroup takes no input.</summary>
		public bool IsInteractable ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				foreach (CanvasGroup g in t.gameObject.components.OfType<CanvasGroup> ())
					if (!g.interactable || !g.blocksRaycasts)
						return false;
			return interactable;
		}
	}

	public class Toggle : Behaviour
	{
	}

	public class InputField : Behaviour
	{
		public string text = "";
	}

	public class ScrollRect : Behaviour
	{
		public RectTransform content;
		public Vector2 velocity;
	}

	public class LayoutGroup : Behaviour
	{
		public RectOffset padding = new RectOffset (0, 0, 0, 0);
	}

	public class HorizontalLayoutGroup : LayoutGroup
	{
	}

	public class VerticalLayoutGroup : LayoutGroup
	{
	}
}
