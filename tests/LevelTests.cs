/*
 * Plays levels of the gameplay scene end to end, from the menu's clicks through driving to the
 * popups, and checks what is shown, the printed ad lines, the saved prefs and the steering
 * settings. Play saves every level as open and two cars as bought, then clicks through to the
 * chosen level and waits 1.1 s for the load. Cars are moved with drive, which teleports them, and
 * the tests let frames pass with wait so that triggers and timers can respond. Spot positions come
 * from Player.Gameplay: Level1's spot is at (0, 0, 20) with yaw 0 and Level2's at (10, 0, 20) with
 * yaw 90.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Game {

	/// <summary>
	/// Gives the alpha of the named object's Image, which is 0.5 for a steering button that is not
	/// lit and 1 for the lit one.
	/// </summary>
	static float Alpha (string name) => Find (name).GetComponent<Image> ().color.a;

	[Fact]
	public void ALevelStartsWithTheChosenCarFollowedItsObjectItsClockAndNoBanner () {
		Start (("levelunlock", 10), ("car2", 1));
		// Two clicks of Right move from car 1 to car 3, and Level7 can be clicked because
		// levelunlock is saved as 10.
		var output = Run ("click Right", "click Right", "click Select", "click Level7", "click Next", "wait 1.1");
		Assert.True (Shown ("car3") && Shown ("Level7"));
		Assert.False (Shown ("car1") || Shown ("car2") || Shown ("Level1"));
		Assert.Equal (Find ("car3").transform, Find ("rcccam").GetComponent<RCC_Camera> ()._playerCar);
		Assert.Equal ("02:19", Text ("Time_text"));
		// The banner hide is the last line printed while the level opens.
		Assert.EndsWith ("banner hidden", output.Trim ());
		Play (1, 3);
		Assert.Equal ("02:29", Text ("Time_text"));
	}

	[Fact]
	public void TheClockRunsOutOnceIntoTheTimeOverPopup () {
		Play (1, 1);
		// After 118.8 s the clock reads 00:01, and 1.2 s more runs it out.
		Run ("wait 118.8");
		Assert.Equal ("00:01", Text ("Time_text"));
		var output = Run ("wait 1.2");
		Assert.True (Shown ("timeoverpopup") && AudioListener.pause);
		Assert.False (Shown ("rcccam") || Shown ("rcccanvas") || Shown ("timeandpause"));
		Assert.Contains ("banner shown\ninterstitial shown", output);
		// One more second prints no second Time Over, so the end is handled only once.
		Assert.DoesNotContain ("Time Over", Run ("wait 1"));
	}

	[Fact]
	public void PauseStopsThePlayAndResumeUndoesIt () {
		Play (1, 1);
		Assert.Contains ("banner shown", Run ("click Pause"));
		Assert.True (Shown ("pausepopup") && AudioListener.pause);
		Assert.False (Shown ("rcccanvas") || Shown ("timeandpause"));
		// While paused, each 0.02 s frame advances game time by only 0.0002 s.
		Assert.Equal (0.01f, Time.timeScale);
		Assert.Contains ("banner hidden", Run ("click Resume"));
		Assert.True (Shown ("rcccanvas") && Shown ("timeandpause"));
		Assert.False (Shown ("pausepopup") || AudioListener.pause);
		Assert.Equal (1f, Time.timeScale);
	}

	[Fact]
	public void SteeringModesSetTheSettingsAndLightTheirButtonAcrossLevels () {
		Play (1, 1);
		Assert.Equal (1f, Alpha ("Arrows"));
		Run ("click Pause", "click Wheel");
		Assert.True (RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.False (RCC_Settings.instance.useAccelerometerForSteering);
		Run ("click Tilt");
		Assert.True (RCC_Settings.instance.useAccelerometerForSteering);
		Assert.False (RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.Equal (new[] { 0.5f, 0.5f, 1f }, new[] { Alpha ("Wheel"), Alpha ("Arrows"), Alpha ("Tilt") });
		// Restart reloads the scene, which rebuilds every button at alpha 0.5, yet Tilt is
		// expected lit again. RCC_Settings is reset only by Start, not by a scene load.
		Run ("click Restart", "wait 0.04");
		Assert.Equal (new[] { 0.5f, 0.5f, 1f }, new[] { Alpha ("Wheel"), Alpha ("Arrows"), Alpha ("Tilt") });
		Run ("click Pause", "click Arrows");
		Assert.False (RCC_Settings.instance.useAccelerometerForSteering || RCC_Settings.instance.useSteeringWheelForSteering);
		Assert.Equal (1f, Alpha ("Arrows"));
	}

	[Fact]
	public void RespawnPutsTheCarBackAtItsStart () {
		Play (2, 1);
		Run ("drive 7 9 200", "click ReSpawn");
		// Respawn returns the car to the pose Gameplay builds for it, (2, 0, -5) with yaw 15.
		Assert.Equal ("(2, 0, -5)", Find ("car2").transform.position.ToString ());
		Assert.Equal (15f, Find ("car2").transform.eulerAngles.y);
	}

	[Fact]
	public void ParkingFillsTheBarOverFiveSecondsThenEndsTheLevel () {
		Play (1, 1);
		// The car's centre is about 1.41 units from Level1's spot, inside the 4-unit touch
		// distance, and its yaw of 357 is 3 degrees off the spot's 0.
		Run ("drive 1 21 357", "wait 2.5");
		Assert.True (Shown ("Parking_bar"));
		Assert.InRange (Find ("fillbar").GetComponent<Image> ().fillAmount, 0.45f, 0.55f);
		// A total of 5.2 s passes 5 s, so the level completes and pays 100 coins once; a further
		// wait pays nothing more, and levelunlock keeps its saved 10.
		var output = Run ("wait 2.7");
		Assert.True (Shown ("levelcompletepopup"));
		Assert.False (Shown ("rcccanvas") || Shown ("timeandpause") || Shown ("Parking_bar"));
		Assert.Equal (100, PlayerPrefs.GetInt ("coins"));
		Assert.Contains ("banner shown\ninterstitial shown", output);
		Run ("wait 1");
		Assert.Equal (100, PlayerPrefs.GetInt ("coins"));
		Assert.Equal (10, PlayerPrefs.GetInt ("levelunlock"));
	}

	[Fact]
	public void LeavingTurningAwayOrMovingOffEmptiesTheBar () {
		Play (1, 2);
		Run ("drive 10 20 0", "wait 1");
		Assert.Equal (0f, Find ("fillbar").GetComponent<Image> ().fillAmount);
		// At (10, 30) the car is 10 units away, out of the trigger. At (10, 17.5) it is only 2.5
		// away and still touching, yet the bar empties there too.
		foreach (var elsewhere in new[] { "drive 10 30 90", "drive 10 17.5 90" }) {
			Run ("drive 10 20 90", "wait 1");
			Assert.InRange (Find ("fillbar").GetComponent<Image> ().fillAmount, 0.15f, 0.25f);
			Run (elsewhere, "wait 0.04");
			Assert.Equal (0f, Find ("fillbar").GetComponent<Image> ().fillAmount);
		}
	}

	[Fact]
	public void TwoLevelsPlayedInARowOpenTheNextInTheListAndRestartAndMenuWork () {
		Start ();
		// Starts from no saved progress: Level1's spot is at (0, 20), and after NextLevel,
		// Level2's spot is at (10, 20) with yaw 90.
		Run ("click Select", "click Level1", "click Next", "wait 1.1", "drive 0 20 0", "wait 5.2", "click NextLevel", "wait 0.04");
		Assert.True (Shown ("Level2"));
		Assert.False (Shown ("levelcompletepopup"));
		Run ("drive 10 20 90", "wait 5.2", "click Restart", "wait 0.04");
		Assert.True (Shown ("Level2") && Shown ("timeandpause"));
		Run ("click Pause", "click Menu", "wait 0.04", "click Select");
		// Two completed levels give 200 coins and open Level3 but not Level4.
		Assert.Equal (200, PlayerPrefs.GetInt ("coins"));
		Assert.True (Find ("Level3").GetComponent<Button> ().enabled);
		Assert.False (Find ("Level4").GetComponent<Button> ().enabled);
	}

	[Fact]
	public void GuideOffSoundAndMoreGames () {
		Play (1, 1);
		Run ("click GuideOff", "click Pause");
		Assert.False (Shown ("guide"));
		var plays = Find ("Buttonsound").GetComponent<AudioSource> ().plays;
		Assert.Contains ("open https://play.google.com/store/apps/developer?id=", Run ("click Sound", "click MoreGames"));
		// Clicking Sound and then MoreGames together adds exactly one play of the button sound.
		Assert.Equal (plays + 1, Find ("Buttonsound").GetComponent<AudioSource> ().plays);
	}
}
