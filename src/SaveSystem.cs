/*
 * Keeps player progress and settings in Unity's PlayerPrefs behind a singleton that is created
 * lazily and survives scene loads. The current language is stored under a fixed key and prefixed
 * to the level, chapter and count keys, so each language keeps separate progress. Hint and hide
 * counts are also keyed by the current level index, so set the language and the level index before
 * reading or writing them. The static Get/Set helpers serve other classes without the singleton.
 */
using UnityEngine;


public class SaveSystem : MonoBehaviour
{


	static SaveSystem instance = null;

	/// <summary>
	/// On first access this creates a GameObject and adds the component. Its Awake runs inside
	/// AddComponent and already registers it, so the getter then assigns that same object.
	/// </summary>
	public static SaveSystem Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("SaveSystem").AddComponent <SaveSystem> ();
	

			}
			return instance;
		}

	}

	void Awake ()
	{
		// Any later SaveSystem, such as one placed in another scene, destroys its own GameObject
		// so only the first survives. Unity's bool test also treats a destroyed instance as
		// absent.
		if (instance) {
				DestroyImmediate (gameObject);

				return;
		} else {
				instance = this;
				DontDestroyOnLoad (gameObject);
			}
		}

	// Use this for initialization
	void Start ()
	{

	}
	#region
	/// <param name="inLanguage">In language.</param>
	public void SetCurrentLanguage (string inLanguage)
	{	
		SetString ("currentLanguage", inLanguage);

	}

	public string GetCurrentLanguage ()
	{


			return GetString ("currentLanguage", string.Empty);
	}
	/// <summary>
	///  SetLanguageLevelRiched از ۰ شروع میشه ولی بالاترین  levelندکس گرفته شده تو لول ست  ۱ کمتره  رمحاسبه   میشه که صفر هزار تا رو در بر میگیره
	/// </summary>
	/// <param name="inIndex">In index.</param>
	public void SetLanguageLevelRiched (int inIndex)
	{
		// Stores only a higher value: with 4 saved, passing 3 leaves 4 and passing 6 stores 6. The
		// -1 default lets a first call with 0 be saved, and the print runs even when nothing is
		// written.
		if (GetLanguageLevelRiched() < inIndex) {
			PlayerPrefs.SetInt (GetCurrentLanguage () + "levelRiched", inIndex);
		}
		print (GetCurrentLanguage () + ": LvL Riched" + inIndex);


	}
	/// <returns>The language level riched.</returns>
	public int GetLanguageLevelRiched ()
	{
		return PlayerPrefs.GetInt (GetCurrentLanguage () + "levelRiched", -1);
	}

	public void SetCurrentLevelIndex (int inINdex)
	{
		PlayerPrefs.SetInt (GetCurrentLanguage () + "currentLevelIndex", inINdex);
	}

	public int GetCurrentIndex (){

		return PlayerPrefs.GetInt (GetCurrentLanguage () + "currentLevelIndex", 0);
	}


	/// <summary>
	///  ..این متود برای اینه که اگز چند بار دولوپ ران گرفت به محض این که سطحی رو رد کرد صدا زده میشه
	/// </summary>
	public void SetLanguageChapterRiched (int index)
	{
		PlayerPrefs.SetInt (GetCurrentLanguage () + "ChapterRiched", index);
	}

	public int GetLanguageChapterRiched ()
	{
		return PlayerPrefs.GetInt (GetCurrentLanguage () + "ChapterRiched", -1);
	}
	 
	public int GetLanguageLevelRiched (string inLanguage)
	{
		return PlayerPrefs.GetInt (inLanguage + "levelRiched", -1);
	}

	public void ResetLanguageLevelRiched ()
	{
		PlayerPrefs.SetInt (GetCurrentLanguage () + "levelRiched", 0);
	}



	public void SetNumberOfHintLetters (int inIndex)
	{
		// The key joins language, level index and suffix, so language "en" at index 3 gives
		// "en3numberOfHintLetters" and each level keeps its own count.
		PlayerPrefs.SetInt (GetCurrentLanguage () + GetCurrentIndex () + "numberOfHintLetters", inIndex);
	}
	public int GetNumberOfHintLetters ()
	{
		return PlayerPrefs.GetInt (GetCurrentLanguage () + GetCurrentIndex () + "numberOfHintLetters", 0);
	}

	public void SetNumberOfHideButtons (int inIndex)
	{
		PlayerPrefs.SetInt (GetCurrentLanguage () + GetCurrentIndex () + "NumberOfHideButtons", inIndex);
	}

	public int GetNumberOfHideButtons ()
	{
		return PlayerPrefs.GetInt (GetCurrentLanguage () + GetCurrentIndex () + "NumberOfHideButtons", 0);
	}



	#endregion
	//////////////////////////////////
	public static void SetString(string inKey , string inString)
	{
		PlayerPrefs.SetString (inKey, inString);

	}

	public static string GetString(string inKey , string defaultString)
	{
		// When the key is absent the default comes back without a read.
		if (PlayerPrefs.HasKey(inKey)){
			return PlayerPrefs.GetString (inKey, defaultString);
		}
		else{
			return defaultString;
		}
	}
	//////////////////////////////////
	public static void SetInt(string inKey , int inInt)
	{
		PlayerPrefs.SetInt (inKey, inInt);

	}

	public static int GetInt(string inKey , int defaultInt)
	{
		if (PlayerPrefs.HasKey(inKey)){
			return PlayerPrefs.GetInt (inKey, defaultInt);
		}
		else{
			return defaultInt;
		}
	}


}
