using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Soomla;
using dorvotecGames;

/// <summary>
/// Main menu: language choice, chapter and level panels, settings and shop panels, and the Escape
/// key.
/// </summary>
public class MenuManager : MonoBehaviour
{

    CreateChapterLevel createChapterLanguage;

    GameObject secoundCanvas;

    public StoreButton storebutton;

    bool englishOrFarsi;
    bool show;

    bool forceLanguage = false;
    public Toggle EnglishToFarsi;
    public Toggle FarsiToEnglsih;

    public GameObject cinSelected;
    public GameObject BG,frame;
    public Animator animator;
    public Animator animatorShop;
    public Animator animatorsetting;
    public Animator animatorsettingUP;
    public static MenuManager instance;
	public GameObject buttonLevelPrefab;
	public GameObject panelPrefabHorizental;
	public GameObject panelPrefabVertical;
	public GameObject ScrollerPanelHor;
	GameObject[] panelver;
	GameObject[] panelHor;
	int numberOfChapter;
	public int numberOfLevels;
	public int levelRiched;
    int satr = 5;
    int sotun = 5;

    public delegate void languageSelected();
	public GameObject chapterText;

    public languageSelected myLanguageSelected;

    int xResRef = 1080;

    int yResRef = 1920;

    public GameObject videoIcon;

    public InputField levelNumber;

    public GameObject menu_Sound;

    public void Awake ()
    {
        // Set in Awake so LanguageButton can use it in its Start.
        instance = this;
    }


	void Start ()
	{



        secoundCanvas = GameObject.FindGameObjectWithTag("SecoundCanvas");



        createChapterLanguage = FindObjectOfType<CreateChapterLevel>();

        // Keeps the screen awake while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // No saved language means the first run. The language panel is forced, and the main frame
        // stays hidden and ignores taps until a language is chosen.
        if (GetCurrentLanguage() == string.Empty)
        {
			ChooseLanguagePanel(true);
            frame.GetComponent<CanvasGroup>().alpha = 0;
            frame.GetComponent<CanvasGroup>().interactable = false;
            frame.GetComponent<CanvasGroup>().blocksRaycasts = false;
            videoIcon.SetActive(false);
            menu_Sound.SetActive(false);
		} else
        {
			CreateMenu();
		}

		// A reached level of 0 or more means this language has been started before.
		if (SaveSystem.Instance.GetLanguageLevelRiched() >= 0)
        {
			createChapterLanguage.CreateChapter();
		}

		print (GetCurrentLanguage() + ": LvL Riched" + SaveSystem.Instance.GetLanguageLevelRiched());
	}

    public void ResetGame()
    {
        // Clears every PlayerPrefs key, then reloads scene 0.
        PlayerPrefs.DeleteAll();
        Application.LoadLevel(0);
    }

    void CreateMenu ()
    {
		numberOfLevels = ParseCurrentLanguageText ();
		SaveSystem.SetInt ("numberOfLevel", numberOfLevels);
	}

	IEnumerator CreateButton ()
	{
		// One screen-wide page per chapter. With 4 chapters the width is 4320.
		ScrollerPanelHor.GetComponent<RectTransform>().sizeDelta = new Vector2(xResRef * numberOfChapter, xResRef);
		ScrollerPanelHor.GetComponent<HorizontalLayoutGroup>().padding = new RectOffset(25, 25, 25, 25);
		
		GetComponentInChildren<ScrollController>().numberOfIntrestPoints = numberOfChapter;
		GetComponentInChildren<ScrollController>().Init();

		for (int i = 0; i < numberOfChapter; i++)
		{
			panelver [i] = Instantiate(panelPrefabVertical);
			panelver [i].transform.SetParent(ScrollerPanelHor.transform, false);
			GameObject temp = Instantiate(chapterText);
			temp.transform.SetParent(panelver [i].transform, false);
			// Pads chapter numbers to two digits: i = 0 gives "Chapter 01", and i = 9 gives
			// "Chapter 10".
			temp.GetComponent<Text>().text = "Chapter " + (i < 9 ? "0" + (i + 1):"" + (i + 1));

			// 5 rows of 5 buttons, so 25 level buttons per chapter.
			for (int j = 0; j < satr; j++)
			{
				panelHor [j] = Instantiate(panelPrefabHorizental);
				panelHor [j].transform.SetParent(panelver [i].transform, false);
				for (int k = 0; k < sotun; k++)
				{
					GameObject button = Instantiate(buttonLevelPrefab);
					button.transform.SetParent(panelHor [j].transform, false);
				}
			}
			// Builds one chapter per frame, so creating many buttons does not stall a single
			// frame.
			yield return null;
		}
		// Layouts are turned on so positions get computed. After 0.2 s they are turned off by
		// name, so the placed buttons are not laid out again.
		ActiveLayouts();

		Invoke ("DeactiveLayouts", 0.2f);
	}

	int ParseCurrentLanguageText()
    {
		return DataParser.Instance.ParseCurrentLanguageText();
	}

	public void LoadLevel (int inINdex)
	{
		SaveSystem.Instance.SetCurrentLevelIndex(inINdex);
		AutoFade.LoadLevel(2, 0.5f, 0.5f, Color.black);
	}

