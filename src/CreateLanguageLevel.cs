/*
 * Lays out one button per language in two columns. Start reads the language names from DataParser
 * and sizes the grid. CreateButton then fills it column by column, labelling each button with the
 * first line of its language file.
 */
using RTLService;
using UnityEngine;
using UnityEngine.UI;

public class CreateLanguageLevel : MonoBehaviour {

	public GameObject buttonLanguage;
	public GameObject panelPrefabVertical;
	public GameObject panelHor;
	public string titleButtons;
	private string[] nameLanguage;
	GameObject [,] buttons;
	GameObject [] panelver;
	string[] language;
	int satr, sotun=2;
	int xResRef =900; 
	int yResRef =300;

	// Use this for initialization
	void Start () {
		language = DataParser.Instance.GetListOfLanguages ();
		// Rows round up, e.g. 5 languages give 3 rows and 6 slots.
		satr = language.Length / 2;
		print (language.Length);
		if (language.Length % 2 == 1) {
			satr++;
		}
		panelver = new GameObject[sotun];
		buttons = new GameObject[sotun, satr];
		panelHor.GetComponent<RectTransform> ().sizeDelta= new Vector2 (xResRef, yResRef * satr);
		CreateButton ();
	}
	public void CreateButton() {
		int indexArray = 0;
		for (int i = 0; i < sotun; i++) {
			panelver[i] = Instantiate (panelPrefabVertical);
			panelver[i].transform.SetParent (panelHor.transform, false);
			for (int j = 0; j < satr; j++) {
				buttons[i, j] = Instantiate (buttonLanguage);
				buttons [i, j].transform.SetParent (panelver[i].transform, false);
				if (indexArray < language.Length) {
					buttons [i, j].GetComponent<LanguageButton> ().language = language [indexArray];
					buttons [i, j].GetComponentInChildren<Text> ().text = ReadFirstIndex (indexArray);
				} else {
					// Spare slots are scaled to zero with their Animator disabled rather than
					// removed, so every column holds satr buttons; with 5 languages the last slot
					// of column two is hidden.
					buttons [i, j].GetComponent<RectTransform>().localScale = new Vector3 (0, 0, 0);
					buttons [i, j].GetComponent<Animator> ().enabled = false;
				}
				indexArray++;
			}
		}

	}

	public string ReadFirstIndex (int k) {
		// Index k matches GetListOfLanguages, since both walk textFiles in the same order.
		string fileData = DataParser.Instance.textFiles [k].text;
		nameLanguage = fileData.Split ('\n');
		return  RTLService.RTL.GetText (nameLanguage [0], RTL.NumberFormat.Persian);
	}




}
