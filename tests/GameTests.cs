using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The game's jobs: solving a level, hints, tutorials, the level's place, and going back.</summary>
public class GameTests : Play
{
	static ButtonController[] Cells { get { return Object.FindObjectsOfType<ButtonController> (); } }

	[Fact]
	public void ARightSwipeWinsPaysTenCoinsTheFirstTimeAndMovesToTheNextLevel ()
	{
		ToFirstLevel ();
		Assert.Equal ("apple", Game.topText.text);
		Assert.Equal ("ﯽﻓﺮﺣ ٣", Game.showTextCount.text);
		Assert.Equal (9, Cells.Length);
		Solve ();
		Assert.Equal ("ﺐﯿﺳ", Game.showText.text);
		Assert.Equal ("Win", Game.ShowTextPanel.GetComponent<Animator> ().triggers.Last ());
		Do ("wait 2");
		Assert.Equal (160, Coins);
		Do ("wait 3.1");
		Assert.Equal ("water", Game.topText.text);
		Assert.Equal (1, SaveSystem.Instance.GetLanguageLevelRiched ());
		PlayLevel (1);
		Solve ();
		Do ("wait 6");
		Assert.Equal (160, Coins);
	}

	[Fact]
	public void AWrongSwipeGivesTheLettersBackAndNonAdjacentOrUsedCellsAreIgnored ()
	{
		ToFirstLevel ();
		string[] path = AnswerPath ().Split (' ');
		Do ("swipe " + path [0] + " " + path [1] + " " + path [0]);
		Assert.Equal (2, Notes ());
		Do ("wait 0.5");
		Assert.DoesNotContain (Cells, c => c.locked);
		Assert.True (string.IsNullOrEmpty (Game.showText.text));
		Assert.True (Game.Swipe_Tut.activeSelf);
		ButtonController[] active = Cells.Where (c => c.isActive).ToArray ();
		ButtonController far = active.First (a => active.Any (b => System.Math.Abs (a.iIndex - b.iIndex) > 1 || System.Math.Abs (a.jIndex - b.jIndex) > 1));
		ButtonController start = active.First (b => System.Math.Abs (far.iIndex - b.iIndex) > 1 || System.Math.Abs (far.jIndex - b.jIndex) > 1);
		Do ("swipe " + start.iIndex + "," + start.jIndex + " " + far.iIndex + "," + far.jIndex);
		Assert.Equal (3, Notes ());
	}

	/// <summary>Each letter taken by a swipe plays one of the button notes.</summary>
	static int Notes () { return Game.GetComponent<AudioSource> ().played.Count (c => c.StartsWith ("note")); }

	[Fact]
	public void AMaddaAlefAnswerIsSwipedWithAPlainAlefAndShownWithItsMadda ()
	{
		ToFirstLevel ();
		PlayLevel (2);
		Assert.DoesNotContain (Cells, c => c.GetComponentInChildren<UnityEngine.UI.Text> ().text == "آ");
		Solve ();
		Assert.Equal (RTLService.RTL.GetText ("آب", RTLService.RTL.NumberFormat.Arabic, false), Game.showText.text);
		Assert.Equal ("Win", Game.ShowTextPanel.GetComponent<Animator> ().triggers.Last ());
	}

	[Fact]
	public void HintsCostCoinsAndTheirCountsAreKeptPerLevel ()
	{
		ToFirstLevel ();
		IAPBazzar.instance.GiveItem ("currency_seke", 500 - Coins);
		PlayLevel (3);
		Do ("tap AddHintLetter");
		Assert.Equal (380, Coins);
		Assert.Equal (RTLService.RTL.GetText ("ک", RTLService.RTL.NumberFormat.Arabic, false), Game.showText.text);
		Do ("tap AddNumberOfHide");
		Assert.Equal (320, Coins);
		Assert.Equal (1, Cells.Count (c => !c.isActive && c.GetComponentInChildren<UnityEngine.UI.Text> ().text != "_"));
		Do ("tap ResetGame", "wait 1");
		Assert.Equal (300, Coins);
		Assert.Equal (1, SaveSystem.GetInt ("numberOfResetGame", 0));
		PlayLevel (3);
		Assert.Equal (RTLService.RTL.GetText ("ک", RTLService.RTL.NumberFormat.Arabic, false), Game.showText.text);
		Assert.Equal (1, SaveSystem.Instance.GetNumberOfHideButtons ());
		Do ("tap AddNumberOfHide", "tap AddNumberOfHide");
		Assert.False (Game.HideLetterButton.interactable);
		Assert.Equal (Color.gray, Game.hide.color);
	}

