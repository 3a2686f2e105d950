// Stand-in for the phone's local notifications (not a device): keeps the pending ones by id and
// logs each call.
using System.Collections.Generic;
using UnityEngine;

public static class LocalNotification
{
	public static readonly Dictionary<int, string> pending = new Dictionary<int, string> ();

	public static void SendRepeatingNotification (int id, long delay, long timeout, string title, string message, Color32 bgColor,
		bool sound, bool vibrate, bool lights, string bigIcon)
	{
		pending [id] = title + " " + message;
		Debug.Log ("notification: " + id + " in " + delay + " s every " + timeout + " s: " + pending [id]);
	}

	public static void CancelNotification (int id)
	{
		pending.Remove (id);
		Debug.Log ("notification: cancel " + id);
	}
}
