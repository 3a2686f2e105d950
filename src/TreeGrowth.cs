/*
 * Shows a tree reward screen tied to chapter progress. It reads one level number per line from the
 * current language's "Chapter" text resource and picks a chapter index from the level reached.
 * When that chapter's prize is not yet claimed, it shows the gift box, glow and prize note and
 * disables the menu canvases. The pending prize is kept in SaveSystem under "TreePrize", with -1
 * meaning none; MouseDown claims it, then timed Invokes fade to another level and restore the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class TreeGrowth : MonoBehaviour {
	private CreateChapterLevel createChapterLevel;
    public static TreeGrowth instance;
    public GameObject[] trees;
    public GameObject giftbox;
    public GameObject[] TreeGlows;
    public GameObject PrizeNote;
    public Text prizeNoteText;
    public AudioSource backGroundSound;

    private CanvasGroup mainCanvasGroup;
    private GameObject secoundCanvas;
    private GameObject mainMenuPanle;
    private GameObject settingButton;
    private int index;

	void Start () {
		createChapterLevel = FindObjectOfType<CreateChapterLevel>();

        // Rescales by heightRatio / widthRatio against a 1080x1920 reference: 1080x2160 gives
        // 1.125 / 1 = 1.125.
        float widthRatio = Screen.width / 1080f;
        float heightRatio = Screen.height / 1920f;

        transform.localScale = transform.localScale * (heightRatio / widthRatio);
		// Recomputes the tree whenever a language is selected, as well as once at the end of
		// Start.
		MenuManager.instance.myLanguageSelected += this.GrowingTrees;

        mainCanvasGroup = GameObject.FindGameObjectWithTag("MainCanvas").GetComponent<CanvasGroup>();
        secoundCanvas = GameObject.FindGameObjectWithTag("SecoundCanvas");
        mainMenuPanle = GameObject.FindGameObjectWithTag("MainMenuPanel");
        settingButton = GameObject.FindGameObjectWithTag("SettingButton");

            GrowingTrees();
    }

    public void GrowingTrees() { 
		if (SaveSystem.Instance.GetCurrentLanguage () == string.Empty)
			return;
		int LevelRiched = SaveSystem.Instance.GetLanguageLevelRiched ();
		print ("********current level" + LevelRiched);
		TextAsset asset = Resources.Load (SaveSystem.Instance.GetCurrentLanguage() +"Chapter") as TextAsset;
		string[] LevelString = asset.text.Split (System.Convert.ToChar (10));	// split text
        // Clears all glows, the note and the stored prize before recomputing; with enable false
        // the canvases are left alone.
        SetPrizeParameter(-1, false);
        // With lines "10", "20", "30": level 5 gives 0 and level 20 gives 2. A level matching no
        // line keeps index's earlier value, and matching the last line forces 7.
        if (LevelRiched < int.Parse(LevelString[0]))
        {
            index = 0;
        }
        else
        {
            for (int i = 0; i < LevelString.Length; i++)
            {
                if (LevelRiched == int.Parse(LevelString[i]))
                {
                    index = i + 1;
                }
            }
        }

        if (LevelRiched == int.Parse(LevelString[LevelString.Length-1]))
        {
            index = 7;
        }

        foreach (GameObject i in trees) {i.SetActive(false);}
		giftbox.SetActive (false);
        SetPrize(index);
    }

    void SetPrize(int index)
    {
        print("********index" + index);
        // Offers the prize only while the saved chapter reached is below index, so a claimed
        // chapter is not offered again.
        if (SaveSystem.Instance.GetLanguageChapterRiched() < index)
        {
            SetPrizeParameter(index);
            trees[0].SetActive(true);
            giftbox.SetActive(true);
            print("aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa");
        }
    }

    public void MouseDown()
    {
        print("im here " + this);
        // Reads the prize stored by SetPrizeParameter; -1 means nothing is pending and the tap is
        // ignored.
        int index = SaveSystem.GetInt("TreePrize", -1);
        if (index >= 0)
        {
            // Frist give money to player 
            IAPBazzar.instance.GiveItem("currency_seke", 150, true);

            SaveSystem.Instance.SetLanguageChapterRiched(index);
			if(index!=7)
            createChapterLevel.TrueInteractable(index);
            SetPrizeParameter(-1, false);

            // Fading starts at 2.6 s, and at 2.9 s the gift is hidden and input restored.
            Invoke("AutoFading", 2.6f);
            Invoke("DeActiveGiftAndGlow", 2.9f);
            Invoke("ResumeGame", 2.9f);
        }
    }

    private void DeActiveGiftAndGlow()
    {
        trees[0].SetActive(false);

        giftbox.SetActive(false);
        TreeGlows[7].SetActive(false);
		
	}

    private void SetPrizeParameter(int index, bool enable = true)
    {
        // -1 hides every glow; any other index toggles only glow 7.
        if (index == -1){
            foreach (GameObject t in TreeGlows)
            {
                t.SetActive(false);
            }
        }else{
            TreeGlows[7].SetActive(enable);
        }
        SaveSystem.SetInt("TreePrize", index);
        PrizeNote.SetActive(enable);
        if (enable)
            SetprizeNoteText(index);

        // While the prize is shown, both canvases stop taking raycasts and the second canvas and
        // menu panel are hidden; ResumeGame reverses each of these.
        if (enable)
        {
            mainCanvasGroup.blocksRaycasts = !enable;
            secoundCanvas.GetComponent<CanvasGroup>().blocksRaycasts = !enable;
            secoundCanvas.SetActive(false);
            mainMenuPanle.SetActive(!enable);
        }
    }

    private void ResumeGame()
    {
        secoundCanvas.SetActive(true);
        secoundCanvas.GetComponent<CanvasGroup>().blocksRaycasts = true;
        mainMenuPanle.SetActive(true);
        mainCanvasGroup.blocksRaycasts = true;
    }

    private void SetprizeNoteText(int index)
    {
        if (index == 0)
        {
            prizeNoteText.text = "ﻲﻨﮑﻴﻣ ﺖﻓﺎﻳرد هﺰﻳﺎﺟ ﻞﺣاﺮﻣ ندﺮﮐ در ﺎﺑ\nﻦﮐ ﺲﻤﻟ ور ودﺎﮐ ي ﻪﺒﻌﺟ عوﺮﺷ یاﺮﺑ";
        }
        else if (index == 7)
        {
            prizeNoteText.text = "!ﻲﺘﺷاﺬﮐ ﺮﺳ ﺖﺸﭘ ور ﻞﺣاﺮﻣ ي ﻪﻤﻫ\nﺖﺴﻫ ﻢﻫ ﻪﮕﻳد يﺎﻫ نﺎﺑز ﻪﮐ هﺮﻧ تدﺎﻳ\nﻲﻨﮐ نﻮﺸﻧﺎﺤﺘﻣا ﻲﻧﻮﺗ ﻲﻣ ﻪﮐ";
        }
        else
        {
            prizeNoteText.text = "ﺮﻴﮕﺑ ور تا هﺰﻳﺎﺟ و ﻦﮐ ﺲﻤﻟ ور ودﺎﮐ";
        }
    }

    private void AutoFading()
    {

        // Passes 2 to AutoFade.LoadLevel for every chapter index except 7, which passes 1.
        if(index != 7)
        	AutoFade.LoadLevel(2, 0.3f, 1, Color.black);
        else
        	AutoFade.LoadLevel (1, 0.3f, 1, Color.black);
    }
}
