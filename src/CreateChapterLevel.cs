/*
 * Builds the chapter list for the current language from the text resource named after it plus
 * "Chapter". Each line holds one integer, the level index where that chapter ends. Buttons are
 * reused across calls, new ones are created only when the file has more lines, and extra ones are
 * destroyed. After that, every button re-checks its lock state.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class CreateChapterLevel : MonoBehaviour {
	public GameObject buttonChapter;

	public GameObject ScrollerPanelVer;

	List<GameObject> chapterButtonList;
	private string[] languageChapters;
	private int xResRef =948;
	private int yResRef =300;
	/// <summary>
	/// Tint for the next newly created button; it drifts by a random step after each creation and
	/// carries over between calls.
	/// </summary>
	private float R = 0.3f, G = 0.5f, B = 0.1f;
	// Use this for initialization
	void Start () {
		chapterButtonList = new List<GameObject> ();
	}

	public void CreateChapter () {
		TextAsset langTxtFileChapter = Resources.Load (SaveSystem.Instance.GetCurrentLanguage () + "Chapter") as TextAsset;
		//import data in array
		languageChapters = langTxtFileChapter.text.Split (System.Convert.ToChar (10));
		// Content height grows 300 units per chapter, e.g. 4 lines give 948 by 1200.
		ScrollerPanelVer.GetComponent<RectTransform> ().sizeDelta = new Vector2 (xResRef, yResRef * languageChapters.Length);
		ScrollerPanelVer.GetComponent<VerticalLayoutGroup> ().padding = new RectOffset (0, 0, 0, 0);
		for (int i = 0; i < languageChapters.Length; i++) {
			if (chapterButtonList.Count<=i) {
				chapterButtonList.Add(Instantiate(buttonChapter));
				chapterButtonList[i].transform.SetParent (ScrollerPanelVer.transform, false);
				chapterButtonList[i].GetComponent<ChapterButton> ().SetColor (R, G, B);
				R = R + UnityEngine.Random.Range (-0.2f, 0.3f);
				B = B + UnityEngine.Random.Range (-0.3f, 0.3f);
				G = G + UnityEngine.Random.Range (-0.3f, 0.3f);
				chapterButtonList[i].GetComponent<ChapterButton> ().SetTextChapter (i);
			}


			if (i==0) {
				chapterButtonList [i].GetComponent<ChapterButton>().SetIndexChapterAndStartNum (0, int.Parse (languageChapters [i].Trim ()));
				
			} else {
				chapterButtonList [i].GetComponent<ChapterButton>().SetIndexChapterAndStartNum (int.Parse (languageChapters [i-1]), int.Parse (languageChapters [i].Trim ()));
			}
		}
		print ("chapterButtonList.Count==========" +chapterButtonList.Count);
		RemoveExtraChapterButton();
		chapterButtonList[0].GetComponent<Button>().interactable= true;
		foreach (var item in chapterButtonList) {
			item.GetComponent<ChapterButton> ().CheckInteractable ();
		}
	}

	public void TrueInteractable(int inText){
		chapterButtonList [inText].GetComponent<ChapterButton> ().SetInteractable(inText);
	}

	void RemoveExtraChapterButton () {
		if (chapterButtonList.Count > languageChapters.Length) {
			for (int i = chapterButtonList.Count; i > languageChapters.Length; i--) {
				Destroy (chapterButtonList[i-1]);
				chapterButtonList.RemoveAt (i-1);
			}
		}
	}

}
