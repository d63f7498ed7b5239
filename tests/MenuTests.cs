/*
 * Drives the car and level menus through the shared Game harness: Start is given PlayerPrefs
 * key–value pairs, and Run plays click and wait steps and returns a log that the tests search for
 * ad messages. Each test checks menu state through object positions, scales, visibility and saved
 * prefs, so timings such as 0.2 or 1.4 seconds follow the menu's animations and popups.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Game {

	/// <summary>
	/// A car at -228.5 is the one in view; the first car moves to -220 once it is browsed away
	/// from.
	/// </summary>
	static float Y (string name) => Find (name).transform.localPosition.y;
	static bool Enabled (string name) => Find (name).GetComponent<Button> ().enabled;

	[Fact]
	public void RightAndLeftBrowseOneCarAtATimeWithItsSpecsAndLock () {
		Start ();
		// Left on the first car changes nothing, so Car1 keeps its resting height.
		Run ("click Left");
		Assert.Equal (-228.5f, Y ("Car1"));
		Run ("click Right", "wait 0.2");
		Assert.Equal (-220f, Y ("Car1"));
		// After only 0.2 s the second car has not yet reached -227.6; a further 0.3 s lets it
		// settle.
		Assert.NotEqual (-227.6f, Y ("Car2"), 1);
		Run ("wait 0.3");
		Assert.Equal (-227.6f, Y ("Car2"), 2);
		Assert.True (Shown ("specs2") && Shown ("lock1"));
		Assert.False (Shown ("specs1") || Shown ("specs3") || Shown ("lock2"));
		// From car 2, one Right reaches car 3 and the second does nothing, so Car3 ends in view.
		Run ("click Right", "click Right", "wait 0.5");
		Assert.Equal (-228.5f, Y ("Car3"), 2);
		Assert.True (Shown ("specs3") && Shown ("lock2"));
		Assert.False (Shown ("lock1"));
		Run ("click Left", "click Left", "wait 0.5");
		Assert.Equal (-228.5f, Y ("Car1"), 2);
		Assert.True (Shown ("specs1"));
		Assert.False (Shown ("lock1") || Shown ("lock2") || Shown ("specs2"));
	}

	[Fact]
	public void BuyingTakesThePriceAndTheLockStaysGoneOnLaterRuns () {
		Start (("coins", 1575));
		// 1575 coins less both prices leaves 75, and the coin label pads this to four digits as
		// 0075.
		Run ("click BuyCar1", "click BuyCar2", "click Right");
		Assert.Equal (75, PlayerPrefs.GetInt ("coins"));
		Assert.Equal ("0075", Text ("Coins_text"));
		// Calling Player.Start again re-reads the saved prefs, as a later run would.
		Player.Start ();
		Run ("click Right");
		Assert.False (Shown ("lock1"));
		Run ("click Right");
		Assert.False (Shown ("lock2"));
	}

	[Fact]
	public void BuyingWithTooFewCoinsTakesNothingAndShowsThePopupForOneAndAHalfSeconds () {
		Start (("coins", 999));
		// 999 coins is too few for car 2. The popup is still up at 1.4 s and gone by 1.6 s.
		Run ("click BuyCar2", "wait 1.4");
		Assert.True (Shown ("coin_popup"));
		Assert.Equal (999, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (0, PlayerPrefs.GetInt ("car2"));
		Run ("wait 0.2");
		Assert.False (Shown ("coin_popup"));
	}

	[Fact]
	public void SelectTakesOnlyABoughtCarToTheLevelListWithAnInterstitial () {
		// The pref car2 unlocks the third car: Select does nothing on the second car, and on the
		// third it sets CarSelected to 3.
		Start (("car2", 1));
		Assert.DoesNotContain ("interstitial", Run ("click Right", "click Select"));
		Assert.True (Shown ("CarSelection"));
		Assert.Contains ("interstitial shown", Run ("click Right", "click Select"));
		Assert.Equal (3, VariableManager.CarSelected);
		Assert.False (Shown ("CarSelection"));
		Assert.True (Shown ("LevelSelection"));
	}

	[Fact]
	public void BackReloadsTheMenuWithAnInterstitial () {
		Start ();
		Run ("click Right");
		Assert.Contains ("interstitial shown", Run ("click Back", "wait 0.04"));
		Assert.True (Shown ("specs1"));
		Assert.False (Shown ("specs2"));
	}

	[Fact]
	public void TheListOpensTheUnlockedLevelsAndPutsTheVideoOnTheFirstLockedOne () {
		Start ();
		Run ("click Select");
		Assert.True (Enabled ("Level1") && !Shown ("Lock1"));
		Assert.False (Enabled ("Level2") || !Shown ("Lock2"));
		Assert.Contains ("no enabled button", Run ("click Level2"));
		// With no levelunlock saved, the list stays at x 0 and the video button sits on Level2.
		// With 6 the list shifts to -790 and the video moves to Level7.
		Assert.Equal (0f, Find ("Container").transform.localPosition.x);
		Assert.Equal (Find ("Level2").transform, Find ("Video").transform.parent);

		Start (("levelunlock", 6));
		Run ("click Select");
		Assert.True (Enabled ("Level6") && !Enabled ("Level7"));
		Assert.Equal (-790f, Find ("Container").transform.localPosition.x);
		Assert.Equal (Find ("Level7").transform, Find ("Video").transform.parent);

		Start (("levelunlock", 10));
		Run ("click Select");
		Assert.True (Enabled ("Level10"));
		Assert.False (Shown ("Video"));
	}

	[Fact]
	public void APickedLevelIsMarkedAndNextLoadsItWithTheLoadingBarAndAVideoAd () {
		Start (("levelunlock", 3));
		Run ("click Select", "click Next");
		Assert.False (Shown ("loadingpanel"));
		Run ("click Level3");
		// The picked level is scaled to 1 while the others stay at 0.9.
		Assert.Equal (1f, Find ("Level3").transform.localScale.x);
		Assert.Equal (0.9f, Find ("Level1").transform.localScale.x);
		Assert.Equal (3, PlayerPrefs.GetInt ("level"));
		Assert.Contains ("Unity ad shown: video", Run ("click Next", "wait 0.5"));
		Assert.True (Shown ("loadingpanel"));
		Assert.False (Shown ("LevelSelection"));
		// About 0.5 s in, the loading fill is near half; by 1.1 s the level is shown.
		Assert.InRange (Find ("loadingfill").GetComponent<Image> ().fillAmount, 0.4f, 0.6f);
		Run ("wait 0.6");
		Assert.True (Shown ("Level3"));
	}

	[Fact]
	public void BackReturnsToTheCarSelection () {
		Start ();
		Run ("click Select", "click Back");
		Assert.True (Shown ("CarSelection"));
		Assert.False (Shown ("LevelSelection"));
	}

	[Fact]
	public void AWatchedVideoUnlocksAndStartsTheNextLevel () {
		Start (("levelunlock", 4));
		Assert.Contains ("Unity ad shown: rewardedVideo", Run ("click Select", "click Video", "wait 1.1"));
		// A watched rewarded video raises levelunlock from 4 to 5.
		Assert.Equal (5, PlayerPrefs.GetInt ("levelunlock"));
		Assert.True (Shown ("Level5"));
	}

	[Fact]
	public void WithNoVideoReadyThePopupShowsForASecondAndNothingUnlocks () {
		Start ();
		Run ("click Select");
		// Setting Advertisement's private static ready field to false leaves no video ready.
		typeof (Advertisement).GetField ("ready", BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, false);
		Run ("click Video", "wait 0.9");
		Assert.True (Shown ("popup"));
		Assert.Equal (1, PlayerPrefs.GetInt ("levelunlock", 1));
		Run ("wait 0.2");
		Assert.False (Shown ("popup"));
	}
}
