/*
 * Loads scene 1 through AutoFade with a black fade when the menu is clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHint : MonoBehaviour {


	void Start () {
		
	}
	public void MenuClicked(){
		AutoFade.LoadLevel (1, 0.5f, .5f, Color.black);
	}
	
}