	[Fact]
	public void WithTooFewCoinsEachHintOpensTheShopAndLevelOneHasOnlyTheHide ()
	{
		ToFirstLevel ();
		Assert.Equal ("AddHintLetter is not interactable", Host.Run ("tap AddHintLetter"));
		Assert.Equal ("ResetGame is not interactable", Host.Run ("tap ResetGame"));
		IAPBazzar.instance.GiveItem ("currency_seke", 10 - Coins);
		PlayLevel (2);
		foreach (string hint in new[] { "AddHintLetter", "AddNumberOfHide", "ResetGame" })
		{
			Game.storebutton.animatorShop.SetBool ("IsHidden", true);
			Do ("tap " + hint);
			Assert.False (Game.storebutton.animatorShop.GetBool ("IsHidden"), hint);
		}
		Assert.Equal (10, Coins);
		Assert.True (string.IsNullOrEmpty (Game.showText.text));
	}

	[Fact]
	public void LevelOnesTutorialsChainAndItsFirstHideIsFree ()
	{
		ToFirstLevel ();
		Do ("wait 1");
		Assert.True (Game.topTextPanel_Tut.activeSelf);
		Assert.True (Game.hideTut.activeSelf);
		Do ("tap CloseTopTextTutorial", "wait 0.6");
		Assert.True (Game.showTextPanel_Tut.activeSelf);
		Do ("tap CloseshowTextTutorial", "wait 0.6");
		Assert.True (Game.Swipe_Tut.activeSelf);
		Do ("tap CloseHideTutorial", "wait 0.6");
		Assert.Equal (150, Coins);
		Assert.Equal (1, SaveSystem.Instance.GetNumberOfHideButtons ());
		string cell = AnswerPath ().Split (' ') [0];
		Do ("swipe " + cell, "wait 0.1", "swipe " + cell, "wait 0.1", "swipe " + cell, "wait 0.1");
		Assert.False (Game.FourClickTut.activeSelf);
		Do ("swipe " + cell);
		Assert.True (Game.FourClickTut.activeSelf);
		Do ("wait 4");
		Assert.False (Game.FourClickTut.activeSelf);
	}

	[Fact]
	public void LevelTwoGivesAFreeNewGridThenAFreeLetter ()
	{
		ToFirstLevel ();
		Solve ();
		Do ("wait 6.1");
		Assert.True (Game.regenerateTut.activeSelf);
		Do ("tap CloseRegenerateTutorial", "wait 1");
		Assert.Equal (1, SaveSystem.GetInt ("numberOfResetGame", 0));
		Do ("wait 1");
		Assert.True (Game.addHintTut.activeSelf);
		Do ("tap CloseAddHintTutorial", "wait 1.1");
		Assert.Equal (RTLService.RTL.GetText ("آ", RTLService.RTL.NumberFormat.Arabic, false), Game.showText.text);
		Assert.Equal (160, Coins);
	}

	[Fact]
	public void AWinShowsTheLevelsPlaceInItsChapter ()
	{
		ToFirstLevel ();
		PlayLevel (5);
		Solve ();
		Assert.Equal ("2/3", Object.FindObjectOfType<LevelNumber> ().levelNumberText.text);
		PlayLevel (9);
		Solve ();
		Assert.Equal ("3/3", Object.FindObjectOfType<LevelNumber> ().levelNumberText.text);
	}

	[Fact]
	public void EscapeClosesTheShopThenGoesToTheMenuAndSoDoesTheMenuButton ()
	{
		ToFirstLevel ();
		Do ("tap ShopPanel", "key escape");
		Assert.True (Game.storebutton.animatorShop.GetBool ("IsHidden"));
		Assert.Equal (2, PlayerLoop.loadedScene);
		Do ("key escape", "wait 1");
		Assert.Equal (1, PlayerLoop.loadedScene);
		PlayLevel (1);
		Do ("tap MenuClicked", "wait 1");
		Assert.Equal (1, PlayerLoop.loadedScene);
	}
}
