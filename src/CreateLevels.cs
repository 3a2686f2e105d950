/*
 * Builds the scrolling list of level buttons for one chapter. StartNum sets the first level index,
 * then CreateLevelButtons makes that many buttons numbered upward from it, e.g. StartNum(10) and 3
 * buttons give 10, 11 and 12.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;


public class CreateLevels : MonoBehaviour {
	public GameObject buttonLevel;

	public GameObject ScrollerPanelVer;

	List<GameObject> levelsButtonList;
	private int startNum, firstBtnNum, countLevelButton;
	private int xResRef =948;
	private int yResRef =300;

	// Use this for initialization
	void Start () {
		levelsButtonList = new List<GameObject> ();
	}
	public void StartNum(int FirstIn){
		firstBtnNum = FirstIn;
		startNum = FirstIn;
	}
	public void CreateLevelButtons (int Incount) {
		countLevelButton = Incount;
		ScrollerPanelVer.GetComponent<RectTransform> ().sizeDelta = new Vector2 (xResRef, yResRef * Incount);
		ScrollerPanelVer.GetComponent<VerticalLayoutGroup> ().padding = new RectOffset (0, 0, 0, 0);
		for (int i = 0; i < Incount; i++) {
				// Each pass appends a fresh instance but configures the entry at position i.
				// Buttons left from an earlier call are therefore reused and re-indexed first, and
				// surplus entries at the end are destroyed afterwards.
				levelsButtonList.Add(Instantiate(buttonLevel));
				levelsButtonList[i].transform.SetParent (ScrollerPanelVer.transform, false);
				levelsButtonList [i].GetComponent<ButtonLevelController>().SetIndex (startNum);
				startNum++;
	}
		RemoveExtraLevelButton();
	}
	void RemoveExtraLevelButton () {
		if (levelsButtonList.Count > countLevelButton) {
			for (int i = levelsButtonList.Count; i > countLevelButton; i--) {
				Destroy (levelsButtonList[i-1]);
				levelsButtonList.RemoveAt (i-1);
			}
		}
	}

}
