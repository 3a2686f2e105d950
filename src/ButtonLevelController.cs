/*
 * Sets up one level button from its level index, and loads that level through MenuManager when it
 * is pressed.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using GameAnalyticsSDK;

public class ButtonLevelController : MonoBehaviour{

	
	public int index;



	public void OnPointerDown () {
		MenuManager.instance.LoadLevel (index);
	}
	public void SetIndex (int inINdex) {
		index = inINdex;
		print ("GetCurrentIndex               "+SaveSystem.Instance.GetCurrentIndex ());
		print ("GetLanguageLevelRiched              "+SaveSystem.Instance.GetLanguageLevelRiched ());
		// Reads line index+1 of the current word file, since GetNameAndTranslation applies the
		// same offset.
		GetComponentInChildren<Text>().text = RTLService.RTL.GetText (DataParser.Instance.OriginWord (index + 1));

		// Locks levels past the reached one; for example, a reached level of 4 leaves level 5
		// grey.
		if (SaveSystem.Instance.GetLanguageLevelRiched () < inINdex) {
			GetComponent<Button> ().interactable = false;
			GetComponentInChildren<Text>().color = Color.gray;
		} else {
			
			GetComponent<Button> ().interactable = true;
			GetComponentInChildren<Text>().color = Color.white;
		}


	}







}
