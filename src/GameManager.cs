/*
 * Runs one word-finding puzzle level. It reads a prompt and its answer from DataParser and asks
 * TableGenerator for a square letter grid. It then builds one button per cell and lets the player
 * drag across neighbouring cells to spell the answer. Start and NextLevel set up in the same
 * order: CatchNum, CalculateNumberOfExtraButton, Tableinfo (which fixes the grid size),
 * CreateButton, SetText, then restoring saved hint letters and hidden buttons. Releasing the
 * pointer calls CheckGame, which either wins the level or runs Reversecoroutine; inProsses blocks
 * input while coroutines run, and gameOver blocks it after a win. Paid helpers spend the currency
 * item through IAPBazzar, and tutorial panels chain through delayed Invoke calls.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;
using GUIAnimator;

public class GameManager : MonoBehaviour
{
	public StoreButton storebutton;
    public int levelIndex;
	string maddaAlef;
	string plainAlef;
	public Text ctLevel;
	/// <summary>
	/// Added to currentLevel and passed to MakeArray, so changing it changes the table. Level 1
	/// always starts from 20, later levels load it from SaveSystem, and ResetGame increments and
	/// saves it.
	/// </summary>
	private int numberOfResetGame;
	/// <summary>
	/// One-based: the saved zero-based index plus one.
	/// </summary>
	private int currentLevel;
	public AudioClip gameWon;
	public AudioClip[] ButtonSounds;
	private AudioSource audioSource;
	/// <summary>
	/// Picks the next clip in ButtonSounds for each selected letter, wrapping with modulo.
	/// </summary>
	private int soundIndex;
	/// <summary>
	/// How many entries from the front of ExtraIndex are deactivated; persisted while the level is
	/// in progress and set to 0 in SaveSystem on a win.
	/// </summary>
	private int numberOfHideButtons;
	private string updateTextHint;
	/// <summary>
	/// Length of the answer prefix that UpdateText shows as a hint.
	/// </summary>
	private int numberOfHintLetters;
	public Animator animatorShop;
	public Animator animatorsettingUP;

	TableGenerator tableGenerator;

	string currentText;
	/// <summary>
	/// Null at the start of a drag, which lets the first touched button be any cell.
	/// </summary>
	ButtonController lastButton;
	public GameObject winAnim;
	public GameObject buttonPrefab, panelPrefabVertical;
	public GameObject panelHor, mainPanel;

	public Button HintLetterButton, HideLetterButton, RegenationButton;

	public Font farsiFont, englishFont;
	public static GameManager instance;

	/// <summary>
	/// Buttons picked in the current drag; ResetGame also fills it with active buttons for its
	/// restore animation. The helpers refuse to run while it is non-empty.
	/// </summary>
	List<ButtonController> buttonList;
	/// <summary>
	/// Grid coordinates (Key is the first buttons index, Value the second) returned by MakeArray;
	/// HideExtraButton consumes them in list order.
	/// </summary>
	List<KeyValuePair<int, int>> ExtraIndex;
	/// <summary>
	/// Set by MakeArray and copied into both satr and sotun, so the grid is always square.
	/// </summary>
	private int TableSize ;
	private bool inProsses, gameOver;
	GameObject[] panelver;
	/// <summary>
	/// The first index selects the vertical panel (0 to sotun-1), the second the button inside it
	/// (0 to satr-1).
	/// </summary>
	GameObject[,] buttons;
	public GameObject ShowTextPanel;
	public Text topText, showText, showTextCount;
	public string inText;
	string inTranslate, cleanInTranslate;
	int satr, sotun, numberOfExtraButton;

	// Tutorial Section
	public GameObject touchParticle;
	private bool clicked = false;
	public bool Clickled
	{
		get{return clicked;}
		set{clicked = value;}
	}
	public GameObject FourClickTut;
	private int counterFourClickTut = 0;

	public GameObject regenerateTut, addHintTut, hideTut;
	/// <summary>
	/// Each of these is set true when its tutorial closes and makes the next matching helper free
	/// once; the helper then sets it back to false.
	/// </summary>
	private bool firstRegeneateTut = false;
	private bool firstAddHintTut = false;
	private bool firsthideTut = false;

	public GameObject showTextPanel_Tut, topTextPanel_Tut;
	public Text showText_tut, showTextCount_Tut, topText_Tut;

	public GameObject Swipe_Tut;
	/// <summary>
	/// Written by CheckNextLevel at win time and read by LoadNextLevel five seconds later.
	/// </summary>
	private bool validNextLevel;
   
	private int shuffleIndex = 0;
	public AudioClip add_Hint_Sound;
	public AudioClip hide_hint_Sound;
	public AudioClip Regenerate_Hint_Sound;
	public Text add,regen,hide;
	
	void Start()
	{
		

		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// A saved Sound value of 0 mutes all audio through the listener volume.
		if(SaveSystem.GetInt("Sound", 1) == 0)
			AudioListener.volume = 0;
		FourClickTut.gameObject.SetActive(false);
		currentLevel = SaveSystem.Instance.GetCurrentIndex()+1;
		
		// Level 1 always passes the same value to MakeArray: 1 + 20 = 21.
		if(currentLevel == 1)
			numberOfResetGame = 20;
		else
			numberOfResetGame = SaveSystem.GetInt("numberOfResetGame", 0);

		audioSource = GetComponent<AudioSource>();

		// Removed again in OnDestroy.
		IAPBazzar.instance.AddToGoodBalanceChangedListeners(onGoodBalanceChanged);

		Application.targetFrameRate = 60;
		CatchNum();
		buttonList = new List<ButtonController>();
		instance = this;
		
		// Order matters: inTranslate and numberOfExtraButton must exist before Tableinfo, and
		// Tableinfo sets satr and sotun before the arrays are sized.
		CalculateNumberOfExtraButton();
		string[,] newTable = Tableinfo();
		buttons = new GameObject[sotun, satr];
		panelver = new GameObject[sotun];
		CreateButton();
		SetText(newTable);

		
		
		numberOfHintLetters = SaveSystem.Instance.GetNumberOfHintLetters();
		UpdateText();
		
		numberOfHideButtons = SaveSystem.Instance.GetNumberOfHideButtons();
		HideExtraButton();
		UpdateText();



		// When every extra button is already hidden, the hide helper is greyed out. Otherwise the
		// hide tutorial is scheduled until its saved flag is set.
		if(numberOfHideButtons >= ExtraIndex.Count)
		{	
			HideLetterButton.interactable = false;
			hide.color = Color.gray;
			HideLetterButton.transform.GetChild(0).GetComponent<Image>().color = Color.gray;
		}
		else{
			HideLetterButton.interactable = true;
			hide.color = Color.white;
			HideLetterButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
			if (SaveSystem.GetInt("firsthideTut", 0) == 0)
			{
				Invoke("HideTutorial",1f);
			}
		}
		// TopTextTutorial checks for saved index 0 itself, so only the first level shows it.
		Invoke("TopTextTutorial",1f);
		
		// On the first level the hint and regenerate helpers are disabled and greyed.
		if (currentLevel == 1)
		{
			HintLetterButton.interactable = false;
			RegenationButton.interactable = false;
			add.color = Color.gray;
			regen.color = Color.gray;
			HintLetterButton.transform.GetChild(0).GetComponent<Image>().color =  Color.gray;
			RegenationButton.transform.GetChild(0).GetComponent<Image>().color =  Color.gray;

		}
		else
		{
			HintLetterButton.interactable = true;
			RegenationButton.interactable = true;
			add.color = Color.white;
			regen.color = Color.white;
			HintLetterButton.transform.GetChild(0).GetComponent<Image>().color =  Color.white;
			RegenationButton.transform.GetChild(0).GetComponent<Image>().color =  Color.white;
		}
			print("GetCurrentIndex               "+SaveSystem.Instance.GetCurrentIndex());
		print("GetLanguageLevelRiched                "+SaveSystem.Instance.GetLanguageLevelRiched());
	}
	void Update()
	{
		// Pointer release ends a drag. It closes the four-click tutorial if it is showing, then
		// evaluates the selection in CheckGame.
		if(Input.GetMouseButtonUp (0))
		{
			if (FourClickTut.activeSelf == true)
			{
				CloseFourClickTut();
			}
			CheckGame();
			Clickled = false;
		}
		if(Input.GetMouseButton(0))
		{
			touchParticle.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			// The converted world point keeps a camera-dependent z, so z is forced to 0.
			touchParticle.transform.position = new Vector3(touchParticle.transform.position.x, touchParticle.transform.position.y, 0);
			if (touchParticle.activeSelf == false)
			{
				touchParticle.SetActive(true);
			}
			
			if (Swipe_Tut.activeSelf == true)
			{
				CloseSwipeTutorial();
			}
		}
		else
		{
			if (touchParticle.activeSelf == true)
			{
				touchParticle.SetActive(false);
			}
		}
		
	
		// Escape first closes the shop if it is open; otherwise it fades to scene 1.
		if(Input.GetKeyDown (KeyCode.Escape))  
		{
			if(storebutton.animatorShop.GetBool("IsHidden") == false)
			{
				storebutton.animatorShop.SetBool("IsHidden",true);
				
			}
			else{
				AutoFade.LoadLevel(1, .5f, .5f, Color.black);
				
			}
		}
    }
	void CalculateNumberOfExtraButton()
	{
		string[] text = DataParser.Instance.GetNameAndTranslation();
        print(text[0]);
        // The third field, with ends trimmed and spaces removed, is the number of extra buttons.
        // int.Parse throws if it is not numeric.
        string translate = RemoveExtraChar(text[2]);
        
        numberOfExtraButton = int.Parse(translate);
    }
		
	void CreateButton()
	{
        #region Create Buttons
        // Builds sotun vertical panels under panelHor, each holding satr buttons. Each
        // ButtonController stores its i and j for the adjacency test in OnMouseEnter.
        for (int i = 0; i < sotun; i++)
        {
            panelver[i] = Instantiate(panelPrefabVertical);
            panelver[i].transform.SetParent(panelHor.transform, false);
            for (int j = 0; j < satr; j++)
            {
                buttons[i, j] = Instantiate(buttonPrefab);
                buttons[i, j].GetComponent<ButtonController>().iIndex = i;
                buttons[i, j].GetComponent<ButtonController>().jIndex = j;
                buttons[i, j].transform.SetParent(panelver[i].transform, false);
            }
        }
        #endregion
    }
		
	
	
		
	string[,] Tableinfo()
	{
        // The generator is created once and reused for every table.
        if (tableGenerator == null)
		{

			tableGenerator = new TableGenerator();
		}

		maddaAlef = "آ";
		plainAlef = "ا";
		// Grid letters and the win comparison use the answer with maddaAlef replaced by plainAlef;
		// inTranslate keeps the original form for display.
		cleanInTranslate = inTranslate.Replace(maddaAlef,plainAlef);
      	// Receives the spaceless answer, the extra-button count and currentLevel plus
      	// numberOfResetGame, and returns ExtraIndex and TableSize. For example, level 3 after two
      	// resets passes 5.
      	string[,] table = tableGenerator.MakeArray(RemoveExtraChar(cleanInTranslate), numberOfExtraButton, true, out ExtraIndex,currentLevel+numberOfResetGame, out TableSize);
		satr = TableSize;
		sotun = TableSize;

		
		return table;
	}
	void SetText( string[,] table)
	{
		topText.text = RTLService.RTL.GetText(inText,RTLService.RTL.NumberFormat.Arabic,false);
		// The count uses inTranslate with spaces removed, so "ab cd" gives 4.
		showTextCount.text = RTLService.RTL.GetText("حرفی" ,RTLService.RTL.NumberFormat.Arabic,false)+" "+RTLService.RTL.GetText(RemoveExtraChar(inTranslate).Length.ToString() ,RTLService.RTL.NumberFormat.Arabic,false);

		for (int i = 0; i < sotun; i++) 
		{
			for (int j = 0; j < satr; j++) 
			{
				buttons [i, j].GetComponentInChildren<Text> ().text = table [i, j].ToUpper ();
				// A cell whose text is an underscore is deactivated.
				if (buttons [i, j].GetComponentInChildren<Text> ().text == "_")
					buttons [i, j].GetComponent<ButtonController> ().DeActivateButton ();
                  
			}
		}
	}
	
	public void CatchNum()
	{
		string[] tex = DataParser.Instance.GetNameAndTranslation();
		inText = tex[0];

		// Lowercased so it can match the lowercased letters appended in OnMouseEnter; the
		// character in the literal is then removed.
		inTranslate = tex[1].ToLower();
		inTranslate = inTranslate.Replace("ـ",string.Empty);
    }
	
	
	public void OnMouseEnter(string inString, ButtonController inButton)
	{
		if (inProsses || gameOver)
				return;
		// A button is accepted when it starts the drag, or when it is unlocked and within one step
		// in both indices of lastButton, diagonals included. From (2,2), (3,3) is accepted and
		// (2,4) is not. Locking stops a cell being used twice.
		if (lastButton == null || (!inButton.locked && 
			Mathf.Abs (inButton.iIndex - lastButton.iIndex) <= 1 && 
			Mathf.Abs (inButton.jIndex - lastButton.jIndex) <= 1)) 
		{
			
			inButton.PlayAnimPress();
			inButton.locked = true;
			currentText  += inString.ToLower();
			showText.text = RTLService.RTL.GetText(currentText,RTLService.RTL.NumberFormat.Arabic,false);
			buttonList.Add (inButton);
			lastButton = inButton;
			audioSource.PlayOneShot(ButtonSounds[soundIndex]);
			// Pitch climbs 0.1 per letter and is reset to 1 in CheckGame.
			audioSource.pitch += 0.1f;
			soundIndex++;
			soundIndex = soundIndex % ButtonSounds.Length;
		}


	}
	
	public void CheckGame ()
	{
		if (gameOver == false)
		{
			if (inProsses)
				return;
			// Must run before buttonList is cleared, since it counts the current selection.
			ShowFourClickTut();
			lastButton = null;
			audioSource.pitch = 1;

			// Compares the displayed text with the RTL-processed spaceless cleaned answer. On a
			// match it shows the answer with its original spacing.
			if(showText.text == RTLService.RTL.GetText(RemoveExtraChar(cleanInTranslate) , RTLService.RTL.NumberFormat.Arabic, false))
			{
				showText.text = null;
				showText.text = RTLService.RTL.GetText(inTranslate,RTLService.RTL.NumberFormat.Arabic,false);
				buttonList.Clear();
				GameWon();
			}
			else
			{
				// A wrong, non-empty selection is unwound by the coroutine; an empty release
				// changes nothing.
				if (buttonList.Count > 0)
				{
					inProsses = true;
					StartCoroutine("Reversecoroutine");
				}
			}
		}
		currentText = null;

		// Restarts a four-second timer that closes the tutorial automatically.
		if (FourClickTut.activeSelf == true)
		{
			CancelInvoke("CloseFourClickTut");
			Invoke("CloseFourClickTut",4);
		}
	}
	
	// Tutorial Secition
	public void CloseFourClickTut()
	{
		FourClickTut.gameObject.SetActive(false);
		counterFourClickTut = 0;
	}
	private void ShowFourClickTut()
	{
		// Counts consecutive releases that selected exactly one button; the fourth opens the
		// tutorial, and any other count resets it.
		if(buttonList.Count == 1)
		{
			counterFourClickTut++;
			if(counterFourClickTut >= 4)
				FourClickTut.gameObject.SetActive(true);
		}
		else
		{
			counterFourClickTut = 0;
		}
	}

	// Regenerate Section
	private void RegenerateTutorial()
	{
		// Shown only when the saved index is 1; NextLevel schedules it.
		int currentIndex = SaveSystem.Instance.GetCurrentIndex();
		if (currentIndex == 1)
		{
			regenerateTut.gameObject.SetActive(true);
			
		}
		
		
	}
	public void CloseRegenerateTutorial()
	{
		regenerateTut.gameObject.SetActive(false);
		firstRegeneateTut = true;
		// Closing gives one free ResetGame after 0.75 s, then opens the add-hint tutorial at 1.75
		// s.
		Invoke("ResetGame",0.75f);
		Invoke("AddHintTutorial",1.75f);
	}
	// Add Hint Section
	private void AddHintTutorial()
	{
		int currentIndex = SaveSystem.Instance.GetCurrentIndex();
		if (currentIndex == 1)
		{
			addHintTut.gameObject.SetActive(true);
		}
	}
	public void CloseAddHintTutorial()
	{
		addHintTut.gameObject.SetActive(false);
		SaveSystem.SetInt("firstaddHintTut" , 1);
		firstAddHintTut = true;
		// The flag set just above makes this hint free.
		Invoke("AddHintLetter",1f);
	}
	// Hide Section
	private void HideTutorial()
	{
		// Shows unconditionally; callers check the saved firsthideTut key first.
		hideTut.gameObject.SetActive(true);
	}
	public void CloseHideTutorial()
	{
	   hideTut.gameObject.SetActive(false);
	   firsthideTut = true;
	   // The free hide runs through the flag, and the saved key stops the tutorial reappearing.
	   Invoke("AddNumberOfHide",0.5f);
	   SaveSystem.SetInt("firsthideTut", 1);
	}
	private void SwipeTutorial()
	{
		Swipe_Tut.gameObject.SetActive(true);
	}
	public void CloseSwipeTutorial()
	{
		Swipe_Tut.gameObject.SetActive(false);
	}
	private void showTextTutorial()
	{
		// Middle step of the chain TopText, then showText, then Swipe, each closed by the player
		// and opened 0.5 s later.
		int currentIndex = SaveSystem.Instance.GetCurrentIndex();
		if (currentIndex == 0)
		{
			showTextPanel_Tut.gameObject.SetActive(true);
			showTextCount_Tut.text = RTLService.RTL.GetText("حرفی" ,RTLService.RTL.NumberFormat.Arabic,false)+" "+RTLService.RTL.GetText(RemoveExtraChar(inTranslate).Length.ToString() ,RTLService.RTL.NumberFormat.Arabic,false);
			
		}
		
	}
	public void CloseshowTextTutorial()
	{
		showTextPanel_Tut.gameObject.SetActive(false);
		Invoke("SwipeTutorial",0.5f);
	}

	// TopText Section
	private void TopTextTutorial()
	{
		int currentIndex = SaveSystem.Instance.GetCurrentIndex();
		if (currentIndex == 0)
		{
			topTextPanel_Tut.gameObject.SetActive(true);
			topText_Tut.text = RTLService.RTL.GetText(inText,RTLService.RTL.NumberFormat.Arabic,false);
		}
	}
	public void CloseTopTextTutorial()
	{
		topTextPanel_Tut.gameObject.SetActive(false);
		Invoke("showTextTutorial",0.5f);
	}
	IEnumerator Reversecoroutine()
	{
		// Walks the selection backwards, resetting each button's animator and unlocking it. It
		// drops one character from the front of the shown text every 0.05 s, so four letters take
		// about 0.2 s.
		for(int i = buttonList.Count - 1; i >= 0; i--)
		{
			buttonList[i].GetComponent<Animator>().SetTrigger("Normal");
			buttonList[i].locked = false;

			if (showText.text.Length >0)
				showText.text = showText.text.Remove(0, 1);
			yield return new WaitForSeconds(0.05f);
		}

		buttonList.Clear();
		showText.text = string.Empty;
		// Restores the hint prefix that the drag overwrote.
		UpdateText();
		// On the first level the swipe tutorial reappears after each wrong attempt.
		if(currentLevel == 1)
		{
			Swipe_Tut.SetActive(true);
		}
		// Input is unblocked only after the whole unwind.
		inProsses = false;


	}
	

	void GameWon()
    {
		ShowTextPanel.GetComponent<Animator>().SetTrigger("Win");
		winAnim.SetActive(true);
		// The coin prize, given after 1.75 s, applies only when this level is the furthest one
		// reached.
		if(SaveSystem.Instance.GetLanguageLevelRiched() <= SaveSystem.Instance.GetCurrentIndex())
		{
			Invoke("GivePrizeCoin",1.75f); 
		}
		// Clears saved hint and hide counts so the next level starts without them.
		SaveSystem.Instance.SetNumberOfHintLetters(0);
		SaveSystem.Instance.SetNumberOfHideButtons(0);
		// Check that if user finished this chapter or not
		CheckNextLevel();
		FindObjectOfType<LevelNumber>().UpdateText();
		FindObjectOfType<LevelNumber>().IncrementText();
		
		// LoadNextLevel reads validNextLevel, which CheckNextLevel has just set.
		Invoke("LoadNextLevel",5f);
        gameOver = true;
   		// Every active button is pressed and locked as the win animation.
   		for(int i = 0 ; i < sotun ; i++)
    	{
    		for(int j = 0 ; j < satr ; j++)
    		{
    	   		ButtonController currentButton = buttons[i,j].GetComponent<ButtonController>();
    	   		if(currentButton.isActive)
    			{
    	      		currentButton.PlayAnimPress();      
    	      		currentButton.locked = true;
    			}    
    		}
    	}
	}
	void GivePrizeCoin()
	{
		// Gives 10 units of currency_seke.
		IAPBazzar.instance.GiveItem("currency_seke",10,true); // Give Default Points 
	}
	void CheckNextLevel()
	{
		int currentCollectionIndex = SaveSystem.Instance.GetCurrentIndex();
		currentCollectionIndex++;
		// Set Next Level
		if(DataParser.Instance.GetNumberOfCurrentLanguageLevels() - 1 > currentCollectionIndex)
		{
			
			SaveSystem.Instance.SetCurrentLevelIndex(currentCollectionIndex);
			if(SaveSystem.Instance.GetLanguageLevelRiched() <= currentCollectionIndex)
			{
				SaveSystem.Instance.SetLanguageLevelRiched(currentCollectionIndex); // Set Max collection reached by user.
	
			}
			
			// Read ChapterFile
			TextAsset chapterfile = (TextAsset)Resources.Load(SaveSystem.Instance.GetCurrentLanguage()+"Chapter");
			string[] chaptersline;
			// Splits the resource named for the current language plus "Chapter" on the newline
			// character and parses each line as a level index.
			chaptersline = chapterfile.text.Split(Convert.ToChar(10));
			// Check for finishing chapter
			if(SaveSystem.Instance.GetLanguageLevelRiched() == SaveSystem.Instance.GetCurrentIndex() && SaveSystem.Instance.GetLanguageChapterRiched() < 7)
			{
				foreach (string s in chaptersline)
				{
					if(int.Parse(s) == currentCollectionIndex)
					{
						validNextLevel = false;
						return;
					}
				}
			}
			validNextLevel = true;
		}
		else
		{	
			// At the end of the levels the index still advances, and scene 1 is loaded.
			SaveSystem.Instance.SetCurrentLevelIndex(currentCollectionIndex);
			SaveSystem.Instance.SetLanguageLevelRiched(currentCollectionIndex);
			validNextLevel = false;
		}
			
  	}
	void LoadNextLevel()
	{
		if(validNextLevel)
		{
			NextLevel();
		}
		else
		{
			AutoFade.LoadLevel(1,.5f,.5f,Color.black);
		}
	}
	/// <summary>
	/// Rebuilds the next level inside the same scene, following the same setup order as Start.
	/// </summary>
	void NextLevel()
    {
		currentLevel = SaveSystem.Instance.GetCurrentIndex()+1;
		
		// Activate Buttons
		HintLetterButton.interactable = true;
		RegenationButton.interactable = true;
		add.color = Color.white;
		regen.color = Color.white;
		HintLetterButton.transform.GetChild(0).GetComponent<Image>().color =  Color.white;
		RegenationButton.transform.GetChild(0).GetComponent<Image>().color =  Color.white;
	
		FourClickTut.gameObject.SetActive(false);

		Invoke("RegenerateTutorial",1f);

			
		gameOver = false;
		winAnim.SetActive(false);
    	for(int i = 0 ; i < panelver.Length ; i++)
    	{
    		// Old panels and their child buttons are removed before new ones are built.
    		DestroyImmediate(panelver[i]);
    	}
    	// Unlike Start, this does not use the level-1 value of 20.
    	numberOfResetGame =  SaveSystem.GetInt("numberOfResetGame", 0);
    	
    	Application.targetFrameRate = 60;
    	CatchNum();
    	buttonList = new List<ButtonController>();
    	instance = this;	
    	
    	CalculateNumberOfExtraButton();

    	
    	string[,] newTable = Tableinfo();
    
    	buttons = new GameObject[sotun , satr];
    	panelver = new GameObject[sotun]; 
    	CreateButton();
    
    	SetText(newTable);
	
		
		
		numberOfHintLetters = SaveSystem.Instance.GetNumberOfHintLetters();
		UpdateText();
		
		numberOfHideButtons = SaveSystem.Instance.GetNumberOfHideButtons(); 
		HideExtraButton();
		UpdateText();

		if(numberOfHideButtons >= ExtraIndex.Count)
		{
			HideLetterButton.interactable = false;
			hide.color = Color.gray;
			HideLetterButton.transform.GetChild(0).GetComponent<Image>().color = Color.gray;
		}
		else{
			HideLetterButton.interactable = true;
			hide.color = Color.white;
			HideLetterButton.transform.GetChild(0).GetComponent<Image>().color = Color.white;
			if (SaveSystem.GetInt("firsthideTut", 0) != 1)
			{
				HideTutorial();
			}
		}
		
    }
	
	
	
		
	public void AddHintLetter()
	{
		// All three helpers refuse while the solved answer is shown, a coroutine runs, or a drag
		// is in progress.
		if(showText.text == RTLService.RTL.GetText(inTranslate , RTLService.RTL.NumberFormat.Arabic, false))
			return;
		if (inProsses == true)
		{
			return;
		}
		if (buttonList.Count > 0) 
        { 
            return;        
        }
		// Free once after the tutorial. Otherwise it needs hints remaining below the spaceless
		// answer length and a balance at or above the price.
		if(firstAddHintTut || (numberOfHintLetters < RemoveExtraChar(inTranslate).Length && IAPBazzar.instance.GetItemBalance("currency_seke") >= IAPBazzar.instance.GetItemPriceByItemId("add_hint_letter")))
		{
			audioSource.PlayOneShot(add_Hint_Sound);
			numberOfHintLetters++;
			if (!firstAddHintTut)
				IAPBazzar.instance.GiveItem("currency_seke",-IAPBazzar.instance.GetItemPriceByItemId("add_hint_letter"), false);
			firstAddHintTut = false;
			SaveSystem.Instance.SetNumberOfHintLetters(numberOfHintLetters);
			showText.GetComponent<Animator>().SetTrigger("addHint");
			UpdateText();
		}
		else if(numberOfHintLetters < RemoveExtraChar(inTranslate).Length)
			{
				storebutton.ShopPanel();
			}
		
	}
	
	void UpdateText()
	{
		if(numberOfHintLetters > 0)
		{	
			// Shows the first numberOfHintLetters characters of the spaceless answer, so "ab cd"
			// with 3 shows "abc". The cap in AddHintLetter keeps Substring in range.
			updateTextHint = RemoveExtraChar(inTranslate).Substring(0,numberOfHintLetters);
			showText.text = RTLService.RTL.GetText(updateTextHint,RTLService.RTL.NumberFormat.Arabic,false);
		}
		else
			showText.text = null;
    }
	
	public void AddNumberOfHide()
	{
		if(showText.text == RTLService.RTL.GetText(inTranslate , RTLService.RTL.NumberFormat.Arabic, false))
			return;
		if (inProsses == true)
		{
			return;
		}
		if (buttonList.Count > 0) 
        { 
            return;        
        }
		
		if(firsthideTut || (numberOfHideButtons < ExtraIndex.Count && IAPBazzar.instance.GetItemBalance("currency_seke") >= IAPBazzar.instance.GetItemPriceByItemId("hide_extra_button")))
		{
			audioSource.PlayOneShot(hide_hint_Sound);
			if (!firsthideTut)
				IAPBazzar.instance.GiveItem("currency_seke",-IAPBazzar.instance.GetItemPriceByItemId("hide_extra_button"), false);
			firsthideTut = false;
			numberOfHideButtons ++;
			HideExtraButton();
			SaveSystem.Instance.SetNumberOfHideButtons(numberOfHideButtons);
		}
		else if(numberOfHideButtons < ExtraIndex.Count)
			{
				storebutton.ShopPanel();
			}
		// Once every extra button is hidden, the helper is disabled.
		if(numberOfHideButtons >= ExtraIndex.Count)
		{
			HideLetterButton.interactable = false;
			hide.color = Color.gray;
			HideLetterButton.transform.GetChild(0).GetComponent<Image>().color = Color.gray;
		}
	}
	
	public void HideExtraButton()
	{
		int i, j;
        // Deactivates the first numberOfHideButtons cells in ExtraIndex. ResetGame calls it again
        // because ExtraIndex is replaced with each new table.
        for (int counter = 0; counter < numberOfHideButtons; counter++)
		{
			i = ExtraIndex[counter].Key;
			j = ExtraIndex[counter].Value;
			buttons[i,j].GetComponent<ButtonController>().DeActivateButton();
		}
	}
	public void ResetGame()
	{
		if(showText.text == RTLService.RTL.GetText(inTranslate , RTLService.RTL.NumberFormat.Arabic, false))
			return;
		if (inProsses == true)
		{
			return;
		}
		if (buttonList.Count > 0) 
        { 
            return;        
        }

		if(firstRegeneateTut || IAPBazzar.instance.GetItemBalance("currency_seke") >= IAPBazzar.instance.GetItemPriceByItemId("regenerate_table"))
		{
			audioSource.PlayOneShot(Regenerate_Hint_Sound);
			inProsses = true;
			if (!firstRegeneateTut)
				IAPBazzar.instance.GiveItem("currency_seke",-IAPBazzar.instance.GetItemPriceByItemId("regenerate_table"), false);
			firstRegeneateTut = false;
			// Calulate NumberOfResetGame for shuHash
			numberOfResetGame = (numberOfResetGame + 1) % Int32.MaxValue;
			SaveSystem.SetInt("numberOfResetGame",numberOfResetGame );
			int i,j;
			// Play Final Animate
			for(i = 0 ; i < sotun ; i++)
			{
				for(j = 0 ; j < satr ; j++)
				{
					ButtonController currentButton = buttons[i,j].GetComponent<ButtonController>();
					if(currentButton.isActive)
					{	
						currentButton.PlayAnimPress();
            
					}
				}
			}
	
			// Make ALL Active
			for(i = 0 ; i < sotun ; i++)
			{
				for(j = 0 ; j < satr ; j++)
				{
					ButtonController currentButton = buttons[i,j].GetComponent<ButtonController>();
					currentButton.ActivateButton();
				}
			}
			
			// Re-SetText
			string[,] newTable = Tableinfo();
			SetText(newTable);	
			
			// Hide Button
			HideExtraButton();
			
			// Add Button to list for showing animation after regen
			for(i = 0 ; i < sotun ; i++)
			{
				for(j = 0 ; j < satr ; j++)
				{
					ButtonController currentButton = buttons[i,j].GetComponent<ButtonController>();
					if(currentButton.isActive)
					{	
						buttonList.Add(currentButton);
					}
				}
			}
		
        	StartCoroutine(ResetGamecoroutine());
		}
			else
			{
				storebutton.ShopPanel();
			}
	}
	
    IEnumerator ResetGamecoroutine()
    {
    	// Waits 0.2 s, then resets each button's animator 0.05 s apart before clearing the list
    	// and unblocking input.
    	yield return new WaitForSeconds(0.2f);
    	int i;
    	for(i = 0 ; i < buttonList.Count ; i++ )
    	{
    		buttonList [i].GetComponent<Animator>().SetTrigger("Normal");
    		
    		yield return new WaitForSeconds(0.05f);
    	}
    	buttonList.Clear();
    	inProsses = false;
    }
	public void SettingUpPanel()
	{
		bool isHidden = animatorsettingUP.GetBool("isHidden");
		// Toggles isHidden; when it becomes hidden, Idle is also set.
		animatorsettingUP.SetBool("isHidden", !isHidden);
		
		if(animatorsettingUP.GetBool("isHidden") == true)
			animatorsettingUP.SetBool("Idle",true);
	}
	
	public void onGoodBalanceChanged(Soomla.Store.VirtualGood good ,int balance ,int amountAdded)
	{
	}

	public void OnDestroy()
	{
		// Unregisters only while IAPBazzar still exists.
		if (IAPBazzar.instance != null)	
		IAPBazzar.instance.RemoveToGoodBalanceChangedListeners(onGoodBalanceChanged);
	}

	string RemoveExtraChar(string inString)
    {
		// Trims the ends and removes ASCII spaces only, so " a b " becomes "ab".
		inString = inString.Trim();
        return inString.Replace(" ", string.Empty);
    }
   
}
