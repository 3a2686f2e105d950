/*
 * Drives the splash and menu through Play's scripted commands and then checks scene loads,
 * animator triggers, button states and saved progress. Most tests start at the first level and
 * solve it, wait for the win sequence, then return to the menu with MenuClicked. Waits of 1.2
 * seconds cover the scene switch. Progress is read back through SaveSystem, which keeps the
 * reached level, chapter and level index per language.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The splash and the menu's jobs: language, chapters and levels, play, chapter gift, settings, back, scroller, screen fit.</summary>
public class MenuTests : Play
{
	static Button[] Buttons (string name)
	{
		// Buttons built at run time carry the "(Clone)" suffix, so only instantiated buttons
		// match, in creation order.
		return Object.FindObjectsOfType<Button> ().Where (b => b.gameObject.name == name + "(Clone)").ToArray ();
	}

	[Fact]
	public void TheSplashShowsLoadingThenLoadsTheMenu ()
	{
		Assert.Equal (0, PlayerLoop.loadedScene);
		string first = Find ("LoadingText").GetComponent<Text> ().text;
		Do ("wait 0.2");
		// After 0.2 seconds the loading text gains one leading dot.
		Assert.Equal ("." + first, Find ("LoadingText").GetComponent<Text> ().text);
		Do ("wait 0.4");
		Assert.Equal (0, PlayerLoop.loadedScene);
		Assert.True (Find ("Progress").GetComponent<Image> ().fillAmount > 0);
		Do ("wait 0.4");
		// The menu scene loads only once the second wait passes, about a second after start.
		Assert.Equal (1, PlayerLoop.loadedScene);
		Assert.NotNull (Menu);
	}

	[Fact]
	public void FirstRunForcesTheLanguagePanelAndChoosingALanguageSavesItAndBuildsTheChapters ()
	{
		Do ("wait 1");
		Assert.Contains ("forceLanguageMenu", Menu.animator.triggers);
		// Host.Run returns a refusal message instead of tapping, so the play button stays locked
		// until a language is chosen.
		Assert.Equal ("PlayButton is not interactable", Host.Run ("tap PlayButton"));
		Assert.Equal (new[] { "ﯽﺴﯿﻠﮕﻧﺍ", "ﯼﻮﺴﻧﺍﺮﻓ" }, Buttons ("LanguageButton").Select (b => b.GetComponentInChildren<Text> ().text));
		// Taps the first language button, which picks English.
		Do ("tap LanguageButton 1");
		Assert.Equal ("English", SaveSystem.Instance.GetCurrentLanguage ());
		Assert.Equal (3, Buttons ("ChapterButton").Length);
		Assert.False (Buttons ("LanguageButton") [0].interactable);
		Assert.Equal ("showMenuu", Menu.animator.triggers.Last ());
	}

	[Fact]
	public void AnOddNumberOfLanguagesGetsARowForTheLastOne ()
	{
		// Appending a copy of the first file makes three languages.
		DataParser.Instance.textFiles = DataParser.Instance.textFiles.Concat (DataParser.Instance.textFiles.Take (1)).ToArray ();
		Do ("wait 1");
		// Three languages at two per row need two rows of 300 units.
		Assert.Equal (2 * 300, ((RectTransform)Find ("LanguageList").transform).sizeDelta.y);
	}

	[Fact]
	public void AnotherLanguageKeepsItsOwnProgressAndTheCurrentOneIsOff ()
	{
		ToFirstLevel ();
		Solve ();
		// The six-second wait lets the win sequence finish before the menu is reopened.
		Do ("wait 6", "tap MenuClicked", "wait 1.2", "tap ChooseLanguagePanel");
		Assert.Equal ("showLanguage", Menu.animator.triggers.Last ());
		// The button of the current language is disabled.
		Assert.Equal ("LanguageButton is not interactable", Host.Run ("tap LanguageButton 1"));
		Do ("tap LanguageButton 2");
		Assert.Equal ("French", SaveSystem.Instance.GetCurrentLanguage ());
		// The new language starts at 0 while English keeps its reached level of 1.
		Assert.Equal (0, SaveSystem.Instance.GetLanguageLevelRiched ());
		Assert.Equal (1, SaveSystem.Instance.GetLanguageLevelRiched ("English"));
		Assert.True (Find ("Giftbox").activeSelf);
		Do ("tap Giftbox", "wait 4");
		Assert.Equal ("pomme", Game.topText.text);
	}

	[Fact]
	public void ChaptersShowTheirLevelCountsAndLockPastTheChapterReachedAndLevelsPastTheLevelReached ()
	{
		ToFirstLevel ();
		Solve ();
		Do ("wait 6", "tap MenuClicked", "wait 1.2");
		Button[] chapters = Buttons ("ChapterButton");
		Assert.Equal ("3  :  ﻞﺣاﺮﻣ داﺪﻌﺗ", chapters [0].GetComponentInChildren<Text> ().text);
		// Only the first chapter is open while progress is still in it.
		Assert.Equal (new[] { true, false, false }, chapters.Select (c => c.interactable));
		Do ("tap ChapterButton 1");
		Assert.Equal ("showLevels", Menu.animator.triggers.Last ());
		Button[] levels = Buttons ("LevelButton");
		Assert.Equal (new[] { "apple", "water", "book" }, levels.Select (b => b.GetComponentInChildren<Text> ().text));
		// With one level solved, levels one and two are playable and the third stays locked.
		Assert.Equal (new[] { true, true, false }, levels.Select (b => b.interactable));
		Do ("tap water", "wait 1.2");
		Assert.Equal (2, PlayerLoop.loadedScene);
		Assert.Equal ("water", Game.topText.text);
	}

	[Fact]
	public void PlayContinuesAtTheFurthestLevelOrTheTypedOneAndPastTheLastGoesBackToLevelOne ()
	{
		ToFirstLevel ();
		Solve ();
		Do ("wait 6", "tap MenuClicked", "wait 1.2", "tap PlayButton", "wait 1.2");
		Assert.Equal ("water", Game.topText.text);
		// Text that is no number, and a number below 1, continue at the furthest level too.
		Do ("tap MenuClicked", "wait 1.2", "type LevelNumber abc", "tap PlayButton", "wait 1.2");
		Assert.Equal ("water", Game.topText.text);
		PlayLevel (0);
		Assert.Equal ("water", Game.topText.text);
		// Level 9 is the last. Playing it directly leaves the reached level at 1.
		PlayLevel (9);
		Assert.Equal ("notebook", Game.topText.text);
		Assert.Equal (1, SaveSystem.Instance.GetLanguageLevelRiched ());
		// A number past the last level wraps to level one and resets the reached level to 0.
		PlayLevel (10);
		Assert.Equal ("apple", Game.topText.text);
		Assert.Equal (0, SaveSystem.Instance.GetLanguageLevelRiched ());
	}

	[Fact]
	public void PlayAfterEveryLevelIsDoneGoesBackToLevelOneAndResetsProgress ()
	{
		ToFirstLevel ();
		PlayLevel (9);
		Solve ();
		Do ("wait 6", "tap Giftbox", "wait 4");
		// Solving the last level records 9 as reached.
		Assert.Equal (9, SaveSystem.Instance.GetLanguageLevelRiched ());
		// An empty level number with everything done restarts at level one with index and reached
		// level both 0.
		Do ("type LevelNumber", "tap PlayButton", "wait 1.2");
		Assert.Equal ("apple", Game.topText.text);
		Assert.Equal (0, SaveSystem.Instance.GetCurrentIndex ());
		Assert.Equal (0, SaveSystem.Instance.GetLanguageLevelRiched ());
	}

	[Fact]
	public void AChaptersLastLevelReturnsToTheMenuWhereTheGiftPaysUnlocksTheNextChapterAndOpensTheGame ()
	{
		ToFirstLevel ();
		// Solving the chapter's three levels sends play back to the menu, with TreePrize holding
		// the index of the gift on offer.
		for (int level = 0; level < 3; level++)
			Do ("swipe " + AnswerPath (), "wait 6");
		Assert.Equal (1, PlayerLoop.loadedScene);
		Assert.Equal (1, SaveSystem.GetInt ("TreePrize", -1));
		int coins = Coins;
		Do ("tap Giftbox");
		// The gift pays 150 coins and unlocks the second chapter before the game opens at that
		// chapter's first level.
		Assert.Equal (coins + 150, Coins);
		Assert.True (Buttons ("ChapterButton") [1].interactable);
		Do ("wait 4");
		Assert.Equal ("cat", Game.topText.text);
	}

	[Fact]
	public void TheLastChaptersGiftReturnsToTheMenu ()
	{
		ToFirstLevel ();
		// With the last chapter reached and level 9 solved, the prize index becomes 7.
		SaveSystem.Instance.SetLanguageChapterRiched (2);
		PlayLevel (9);
		SaveSystem.Instance.SetLanguageLevelRiched (8);
		Solve ();
		Do ("wait 6");
		Assert.Equal (7, SaveSystem.GetInt ("TreePrize", -1));
		Do ("tap Giftbox", "wait 4");
		Assert.Equal (1, PlayerLoop.loadedScene);
		// The gift stores its prize index as the chapter reached. With no later chapter the game
		// stays in the menu and the giftbox is hidden.
		Assert.Equal (7, SaveSystem.Instance.GetLanguageChapterRiched ());
		Assert.False (Object.FindObjectOfType<TreeGrowth> ().giftbox.activeSelf);
		// The saved index is now one past the last level; a chapter still lists its levels.
		Do ("tap ChooseChapter", "tap ChapterButton 1");
		Assert.Equal (new[] { "apple", "water", "book" }, Buttons ("LevelButton").Select (b => b.GetComponentInChildren<Text> ().text));
	}

	[Fact]
	public void TheGiftIndexFollowsTheChapterFileAndIsOfferedOnlyForAChapterNotReached ()
	{
		ToFirstLevel ();
		SaveSystem.Instance.SetLanguageChapterRiched (0);
		SaveSystem.Instance.SetLanguageLevelRiched (4);
		Do ("tap MenuClicked", "wait 1.2");
		// At reached level 4 in chapter 0 no prize is offered, so the default -1 is read.
		Assert.Equal (-1, SaveSystem.GetInt ("TreePrize", -1));
		SaveSystem.Instance.SetLanguageLevelRiched (6);
		Do ("tap PlayButton", "wait 1.2", "tap MenuClicked", "wait 1.2");
		// At reached level 6 the prize index is 2, taken from the chapter file.
		Assert.Equal (2, SaveSystem.GetInt ("TreePrize", -1));
	}

	[Fact]
	public void SaveSystemKeepsProgressPerLanguageAndTheReachedLevelOnlyRises ()
	{
		SaveSystem save = SaveSystem.Instance;
		save.SetCurrentLanguage ("English");
		Assert.Equal (-1, save.GetLanguageLevelRiched ());
		save.SetLanguageLevelRiched (5);
		// A lower value does not replace the reached level.
		save.SetLanguageLevelRiched (3);
		Assert.Equal (5, save.GetLanguageLevelRiched ());
		save.SetCurrentLevelIndex (2);
		save.SetNumberOfHintLetters (2);
		// Moving to another level index clears the hint letters.
		save.SetCurrentLevelIndex (3);
		Assert.Equal (0, save.GetNumberOfHintLetters ());
		save.SetCurrentLanguage ("French");
		// Each language has its own reached level, which starts at -1, and its own level index,
		// which starts at 0.
		Assert.Equal (-1, save.GetLanguageLevelRiched ());
		Assert.Equal (0, save.GetCurrentIndex ());
		Assert.Equal (5, save.GetLanguageLevelRiched ("English"));
	}

	[Fact]
	public void SoundOffIsKeptAcrossARestartAndSettingsPanelsToggleAndResetGoesBackToTheSplash ()
	{
		ToFirstLevel ();
		Do ("tap MenuClicked", "wait 1.2", "tap SoundButton");
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Menu.menu_Sound.GetComponent<SoundButton> ().noSound.activeSelf);
		// Restarting the host checks that the muted state is read back at start.
		Host.Start ();
		Do ("wait 1");
		Assert.Equal (0, AudioListener.volume);
		Assert.True (Menu.menu_Sound.GetComponent<SoundButton> ().noSound.activeSelf);
		Do ("tap SoundButton");
		Assert.Equal (1, AudioListener.volume);
		Do ("tap SettingPanel");
		Assert.False (Menu.animatorsetting.GetBool ("isHidden"));
		Do ("tap SettingUpPanel");
		Assert.False (Menu.animatorsettingUP.GetBool ("isHidden"));
		// Reset returns to the splash with no language and no coins.
		Do ("tap ResetGame");
		Assert.Equal (0, PlayerLoop.loadedScene);
		Assert.Equal ("", SaveSystem.Instance.GetCurrentLanguage ());
		Assert.Equal (0, Coins);
		Do ("wait 1");
		Assert.Contains ("forceLanguageMenu", Menu.animator.triggers);
		Do ("tap LanguageButton 1", "tap Giftbox", "wait 4", "tap MenuClicked", "wait 1.2", "tap VideoButton");
		// After reset the gift pays 150 again and the video pays 90, for 240 coins.
		Assert.Equal (240, Coins);
	}

	[Fact]
	public void EscapeClosesTheShopThenGoesBackToTheMainMenuAndTwiceQuicklyQuits ()
	{
		ToFirstLevel ();
		Do ("tap MenuClicked", "wait 1.2", "tap ShopPanel");
		// IsHidden false means the shop panel is open.
		Assert.False (Menu.storebutton.animatorShop.GetBool ("IsHidden"));
		Do ("key escape");
		Assert.True (Menu.storebutton.animatorShop.GetBool ("IsHidden"));
		Do ("tap ChooseChapter", "wait 0.5", "key escape");
		// Escape on the chapter page goes back to the main menu without quitting.
		Assert.Equal ("showMenuu", Menu.animator.triggers.Last ());
		Assert.False (PlayerLoop.quit);
		// Two escapes in quick succession on the main menu quit.
		Do ("wait 0.5", "key escape", "key escape");
		Assert.True (PlayerLoop.quit);
	}

	[Fact]
	public void EscapeDoesNotLeaveTheForcedLanguagePanel ()
	{
		Do ("wait 1", "key escape");
		// The forced language panel stays up after escape.
		Assert.Equal ("forceLanguageMenu", Menu.animator.triggers.Last ());
	}

	[Fact]
	public void AFlingMovesTheScrollerOnePageAndItSnapsWithinItsPages ()
	{
		ToFirstLevel ();
		Do ("tap MenuClicked", "wait 1.2");
		RectTransform pages = (RectTransform)Find ("ScrollerPanelHor").transform;
		Do ("fling left", "wait 1");
		// A fling moves one page of 1080 units.
		Assert.Equal (-1080, pages.anchoredPosition.x, 0);
		Do ("fling right", "fling right", "wait 1");
		Assert.Equal (0, pages.anchoredPosition.x, 0);
		// -1700 lies 1.57 pages in, so the scroller snaps to page 2 at -2160.
		pages.anchoredPosition = new Vector2 (-1700, 0);
		Do ("tap ChooseChapter", "wait 1");
		Assert.Equal (-2160, pages.anchoredPosition.x, 0);
	}

	[Fact]
	public void TheCameraFitsAWiderScreenAndTheClickSoundAndMusicOutliveTheirScenes ()
	{
		Screen.width = 1200;
		Do ("wait 1");
		// A 1200-wide screen scales the orthographic size of 5 by 1080 / 1200, giving 4.5.
		Assert.Equal (5 * 1080 / 1200f, Camera.main.orthographicSize, 3);
		// The background sits at the camera's lower edge.
		Assert.Equal (-Camera.main.orthographicSize, Find ("BgRoot").transform.position.y, 3);
		Do ("tap LanguageButton 1", "tap Giftbox", "wait 4", "tap MenuClicked", "wait 1.2", "tap PlayButton", "wait 1.2");
		// The click plays on a one-shot object that survives the switch to the game scene.
		Assert.Equal ("click", Find ("OneShotAudio").GetComponent<AudioSource> ().played.Single ());
		Assert.NotNull (Find ("Music"));
		Do ("wait 1");
		// The one-shot object is gone a second later.
		Assert.Null (Find ("OneShotAudio"));
	}
}
