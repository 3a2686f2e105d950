using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button per puzzle language. The button for the language in use is turned off.
/// </summary>
public class LanguageButton : MonoBehaviour
{
	public string language;

	void Start ()
	{	
		SetButtons();
		// MenuManager.instance is set in its Awake, so it exists here. The state is refreshed each
		// time a language is chosen.
		MenuManager.instance.myLanguageSelected += SetButtons;
	}

	public void SetButtons ()
	{
		if (SaveSystem.Instance.GetCurrentLanguage() == language)
        {
			GetComponent<Button>().interactable = false;
		} else
        {
			GetComponent<Button>().interactable = true;
		}


		if (SaveSystem.Instance.GetLanguageLevelRiched(language) >= 0)
        {
		}
	}

	public void SetLanguage ()
	{	
		MenuManager.instance.ChooseLanguage(language);
	}
}
