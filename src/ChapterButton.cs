/*
 * Drives one entry in the chapter list from SaveSystem's reached chapter. It shows the chapter
 * number and a level-count label, and a locked grey state or an unlocked state with a random tint.
 * Clicking it tells CreateLevels which levels to build, then opens the level list through
 * MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterButton : MonoBehaviour {

	public GameObject numberChapterText;

	private CreateLevels createLevels;
	public int startIndex;
	public int lvlscount;

	public int text;
	public void SetTextChapter (int inText) {
		text = inText;
		// The field keeps the zero-based chapter index, while the badge shows it plus one, e.g. 0
		// shows "1".
		numberChapterText.GetComponentInChildren<Text>().text = (text+1).ToString();
		// Only greys and locks here; any unlocking is left to CheckInteractable.
		if (SaveSystem.Instance.GetLanguageChapterRiched()<text) {
			GetComponentInChildren<Text>().color = Color.gray;
			GetComponent<Button>().interactable = false;
			numberChapterText.GetComponent<Image> ().color = Color.gray;
			numberChapterText.GetComponentInChildren<Text> ().color = Color.gray;
		}
	}

	public void CheckInteractable(){
		if (SaveSystem.Instance.GetLanguageChapterRiched()<text) {
			GetComponentInChildren<Text>().color = Color.gray;
			GetComponent<Button>().interactable = false;
			numberChapterText.GetComponent<Image> ().color = Color.black;
			numberChapterText.GetComponentInChildren<Text> ().color = Color.gray;
		} 
		else {
			float R = 0.3f;
			float G = 0.5f;
			float B = 0.1f;
			GetComponent<Button>().interactable = true;
			// The offsets give R in 0.1 to 0.6, G in 0.2 to 0.8 and B in -0.2 to 0.4 around the
			// base colour.
			R = R + UnityEngine.Random.Range (-0.2f, 0.3f);
			B = B + UnityEngine.Random.Range (-0.3f, 0.3f);
			G = G + UnityEngine.Random.Range (-0.3f, 0.3f);
			SetColor (R, G, B);
			GetComponentInChildren<Text>().color = Color.white;
			numberChapterText.GetComponentInChildren<Text>().color = Color.white;
		}

	}
	public void SetColor(float R, float G, float B){
		numberChapterText.GetComponent<Image> ().color = new Color (R, G, B);
	}


	public void SetInteractable(int inText){
		
		float R = 0.3f;
		float G = 0.5f;
		float B = 0.1f;
		GetComponent<Button>().interactable = true;
		R = R + UnityEngine.Random.Range (-0.2f, 0.3f);
		B = B + UnityEngine.Random.Range (-0.3f, 0.3f);
		G = G + UnityEngine.Random.Range (-0.3f, 0.3f);
		SetColor (R, G, B);
		GetComponentInChildren<Text>().color = Color.white;
		numberChapterText.GetComponentInChildren<Text>().color = Color.white;


	}



	void Start () {
		createLevels = FindObjectOfType<CreateLevels>();
	}
	public void SetIndexChapterAndStartNum (int instartIndex, int inlvlscount) {
		startIndex = instartIndex;
		// Turns the chapter's end index into a count, e.g. (10, 25) gives startIndex 10 and 15
		// levels.
		lvlscount = inlvlscount-instartIndex;
		GetComponentInChildren<Text>().text = lvlscount + "  :  ﻞﺣاﺮﻣ داﺪﻌﺗ";
	}

	public void PlayLevelsAnim () {
		
		
		// StartNum must come first because CreateLevelButtons numbers its buttons from that start;
		// createLevels is found in Start.
		createLevels.StartNum (startIndex);
		createLevels.CreateLevelButtons (lvlscount);



		MenuManager.instance.ChooseLevels ();

	}

}
