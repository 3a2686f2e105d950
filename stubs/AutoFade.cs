// Stand-in for the AutoFade helper (not the original): a fading object that survives the load; after
// fadeOutTime it loads the level, after fadeInTime it removes itself. A call while a fade runs is
// ignored.
using System.Collections;
using UnityEngine;

public class AutoFade : MonoBehaviour
{
	static AutoFade running;
	public Color color;

	public static void LoadLevel (int level, float fadeOutTime, float fadeInTime, Color color)
	{
		if (running)
			return;
		GameObject go = new GameObject ("AutoFade");
		DontDestroyOnLoad (go);
		running = go.AddComponent<AutoFade> ();
		running.color = color;
		running.StartCoroutine (running.Fade (level, fadeOutTime, fadeInTime));
	}

	IEnumerator Fade (int level, float fadeOutTime, float fadeInTime)
	{
		yield return new WaitForSeconds (fadeOutTime);
		Application.LoadLevel (level);
		yield return new WaitForSeconds (fadeInTime);
		Destroy (gameObject);
	}
}
