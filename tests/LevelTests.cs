/*
 * Plays several levels through the scripted host and checks parking, completion rewards, the
 * civilian, the countdown and the pause and end dialogs of GameDialogs. Frozen is the common end
 * state: time scale 0 with the driving pads hidden.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	static GameObject O(string name) => Program.Find(name);
	static bool Active(string name) => O(name).activeSelf;
	static GameDialogs Dialogs => O("maincamera").GetComponent<GameDialogs>();

	static void Level(int n, params string[] lines)
	{
		Program.Start();
		foreach (string l in lines) Program.Run(l);
		Program.Run("level " + n);
	}

	static void Frozen()
	{
		Assert.Equal(0, Time.timeScale);
		Assert.False(Active("gas") || Active("brake") || Active("gear"));
	}

	// Onto parking2, and the 2 s that follow.
	static void Park(int level, params string[] prefs)
	{
		Level(level, prefs);
		Program.Run("move car 20 0.5 30");
		Program.Run("wait 2");
	}

	[Fact]
	public void L1_FirstSpotThenSecondCompletesTheLevel()
	{
		Level(2);
		Program.Run("click gear");
		// The first spot at (0, 0.5, 30) snaps the car to z 36 with parkingRef's rotation and
		// makes it kinematic. It then brings on the second truck, its arrow and its spot, and aims
		// the camera at that truck. The gear returns to forward although it was clicked to
		// reverse.
		Program.Run("move car 0 0.5 30");
		Transform car = O("car").transform;
		Assert.False(Active("parking") || Active("arrow1"));
		Assert.True(Active("arrow2") && Active("parking22") && Active("truck2"));
		Assert.True(car.rigidbody.isKinematic);
		Assert.False(O("truck2").rigidbody.isKinematic);
		Assert.Equal(new Vector3(0, 0.5f, 36), car.position);
		Assert.Equal(O("parkingRef").transform.rotation, car.rotation);
		Assert.False(O("truck1").GetComponent<Rotation>().enabled);
		Assert.Same(O("truck2").transform, O("maincamera").GetComponent<SmoothFollow>().target);
		Assert.Equal("gearForward", O("gear").GetComponent<SpriteRenderer>().sprite.name);

		// The second spot also snaps the car to z 36. Success waits 2 s, then plays the complete
		// sound, shows the ad and sets LevelOpen to 2.
		Program.Run("move car 20 0.5 30");
		Assert.Equal(new Vector3(20, 0.5f, 36), car.position);
		Assert.False(Active("carcontrols") || Active("arrow2") || Active("parking2"));
		Assert.False(Active("success"));
		string s = Program.Run("wait 2");
		Assert.Contains("sound: car plays completeSound", s);
		Assert.Contains("ad: show interstitialOnGpEnd", s);
		Assert.True(Active("success") && Active("allBG"));
		Assert.False(Active("pause"));
		Frozen();
		Assert.Equal(2, PlayerPrefs.GetInt("LevelOpen"));

		Level(2);
		Program.Run("move car 60 0.5 30");
		Assert.Equal(new Vector3(60, 0.5f, 36), O("car").transform.position);
		Program.Run("wait 2");
		Assert.True(Active("success"));

		Level(2);
		Program.Run("move car -40 0.5 0");
		Assert.Equal(0, O("car").rigidbody.drag);
		// At (40, 0.5, 30) the car is not moved, yet the level still completes.
		Program.Run("move car 40 0.5 30");
		Program.Run("wait 2");
		Assert.Equal(new Vector3(40, 0.5f, 30), O("car").transform.position);
		Assert.True(Active("success"));
	}

	[Fact]
	public void L1_CashIsRaisedToTheLevelsFloorAndLevelOpenNeverFalls()
	{
		// Level 5 raises 500 cash to 3000 and LevelOpen from 4 to 5; level 3 keeps 9000 cash and
		// leaves LevelOpen at 4.
		Park(5, "pref Cash 500", "pref LevelOpen 4");
		Assert.Equal(3000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(5, PlayerPrefs.GetInt("LevelOpen"));
		Park(3, "pref Cash 9000", "pref LevelOpen 4");
		Assert.Equal(9000, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(4, PlayerPrefs.GetInt("LevelOpen"));
	}

	[Fact]
	public void L2_TwoVehicleLevelsBringTheHelicopterFirst()
	{
		// In level 6 the first parking brings the helicopter instead of success, with time still
		// running; the car's second spot at (40, 0.5, 30) then completes the level.
		Park(6);
		Assert.True(Active("newhali") && Active("halicontrols"));
		Assert.False(Active("oldhali") || Active("carcontrols") || Active("success"));
		Assert.False(O("car").GetComponent<Rotation>().enabled);
		Assert.Same(O("newhali").transform, O("maincamera").GetComponent<SmoothFollow>().target);
		Assert.Equal(1, Time.timeScale);
		Program.Run("move car 40 0.5 30");
		Program.Run("wait 2");
		Assert.True(Active("success"));
	}

	[Fact]
	public void L3_HittingTheCivilianFailsTheLevel()
	{
		Level(2);
		Vector3 at = O("civilian").transform.position;
		// Hitting the civilian plays its Death animation, makes the car kinematic and stops the
		// civilian in place; the level fails 2 s later.
		string s = Program.Run("move car " + at.x + " 0.5 " + at.z);
		Assert.Contains("animation: civilian plays Death", s);
		Assert.True(O("car").rigidbody.isKinematic);
		at = O("civilian").transform.position;
		s = Program.Run("wait 2");
		Assert.Equal(at, O("civilian").transform.position);
		Assert.Contains("ad: show interstitialOnGpEnd", s);
		Assert.True(Active("failed") && Active("allBG"));
		Assert.False(Active("playerControl"));
		Frozen();
	}

	[Fact]
	public void L4_CountdownStopsWhilePausedAndTimesUpOnce()
	{
		Level(2);
		// After 3 s the clock reads 96/100, and it holds through 2 s of pause.
		Program.Run("wait 3");
		Assert.Equal("96/100", O("time").GetComponent<TextMesh>().text);
		Program.Run("click pause");
		Program.Run("wait 2");
		Assert.Equal("96/100", O("time").GetComponent<TextMesh>().text);
		Program.Run("call maincamera Btn_Resume");
		// Cutting the limit to 0.05 s ends the level within the next second with one ad, and the
		// second after that shows none.
		O("maincamera").GetComponent<TimeController>().timeToCompleteLevel = 0.05f;
		Assert.Contains("ad: show interstitialOnGpEnd", Program.Run("wait 1"));
		Assert.DoesNotContain("ad: show", Program.Run("wait 1"));
		Assert.True(Active("timesup") && Active("allBG") && TimeController.isTimeOver);
		Assert.False(Active("playerControl") || Active("carcontrols"));
		Frozen();

		// Level 6 allows 180 s and level 21 allows 120.
		Level(6);
		Assert.EndsWith("/180", O("time").GetComponent<TextMesh>().text);
		Level(21);
		Assert.EndsWith("/120", O("time").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void L5_PauseResumeAndDialogButtons()
	{
		Level(2);
		// Pausing shows the banner ad and freezes the game; resuming restores time scale 1 and
		// listener volume 1.
		Assert.Contains("ad: show banner", Program.Run("click pause"));
		Assert.True(Active("paused") && Active("allBG"));
		Assert.False(Active("playerControl"));
		Frozen();
		AudioListener.volume = 0;
		Program.Run("call maincamera Btn_Resume");
		Assert.False(Active("paused") || Active("playerControl") || Active("allBG"));
		Assert.True(Active("gas") && Active("brake") && Active("gear"));
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(1, AudioListener.volume);

		Program.Run("click pause");
		// With MyCurrentPlayer 1, resume shows playerControl rather than the car pads.
		Program.Run("pref MyCurrentPlayer 1");
		Program.Run("call maincamera Btn_Resume");
		Assert.True(Active("playerControl"));
		Assert.False(Active("gas"));

		Program.Run("call maincamera Dia_GameOver");
		Assert.True(Active("gameover") && Active("allBG"));
		// A direct Btn_Restart shows the loading panel; through call it also shows the ad and
		// loads level 2. Btn_Next loads 3, and Btn_Main loads 0 and resets time scale to 1.
		Dialogs.Btn_Restart();
		Assert.True(Active("loading"));
		string s = Program.Run("call maincamera Btn_Restart");
		Assert.Contains("ad: show interstitialOnGpEnd", s);
		Assert.Contains("load level 2", s);
		Assert.Contains("load level 3", Program.Run("call maincamera Btn_Next"));
		Assert.Equal(3, Application.loadedLevel);
		Time.timeScale = 0;
		Program.Run("call maincamera Btn_Main");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}
}
