using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts the example host afresh, with PlayerPrefs in a file of its own and the log
/// captured, and drives the scenes with the example's commands.
/// </summary>
public abstract class Play : IDisposable
{
	protected readonly StringWriter log = new StringWriter ();
	readonly TextWriter console = Console.Out;

	protected Play ()
	{
		Environment.SetEnvironmentVariable ("PLAYERPREFS", Path.GetTempFileName ());
		Console.SetOut (log);
		Host.Start ();
	}

	/// <summary>A script's exception is logged and passed over, as Unity does; no test may leave one.</summary>
	public void Dispose ()
	{
		Console.SetOut (console);
		Assert.Empty (PlayerLoop.errors);
	}

	protected static void Do (params string[] commands)
	{
		foreach (string command in commands)
		{
			string output = Host.Run (command);
			Assert.True (output == "", command + ": " + output);
		}
	}

	protected static int Coins { get { return IAPBazzar.instance.GetItemBalance ("currency_seke"); } }

	protected static GameManager Game { get { return GameManager.instance; } }

	protected static MenuManager Menu { get { return MenuManager.instance; } }

	protected static GameObject Find (string name)
	{
		return Object.FindObjectsOfType<Transform> ().Select (t => t.gameObject).FirstOrDefault (g => g.name == name);
	}

	/// <summary>From a fresh start: the splash, the first language, its gift and level 1.</summary>
	protected static void ToFirstLevel () { Do ("wait 1", "tap LanguageButton 1", "tap Giftbox", "wait 4"); }

	/// <summary>Opens the game at the typed level number through the menu's Play button.</summary>
	protected static void PlayLevel (int number)
	{
		if (PlayerLoop.loadedScene == 2)
			Do ("tap MenuClicked", "wait 1.2");
		Do ("type LevelNumber " + number, "tap PlayButton", "wait 1.2");
	}

	/// <summary>The grid cells, as "I,J", that spell the current level's answer along adjacent cells.</summary>
	protected static string AnswerPath ()
	{
		string answer = DataParser.Instance.GetNameAndTranslation () [1].Replace ("آ", "ا").Replace (" ", "");
		ButtonController[] cells = Object.FindObjectsOfType<ButtonController> ().Where (c => c.isActive).ToArray ();
		List<ButtonController> path = new List<ButtonController> ();
		Func<ButtonController, bool> extend = null;
		extend = cell =>
		{
			if (path.Contains (cell) || cell.GetComponentInChildren<UnityEngine.UI.Text> ().text != answer [path.Count].ToString ())
				return false;
			if (path.Count > 0 && (Math.Abs (cell.iIndex - path.Last ().iIndex) > 1 || Math.Abs (cell.jIndex - path.Last ().jIndex) > 1))
				return false;
			path.Add (cell);
			if (path.Count == answer.Length || cells.Any (extend))
				return true;
			path.RemoveAt (path.Count - 1);
			return false;
		};
		Assert.Contains (cells, c => extend (c));
		return string.Join (" ", path.Select (c => c.iIndex + "," + c.jIndex));
	}

	protected static void Solve () { Do ("swipe " + AnswerPath ()); }
}