	public void ChooseLanguage (string inLanguage)
	{
		forceLanguage = false;
        SaveSystem.Instance.SetCurrentLanguage(inLanguage);
		CreateMenu ();

		// The first visit to this language starts progress at 0 and runs the first-time frame
		// reveal. A language played before just refreshes the buttons and returns to the menu.
		if (SaveSystem.Instance.GetLanguageLevelRiched() < 0)
        {
			SaveSystem.Instance.SetLanguageLevelRiched(0);
			levelRiched = SaveSystem.Instance.GetLanguageLevelRiched();
            menu_Sound.SetActive(false);
            BG.SetActive(false);
            videoIcon.SetActive(false);
            GetComponent<CanvasGroup>().blocksRaycasts = false;
            ActivateFrame();
        } else
        {
		// Called directly, so at least one subscriber must exist or this throws.
		myLanguageSelected();
        BackToMainMenu ();
        }

		createChapterLanguage.CreateChapter();
	}

	public string GetCurrentLanguage ()
    {
		return SaveSystem.Instance.GetCurrentLanguage ();
	}

    public void ChooseLanguagePanel(bool force = false)
    {
        if(force)
        {
			
            forceLanguage = force;
            animator.SetTrigger("forceLanguageMenu");
        } else
        {
            forceLanguage = force;
            animator.SetTrigger("showLanguage");
        }
        animatorsetting.SetBool("isHidden", true);
    }

    public void PlayButton()
    {

        // The typed number counts from 1 but is stored from 0, so "7" becomes 6. An empty box, text
        // that is not a number, or a number below 1 continues at the furthest level.
        int typedNumber;
        if (int.TryParse(levelNumber.text, out typedNumber) && typedNumber > 0)
        {
            SaveSystem.Instance.SetCurrentLevelIndex(typedNumber - 1);
        }
        else
        {
            SaveSystem.Instance.SetCurrentLevelIndex(SaveSystem.Instance.GetLanguageLevelRiched());
        }

        int index = SaveSystem.Instance.GetCurrentIndex();

        // An index past the last level goes back to 0 and resets the progress. The count includes
        // line 0, the label, so with 100 levels entering "101" gives index 100, which resets.
        if(DataParser.Instance.GetNumberOfCurrentLanguageLevels() - 1 <= index)
        {
            SaveSystem.Instance.SetCurrentLevelIndex(0);
            SaveSystem.Instance.ResetLanguageLevelRiched();
        }

        // Scene 2 with a half-second fade out and in.
        AutoFade.LoadLevel(2, 0.5f, 0.5f, Color.black);
    }

    public void ChooseChapter()
    {
        animator.SetTrigger("showChapters");
    }

    public void ChooseLevels()
    {
        animator.SetTrigger("showLevels");
    }

    public void BackToMainMenu()
    {
        animator.SetTrigger("showMenuu");
    }

    public void BackToChapters()
    {
        animator.SetTrigger("BackChapter");
    }

    public void SettingPanel()
    {
        bool isHidden = animatorsetting.GetBool("isHidden");
        animatorsetting.SetBool("isHidden", !isHidden);
    }
    public void SettingUpPanel()
    {
        bool isHidden = animatorsettingUP.GetBool("isHidden");
        animatorsettingUP.SetBool("isHidden", !isHidden);
        // Closing the panel also sets "Idle".
        if(animatorsettingUP.GetBool("isHidden"))
        {
            animatorsettingUP.SetBool("Idle", true);
        }
    }

    void DestroyMenu()
    {
        foreach (GameObject temp in panelver)
        {
            Destroy(temp);
        }
    }

	void DeactiveLayouts()
	{
		foreach (GameObject panel in panelver)
		{
			ScrollerPanelHor.GetComponent<LayoutGroup>().enabled = false;
			panel.GetComponent<LayoutGroup>().enabled = false;
			foreach (LayoutGroup layout in panel.GetComponentsInChildren<LayoutGroup>())
			{
				layout.enabled = false;
			}
		}
	}
	void ActiveLayouts()
	{
		foreach (GameObject panel in panelver)
		{
			ScrollerPanelHor.GetComponent<LayoutGroup>().enabled = true;
			panel.GetComponent<LayoutGroup>().enabled = true;
			foreach (LayoutGroup layout in panel.GetComponentsInChildren<LayoutGroup>())
			{
				layout.enabled = true;
			}
		}
    }

    void DeactivateCinSelected()
    {
        cinSelected.SetActive(false);
    }

    void ActivateFrame()
    {
        frame.GetComponent<CanvasGroup>().alpha = 1;
        frame.GetComponent<CanvasGroup>().interactable = true;
        frame.GetComponent<CanvasGroup>().blocksRaycasts = true;
        secoundCanvas.SetActive(true);
        secoundCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        myLanguageSelected();
        BackToMainMenu();
        BG.SetActive(true);
        videoIcon.SetActive(true);
    }
    float lastEscapePressed;
    public void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Two Escape presses within 0.3 s of real time quit, whatever the time scale. Only a
            // single press stores the time.
            if (Time.realtimeSinceStartup - lastEscapePressed < 0.3)
            {
                Application.Quit();
            }
            else
            {
                lastEscapePressed = Time.realtimeSinceStartup;


                // A single press closes the shop first. With the shop closed, it returns to the
                // main menu unless the language choice is forced.
                if (storebutton.animatorShop.GetBool("IsHidden") == false)
                {
                    storebutton.animatorShop.SetBool("IsHidden", true);
                }
                else
                {
                    if (forceLanguage)
                    {
                        return;
                    }

                    BackToMainMenu();
                }
            }

        }
    }
}
