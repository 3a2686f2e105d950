/*
 * Resets the runtime's shared state, then turns each text command into simulated input followed by
 * player-loop frames. Start has to run first, because it registers the scenes and runs scene 0's
 * first frame. Tap and Swipe find their target among the live components and call its handler
 * directly, while the mouse is held at one fixed point. Show prints the active hierarchy, the grid
 * and the coin balance as text.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Soomla.Store;
using TapsellSDK;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Starts the game afresh and carries out the typed commands: tap, swipe, type, key escape, fling,
/// wait, show and quit.
/// </summary>
public static class Host
{
	/// <summary>
	/// Every simulated press, drag and release happens at this one point. The target is picked by
	/// calling its handler, not by its position.
	/// </summary>
	static readonly Vector3 center = new Vector3 (540, 960, 0);

	/// <summary>A fresh player loop and stand-ins, then the splash scene's first frame.</summary>
	public static void Start ()
	{
		// The loop is reset before the scenes are registered and scene 0 is loaded. The market is
		// set to unpaid, so purchases fail until a later Market.SetPays(true).
		PlayerLoop.Reset ();
		StoreEvents.Reset ();
		Market.SetPays (false);
		Tapsell.hasAd = Tapsell.watchedToEnd = true;
		LocalNotification.pending.Clear ();
		Scenes.Register ();
		PlayerLoop.LoadScene (0);
		PlayerLoop.Frame ();
	}

	/// <summary>Carries out one command; returns what it prints.</summary>
	public static string Run (string line)
	{
		// Runs of spaces count as one separator. A blank line gives no words and returns before
		// any frame runs.
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return "";
		switch (words [0])
		{
		case "tap":
			// An optional third word picks among several matches, so "tap Text 2" takes the
			// second. A missing name or a non-number throws.
			return Tap (words [1], words.Length > 2 ? int.Parse (words [2]) : 1);
		case "swipe":
			return Swipe (words.Skip (1).ToArray ());
		case "type":
			InputField field = Object.FindObjectsOfType<InputField> ().FirstOrDefault (f => f.gameObject.name == words [1]);
			if (field == null)
				return "no field " + words [1];
			field.text = string.Join (" ", words.Skip (2));
			break;
		case "key":
			Input.PressKey (KeyCode.Escape);
			break;
		case "fling":
			// Any word but "left" flings right. The touch begins at the center, is held over two
			// frames and ends 400 units to the side. The frame at the end of Run sees the end.
			float direction = words [1] == "left" ? -1 : 1;
			Input.SetTouches (new Touch { phase = TouchPhase.Began, position = center });
			PlayerLoop.Frame ();
			PlayerLoop.Frame ();
			Input.SetTouches (new Touch { phase = TouchPhase.Ended, position = center + new Vector2 (400 * direction, 0) });
			break;
		case "wait":
			// Invariant culture makes "0.5" parse the same under any locale. Wait returns before
			// the extra frame below.
			PlayerLoop.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
			return "";
		case "show":
			return Show ();
		case "quit":
			Application.Quit ();
			return "";
		default:
			return "unknown command: " + words [0];
		}
		// Only type, key and fling reach here, and each gets one frame to react to its input.
		PlayerLoop.Frame ();
		return "";
	}

	/// <summary>
	/// A button matches by its own name, or by that name with "(Clone)" added for instantiated
	/// prefabs. It also matches when it or an active child holds a Text whose text equals the name.
	/// </summary>
	static bool Shows (Button button, string name)
	{
		string own = button.gameObject.name;
		return own == name || own == name + "(Clone)" || button.GetComponentsInChildren<Text> ().Any (t => t.text == name);
	}

	/// <summary>Presses and lets go over the N-th active button named or showing NAME, which clicks it.</summary>
	static string Tap (string name, int n)
	{
		Button button = Object.FindObjectsOfType<Button> ().Where (b => Shows (b, name)).Skip (n - 1).FirstOrDefault ();
		if (button == null)
			return "no button " + name;
		if (!button.IsInteractable ())
			return name + " is not interactable";
		// The mouse is down for one frame and up again before onClick is invoked. One more frame
		// then runs after the click.
		Input.SetMouse (true, center);
		PlayerLoop.Frame ();
		Input.SetMouse (false, center);
		button.onClick.Invoke ();
		PlayerLoop.Frame ();
		return "";
	}

	/// <summary>Presses grid cell buttons[I,J], drags over the rest and lets go.</summary>
	static string Swipe (string[] cells)
	{
		for (int k = 0; k < cells.Length; k++)
		{
			// Each word is "I,J", so "1,2" becomes [1, 2] and finds the cell with iIndex 1 and
			// jIndex 2. A malformed word throws.
			int[] ij = cells [k].Split (',').Select (int.Parse).ToArray ();
			ButtonController cell = Object.FindObjectsOfType<ButtonController> ().FirstOrDefault (c => c.iIndex == ij [0] && c.jIndex == ij [1]);
			if (cell == null)
				return "no cell " + cells [k];
			Input.SetMouse (true, center);
			UnityEngine.Events.UnityEvent trigger = new UnityEngine.Events.UnityEvent ();
			// The first cell gets OnPointerDown and each later cell gets PointerEnter(true), with
			// one frame apiece while the mouse stays down. For example, "swipe 0,0 0,1" presses
			// (0,0) and then drags into (0,1).
			trigger.AddListener (k == 0 ? cell.OnPointerDown : () => cell.PointerEnter (true));
			trigger.Invoke ();
			PlayerLoop.Frame ();
		}
		Input.SetMouse (false, center);
		PlayerLoop.Frame ();
		return "";
	}

	/// <summary>The active objects with their texts, fill amounts below 1, buttons that are off, animator bools and last trigger; the grid as rows; the coins.</summary>
	public static string Show ()
	{
		StringBuilder text = new StringBuilder ();
		text.AppendLine ("scene " + PlayerLoop.loadedScene + " at " + Time.time.ToString ("0.00") + " s, coins " + IAPBazzar.instance.GetItemBalance ("currency_seke"));
		foreach (Transform root in Object.FindObjectsOfType<Transform> ().Where (t => t.parent == null))
			Describe (root, 0, text);
		// Rows are the cells grouped by ascending iIndex, and each row lists its cells by jIndex.
		// An inactive cell prints "_", and an active one prints its first Text.
		var rows = Object.FindObjectsOfType<ButtonController> ().GroupBy (c => c.iIndex).OrderBy (r => r.Key).ToList ();
		if (rows.Count > 0)
			text.AppendLine ("grid, row I, cells J = 0...:");
		foreach (var row in rows)
			text.AppendLine ("  " + row.Key + ": " + string.Join (" ", row.OrderBy (c => c.jIndex).Select (c => c.isActive ? c.GetComponentInChildren<Text> ().text : "_")));
		return text.ToString ().TrimEnd ();
	}

	static void Describe (Transform t, int depth, StringBuilder text)
	{
		GameObject go = t.gameObject;
		// An inactive object hides its whole subtree, and grid cells are left to the grid listing.
		// Each level of depth indents two spaces.
		if (!go.activeSelf || go.GetComponent<ButtonController> () != null)
			return;
		StringBuilder line = new StringBuilder (new string (' ', 2 * depth) + go.name);
		if (go.GetComponent<Text> () is Text label)
			line.Append (" \"" + label.text + "\"");
		if (go.GetComponent<InputField> () is InputField field)
			line.Append (" [" + field.text + "]");
		if (go.GetComponent<Image> () is Image image && image.fillAmount < 1)
			line.Append (" fill " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture));
		if (go.GetComponent<Button> () is Button button && !button.IsInteractable ())
			line.Append (" (off)");
		if (go.GetComponent<Animator> () is Animator animator)
		{
			line.Append (string.Concat (animator.bools.Select (b => " " + b.Key + "=" + b.Value)));
			if (animator.triggers.Count > 0)
				line.Append (" trigger " + animator.triggers.Last ());
		}
		text.AppendLine (line.ToString ());
		for (int i = 0; i < t.childCount; i++)
			Describe (t.GetChild (i), depth + 1, text);
	}
}
