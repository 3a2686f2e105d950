/*
 * Builds each scene in code as a callback that PlayerLoop runs when that scene's index is loaded.
 * Each builder creates objects with small helpers, adds components, fills their fields and
 * attaches button listeners. The store, coin label and shop are built by one shared method, so the
 * menu and the game scene get the same structure. Button objects are usually named after the
 * handler they call, which gives Host's "tap NAME" a readable name to look for.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part of the three scenes: the objects, their fields and each button's handler, as
/// the editor's scenes hold them. Creation order stands in for the editor's script order.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// DataParser.textFiles receives one Resources asset per entry, in this order, so the position
	/// of a language here is its index there.
	/// </summary>
	public static readonly string[] Languages = { "English", "French" };

	/// <summary>
	/// Index 0 is the scene that Host.Start loads first. Later loads use the numbers given here.
	/// </summary>
	public static void Register ()
	{
		PlayerLoop.RegisterScene (0, Splash);
		PlayerLoop.RegisterScene (1, Menu);
		PlayerLoop.RegisterScene (2, Game);
	}

	/// <summary>
	/// The parent is set first, then the tag, and activation comes last. With no tag given, the
	/// object keeps the default "Untagged".
	/// </summary>
	static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent.transform, false);
		if (tag != null)
			go.tag = tag;
		go.SetActive (active);
		return go;
	}

	static Text Label (string name, GameObject parent, string text = "", string tag = null)
	{
		Text label = Obj (name, parent, true, tag).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	/// <summary>
	/// Listeners run in argument order. For example, PlayButton calls menu.PlayButton and then
	/// plays the click sound.
	/// </summary>
	static Button Btn (string name, GameObject parent, params Action[] onClick)
	{
		Button button = Obj (name, parent).AddComponent<Button> ();
		foreach (Action call in onClick)
			button.onClick.AddListener (call);
		return button;
	}

	/// <summary>
	/// Each named bool starts true, e.g. "IsHidden" on the shop. Names are kept exactly as given,
	/// so "IsHidden" and "isHidden" are different bools.
	/// </summary>
	static Animator Anim (GameObject go, params string[] hiddenBools)
	{
		Animator animator = go.AddComponent<Animator> ();
		foreach (string name in hiddenBools)
			animator.SetBool (name, true);
		return animator;
	}

	/// <summary>
	/// Each clip is one second long and identified only by its name.
	/// </summary>
	static AudioClip Clip (string name) { return new AudioClip (name, 1f); }

	/// <summary>A button prefab whose click goes to its script's handler, on each clone's own script.</summary>
	static T Prefab<T> (string name, Func<T, Action> handler) where T : Component, new()
	{
		GameObject prefab = PlayerLoop.MakePrefab (new GameObject (name));
		T script = prefab.AddComponent<T> ();
		prefab.AddComponent<Button> ().onClick.AddListener (handler (script));
		return script;
	}

	/// <summary>A panel with a vertical list and its back button; returns the list.</summary>
	static GameObject List (string panelName, string listName, GameObject parent, Action back)
	{
		GameObject panel = Obj (panelName, parent);
		GameObject list = Obj (listName, panel);
		list.AddComponent<VerticalLayoutGroup> ();
		Btn (back.Method.Name, panel, back);
		return list;
	}

	/// <summary>
	/// Tagged "MainCamera" so that tag lookups find it. A CameraController is added only when a
	/// background root is passed, which happens only in the menu.
	/// </summary>
	static void Camera (GameObject bgRoot = null)
	{
		GameObject camera = Obj ("Main Camera", null, true, "MainCamera");
		camera.AddComponent<Camera> ();
		if (bgRoot != null)
			camera.AddComponent<CameraController> ().BgRoot = bgRoot;
	}

	/// <summary>
	/// Builds the splash scene. The managers created here (DataParser, IAPBazzar, AdadPlugin,
	/// TapSellInterface) exist only from this scene on.
	/// </summary>
	static void Splash ()
	{
		Camera ();
		GameObject canvas = Obj ("Canvas");
		SplashScreen splash = Obj ("SplashScreen", canvas).AddComponent<SplashScreen> ();
		splash.progressImage = Obj ("Progress", canvas).AddComponent<Image> ();
		// The fill starts at 0, so Show reports "fill 0.00" until the splash raises it to 1.
		splash.progressImage.fillAmount = 0;
		splash.loadingText = Label ("LoadingText", canvas);
		splash.progrresPercent = Label ("ProgressPercent", canvas);
		Obj ("DataParser").AddComponent<DataParser> ().textFiles = Array.ConvertAll (Languages, l => (TextAsset)Resources.Load (l));
		Obj ("IAPBazzar").AddComponent<IAPBazzar> ();
		Obj ("AdadPlugin").AddComponent<AdadPlugin> ();
		Obj ("TapSellInterface").AddComponent<TapSellInterface> ();
		GameObject music = Obj ("Music");
		music.AddComponent<AudioSource> ().clip = Clip ("music");
		// The music object carries a DontDestroyOnLoad component, unlike every other object made
		// here.
		music.AddComponent<DontDestroyOnLoad> ();
	}

	/// <summary>The coin label, the store, the particle attractor and the shop with its packs.</summary>
	static StoreButton Store (GameObject canvas)
	{
		// Tagged "SekeNumber" and starting at "0", so the label can be found by tag.
		Label ("SekeNumber", canvas, "0", "SekeNumber");
		GameObject storeObject = Obj ("StoreManager", canvas);
		Anim (storeObject);
		StoreManager store = storeObject.AddComponent<StoreManager> ();
		store.kharidSound = Clip ("kharid");
		store.giftCoinSound = Clip ("giftCoin");
		// The coin particle is made into a prefab, so it is only a template and the scene never
		// shows it directly.
		GameObject particle = PlayerLoop.MakePrefab (new GameObject ("CoinParticle"));
		particle.AddComponent<ParticleSystem> ();
		store.coinParticlePrefab = particle;
		Obj ("ParticleAttractor").AddComponent<ParticleAttractor> ();
		GameObject shop = Obj ("Shop", canvas);
		StoreButton storeButton = shop.AddComponent<StoreButton> ();
		// The shop's animator starts with IsHidden true. Menu and Game copy this same animator
		// into their own animatorShop fields.
		storeButton.animatorShop = Anim (shop, "IsHidden");
		AnimationShopping shopping = shop.AddComponent<AnimationShopping> ();
		// The ShopPanel button on the canvas calls both storeButton.ShopPanel and
		// shopping.ShopPanel. CloseShop, inside the shop, calls only storeButton.ShopPanel.
		Btn ("ShopPanel", canvas, storeButton.ShopPanel, shopping.ShopPanel);
		Btn ("CloseShop", shop, storeButton.ShopPanel);
		// The pack buttons are named after their StoreManager handlers, so "tap on3_PackClicked"
		// buys the third pack.
		Btn ("on1_PackClicked", shop, store.on1_PackClicked);
		Btn ("on2_PackClicked", shop, store.on2_PackClicked);
		Btn ("on3_PackClicked", shop, store.on3_PackClicked);
		Btn ("on4_PackClicked", shop, store.on4_PackClicked);
		Btn ("on5_PackClicked", shop, store.on5_PackClicked);
		return storeButton;
	}

	static void Menu ()
	{
		// BgRoot is created before the camera so that CameraController can be given it.
		GameObject bgRoot = Obj ("BgRoot");
		Camera (bgRoot);
		UISound uiSound = Obj ("UISound").AddComponent<UISound> ();
		AudioClip click = Clip ("click");

		CreateChapterLevel chapters = Obj ("CreateChapterLevel").AddComponent<CreateChapterLevel> ();
		CreateLevels levels = Obj ("CreateLevels").AddComponent<CreateLevels> ();

		GameObject mainCanvas = Obj ("MainCanvas", null, true, "MainCanvas");
		mainCanvas.AddComponent<CanvasGroup> ();
		GameObject menuObject = Obj ("MenuManager", mainCanvas);
		menuObject.AddComponent<CanvasGroup> ();
		MenuManager menu = menuObject.AddComponent<MenuManager> ();
		menu.animator = Anim (menuObject);
		menu.cinSelected = Obj ("CinSelected", menuObject);
		menu.BG = Obj ("BG", menuObject);
		menu.frame = Obj ("Frame", menuObject);
		menu.frame.AddComponent<CanvasGroup> ();
		menu.EnglishToFarsi = Obj ("EnglishToFarsi", menuObject).AddComponent<Toggle> ();
		menu.FarsiToEnglsih = Obj ("FarsiToEnglsih", menuObject).AddComponent<Toggle> ();

		GameObject mainMenu = Obj ("MainMenuPanel", menu.frame, true, "MainMenuPanel");
		menu.levelNumber = Obj ("LevelNumber", mainMenu).AddComponent<InputField> ();
		Btn ("PlayButton", mainMenu, menu.PlayButton, () => uiSound.PlaySound (click));
		Btn ("ChooseChapter", mainMenu, menu.ChooseChapter, () => uiSound.PlaySound (click));
		// Component.tag writes through to the button's GameObject, so the object itself gets the
		// "SettingButton" tag.
		Btn ("SettingPanel", mainMenu, menu.SettingPanel).tag = "SettingButton";

		GameObject scroller = Obj ("Scroller", menu.frame);
		GameObject pages = Obj ("ScrollerPanelHor", scroller);
		((RectTransform)pages.transform).sizeDelta = new Vector2 (3 * 1080, 1080);
		pages.AddComponent<HorizontalLayoutGroup> ();
		scroller.AddComponent<ScrollRect> ().content = (RectTransform)pages.transform;
		scroller.AddComponent<ScrollController> ().numberOfIntrestPoints = 3;
		scroller.AddComponent<SwipeScript> ();
		menu.ScrollerPanelHor = pages;

		chapters.ScrollerPanelVer = List ("ChaptersPanel", "ChapterList", menu.frame, menu.BackToMainMenu);
		// The chapter button's click calls PlayLevelsAnim. The prefab holds a "Count" label and a
		// "Number" child with an Image and a Text.
		ChapterButton chapter = Prefab<ChapterButton> ("ChapterButton", c => c.PlayLevelsAnim);
		Label ("Count", chapter.gameObject);
		chapter.numberChapterText = Obj ("Number", chapter.gameObject);
		chapter.numberChapterText.AddComponent<Image> ();
		Label ("Text", chapter.numberChapterText);
		chapters.buttonChapter = chapter.gameObject;

		levels.ScrollerPanelVer = List ("LevelsPanel", "LevelList", menu.frame, menu.BackToChapters);
		// Clicking a level button calls its OnPointerDown, and its Text child holds the label.
		levels.buttonLevel = Prefab<ButtonLevelController> ("LevelButton", l => l.OnPointerDown).gameObject;
		Label ("Text", levels.buttonLevel);

		GameObject languagePanel = Obj ("LanguagePanel", menuObject);
		CreateLanguageLevel languages = languagePanel.AddComponent<CreateLanguageLevel> ();
		languages.panelHor = Obj ("LanguageList", languagePanel);
		// The column prefab is a vertical layout that serves as the template for each column of
		// language buttons.
		languages.panelPrefabVertical = PlayerLoop.MakePrefab (new GameObject ("Column"));
		languages.panelPrefabVertical.AddComponent<VerticalLayoutGroup> ();
		languages.buttonLanguage = Prefab<LanguageButton> ("LanguageButton", l => l.SetLanguage).gameObject;
		Anim (languages.buttonLanguage);
		Label ("Text", languages.buttonLanguage);

		GameObject settings = Obj ("SettingsPanel", menuObject);
		// The settings panel and the settings-up panel both start with "isHidden" true.
		menu.animatorsetting = Anim (settings, "isHidden");
		Btn ("ChooseLanguagePanel", settings, () => menu.ChooseLanguagePanel ());
		Btn ("ResetGame", settings, menu.ResetGame);
		Btn ("SettingUpPanel", settings, menu.SettingUpPanel);
		menu.animatorsettingUP = Anim (Obj ("SettingsUpPanel", menuObject), "isHidden");

		// The menu's second canvas is tagged "SecoundCanvas". The game scene's second canvas is
		// created without a tag.
		GameObject secoundCanvas = Obj ("SecoundCanvas", null, true, "SecoundCanvas");
		secoundCanvas.AddComponent<CanvasGroup> ();
		menu.storebutton = Store (secoundCanvas);
		menu.animatorShop = menu.storebutton.animatorShop;

		GameObject video = Obj ("VideoButton", secoundCanvas);
		AdPlayButton adPlay = video.AddComponent<AdPlayButton> ();
		// The video button's Button is added directly, and its click calls PlayAd. The network
		// error message starts inactive, so Show leaves it out.
		video.AddComponent<Button> ().onClick.AddListener (adPlay.PlayAd);
		adPlay.videoIcon = Obj ("Icon", video);
		adPlay.videoIcon.AddComponent<Image> ();
		Label ("Timer", video);
		adPlay.lightAnim = Anim (Obj ("Light", video));
		adPlay.giftIcon = new Sprite ("gift");
		adPlay.timerIcon = new Sprite ("timer");
		adPlay.NetErrorMessage = Obj ("NetErrorMessage", secoundCanvas, false);
		Label ("Text", adPlay.NetErrorMessage);
		menu.videoIcon = video;

		GameObject soundObject = Obj ("MenuSound", secoundCanvas);
		SoundButton sound = soundObject.AddComponent<SoundButton> ();
		Btn ("SoundButton", soundObject, sound.OnClick);
		// NoSound starts inactive and appears in Show only once something activates it.
		sound.noSound = Obj ("NoSound", soundObject, false);
		menu.menu_Sound = soundObject;

		GameObject freeCoins = Obj ("FreeCoins", secoundCanvas);
		Sekemajani free = freeCoins.AddComponent<Sekemajani> ();
		Btn ("OpenOurSite", freeCoins, free.OpenOurSite);
		Btn ("OpenOurInstagram", freeCoins, free.OpenOurInstagram);
		Btn ("ShareOurGame", freeCoins, free.ShareOurGame);
		Btn ("RateOurGame", freeCoins, free.RateOurGame);
		Btn ("OurOtherGames", freeCoins, free.OurOtherGames);

		GameObject treeObject = Obj ("Tree");
		TreeGrowth tree = treeObject.AddComponent<TreeGrowth> ();
		// Three tree stages and eight glow objects are made. All the glows and the prize note
		// start inactive, and clicking the giftbox calls MouseDown.
		tree.trees = new [] { Obj ("Tree1", treeObject), Obj ("Tree2", treeObject), Obj ("Tree3", treeObject) };
		tree.giftbox = Btn ("Giftbox", treeObject, tree.MouseDown).gameObject;
		tree.TreeGlows = new GameObject[8];
		for (int i = 0; i < tree.TreeGlows.Length; i++)
			tree.TreeGlows [i] = Obj ("TreeGlow" + i, treeObject, false);
		tree.PrizeNote = Obj ("PrizeNote", treeObject, false);
		tree.prizeNoteText = Label ("Text", tree.PrizeNote);
		tree.backGroundSound = treeObject.AddComponent<AudioSource> ();
	}

	static void Game ()
	{
		Camera ();
		GameObject managerObject = Obj ("GameManager");
		managerObject.AddComponent<AudioSource> ();
		GameManager game = managerObject.AddComponent<GameManager> ();
		game.gameWon = Clip ("gameWon");
		// GameManager holds three note clips, in this order.
		game.ButtonSounds = new [] { Clip ("note1"), Clip ("note2"), Clip ("note3") };
		game.add_Hint_Sound = Clip ("addHint");
		game.hide_hint_Sound = Clip ("hideHint");
		game.Regenerate_Hint_Sound = Clip ("regenerate");
		game.farsiFont = new Font ();
		game.englishFont = new Font ();

		GameObject canvas = Obj ("Canvas");
		game.topText = Label ("TopText", canvas);
		game.ShowTextPanel = Obj ("ShowTextPanel", canvas);
		Anim (game.ShowTextPanel);
		game.showText = Label ("ShowText", game.ShowTextPanel);
		Anim (game.showText.gameObject);
		game.showTextCount = Label ("ShowTextCount", game.ShowTextPanel);
		game.ctLevel = Label ("CtLevel", canvas);
		game.mainPanel = Obj ("MainPanel", canvas);
		game.panelHor = Obj ("PanelHor", game.mainPanel);
		game.panelHor.AddComponent<HorizontalLayoutGroup> ();
		game.panelPrefabVertical = PlayerLoop.MakePrefab (new GameObject ("Column"));
		game.panelPrefabVertical.AddComponent<VerticalLayoutGroup> ();
		// A grid cell is a prefab with Button, Animator, ButtonController and a Text child. Host
		// finds cells by their ButtonController and reads the first Text beneath them.
		game.buttonPrefab = PlayerLoop.MakePrefab (new GameObject ("Cell"));
		game.buttonPrefab.AddComponent<Button> ();
		Anim (game.buttonPrefab);
		game.buttonPrefab.AddComponent<ButtonController> ();
		Label ("Text", game.buttonPrefab);

		// The out parameter writes each hint button's label straight into GameManager's add, hide
		// and regen fields.
		game.HintLetterButton = HintButton ("AddHintLetter", canvas, game.AddHintLetter, out game.add);
		game.HideLetterButton = HintButton ("AddNumberOfHide", canvas, game.AddNumberOfHide, out game.hide);
		// The regenerate button is named "ResetGame", so in this scene "tap ResetGame" calls
		// game.ResetGame.
		game.RegenationButton = HintButton ("ResetGame", canvas, game.ResetGame, out game.regen);
		// The win animation and the touch particle start inactive.
		game.winAnim = Obj ("WinAnim", canvas, false);
		game.touchParticle = Obj ("TouchParticle", canvas, false);

		// Each tutorial panel starts inactive. Its close button is named after the close method,
		// e.g. "CloseSwipeTutorial".
		game.topTextPanel_Tut = Tutorial ("TopTextPanel_Tut", canvas, game.CloseTopTextTutorial);
		game.topText_Tut = Label ("Text", game.topTextPanel_Tut);
		game.showTextPanel_Tut = Tutorial ("ShowTextPanel_Tut", canvas, game.CloseshowTextTutorial);
		game.showText_tut = Label ("Text", game.showTextPanel_Tut);
		game.showTextCount_Tut = Label ("Count", game.showTextPanel_Tut);
		game.Swipe_Tut = Tutorial ("Swipe_Tut", canvas, game.CloseSwipeTutorial);
		game.hideTut = Tutorial ("HideTut", canvas, game.CloseHideTutorial);
		game.regenerateTut = Tutorial ("RegenerateTut", canvas, game.CloseRegenerateTutorial);
		game.addHintTut = Tutorial ("AddHintTut", canvas, game.CloseAddHintTutorial);
		game.FourClickTut = Tutorial ("FourClickTut", canvas, game.CloseFourClickTut);

		LevelNumber levelNumber = Obj ("LevelNumber", canvas).AddComponent<LevelNumber> ();
		levelNumber.levelNumberText = Label ("Text", levelNumber.gameObject);
		ButtonHint menuButton = Obj ("ButtonHint", canvas).AddComponent<ButtonHint> ();
		Btn ("MenuClicked", menuButton.gameObject, menuButton.MenuClicked);
		Btn ("SettingUpPanel", canvas, game.SettingUpPanel);
		game.animatorsettingUP = Anim (Obj ("SettingsUpPanel", canvas), "isHidden");

		// The second canvas is built with no tag here, unlike the menu's, and then receives the
		// shared store.
		game.storebutton = Store (Obj ("SecoundCanvas"));
		game.animatorShop = game.storebutton.animatorShop;
	}

	/// <summary>A hint button: its icon is child 0, and its label is the text the game greys.</summary>
	static Button HintButton (string name, GameObject canvas, Action onClick, out Text label)
	{
		// The label's text starts as the button's name, with an Image icon added before it as
		// child 0.
		Button button = Btn (name, canvas, onClick);
		Obj ("Icon", button.gameObject).AddComponent<Image> ();
		label = Label ("Label", button.gameObject, name);
		return button;
	}

	static GameObject Tutorial (string name, GameObject canvas, Action close)
	{
		GameObject panel = Obj (name, canvas, false);
		Btn (close.Method.Name, panel, close);
		return panel;
	}
}
