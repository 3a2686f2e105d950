using UnityEngine;


/// <summary>
/// Android only: the Java classes it uses exist only on a device.
/// </summary>
public class MobileHelper{

	/// <summary>
	/// Opens the system "Share Via" chooser with a plain-text send intent that carries the subject
	/// and body.
	/// </summary>
	public static void Share(string subject,string body)
		{
			AndroidJavaClass intentCls = new AndroidJavaClass("android.content.Intent");
			AndroidJavaObject intentObj = new AndroidJavaObject("android.content.Intent");
		// setAction and putExtra return the Intent, so they are called with an object return type.
		intentObj.Call<AndroidJavaObject>("setAction", intentCls.GetStatic<string>("ACTION_SEND"));
		intentObj.Call<AndroidJavaObject>("setType", "text/plain");
		intentObj.Call<AndroidJavaObject>("putExtra", intentCls.GetStatic<string>("EXTRA_SUBJECT"), subject);
		intentObj.Call<AndroidJavaObject>("putExtra", intentCls.GetStatic<string>("EXTRA_TEXT"), body);
			AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			// The chooser must be started from Unity's current activity.
			AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
			AndroidJavaObject chooser = intentCls.CallStatic<AndroidJavaObject>("createChooser", intentObj, "Share Via");
		currentActivity.Call("startActivity", chooser);
		}
}
