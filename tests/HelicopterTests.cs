/*
 * Plays the helicopter part of level 6 and the enemy gunner of level 2 through the scripted host,
 * checking landings, crashes, fail screens, lives and spinning parts. Flying is the shared start,
 * and Failed checks the common fail state: the end ad, the failed panel and frozen time.
 */
using UnityEngine;
using Xunit;

public class HelicopterTests
{
	static GameObject O(string name) => Program.Find(name);
	static bool Active(string name) => O(name).activeSelf;
	static bool Spinning(string name) => O(name).GetComponent<Rotation>().enabled;

	// Level 6 up to the helicopter's part.
	static void Flying()
	{
		Program.Start();
		Program.Run("level 6");
		// Parking the car on the spot at (20, 0.5, 30) and waiting 2.1 s brings the helicopter in.
		Program.Run("move car 20 0.5 30");
		Program.Run("wait 2.1");
		Assert.True(Active("newhali"));
	}

	static void Failed(string output)
	{
		Assert.Contains("ad: show interstitialOnGpEnd", output);
		Assert.True(Active("failed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void H1_LandingOnThePadBringsTheTruckBack()
	{
		Flying();
		// Landing on the pad at (100, 4, -100) turns off the base's collider; the fans spin on
		// until the complete sound 2 s later, and then the car controls return and the camera
		// follows Dummyobject.
		Program.Run("move newhali 100 4 -100");
		Assert.False(O("finalbase").GetComponent<BoxCollider>().enabled);
		Assert.True(Spinning("ffan"));
		Assert.Contains("sound: maincamera plays levelCompleteSound", Program.Run("wait 2"));
		Assert.False(Spinning("ffan") || Spinning("bfan"));
		Assert.False(Active("newhali") || Active("halicontrols"));
		Assert.True(Active("carcontrols") && Active("gas") && Active("brake") && Active("gear") && Active("Dummyobject"));
		Assert.Same(O("Dummyobject").transform, O("maincamera").GetComponent<SmoothFollow>().target);
		Program.Run("move car 40 0.5 30");
		Program.Run("wait 2");
		Assert.True(Active("success"));

		// Here time runs out before the landing completes, and a later levelComplete call plays
		// nothing and leaves the helicopter and the times-up panel up.
		Flying();
		Program.Run("move newhali 100 4 -100");
		O("maincamera").GetComponent<TimeController>().timeToCompleteLevel = 0;
		Program.Run("wait 0.1");
		Assert.True(Active("timesup"));
		Assert.DoesNotContain("levelCompleteSound", Program.Run("call newhali levelComplete"));
		Assert.True(Active("newhali") && Active("timesup"));
	}

	[Fact]
	public void H2_TheObstacleFailsFromTheSideAndFromAbove()
	{
		Flying();
		// Return only plays the fail sound; it does not fail the level.
		Assert.Equal("sound: newhali plays levelfailSound\n", Program.Run("key Return").Replace("\r", ""));
		Assert.False(Active("failed"));
		// Hitting the obstacle from the side puts the explosion at the exact hit point, mutes the
		// listener and stops the fans, and the fail sound does not repeat afterwards.
		string s = Program.Run("move newhali -91 2 -100");
		Assert.Contains("sound: newhali plays levelfailSound", s);
		Assert.Equal(new Vector3(-91, 2, -100), O("explosion_Prefab(Clone)").transform.position);
		Assert.False(Spinning("ffan") || Spinning("bfan"));
		Assert.Equal(0, AudioListener.volume);
		Failed(s);
		Assert.DoesNotContain("levelfailSound", Program.Run("wait 0.1"));

		Flying();
		Failed(Program.Run("move newhali -100 13 -100"));
	}

	[Fact]
	public void H3_TouchingABoxCrashesButTheBaseDoesNot()
	{
		Flying();
		// Over the base at (200, 1, -100) nothing is printed; a box at (-100, 2, -100) explodes at
		// once, but the failed panel waits about 1 s.
		Assert.Equal("", Program.Run("move newhali 200 1 -100").Trim());
		Program.Run("wait 1.1");
		Assert.False(Active("failed"));
		string s = Program.Run("move newhali -100 2 -100");
		Assert.Contains("SendMessage dis has no receiver!", s);
		Assert.True(O("explosion_Prefab(Clone)"));
		Assert.False(Active("failed"));
		Program.Run("wait 1");
		Assert.True(Active("failed"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void H4_TheEnemyFiresInRangeUntilTheLivesAreSpent()
	{
		Program.Start();
		Program.Run("level 2");
		Assert.DoesNotContain("fire enemy", Program.Run("wait 1"));
		// With the enemy moved to (500, 0.5, 300) it fires, turns to face -x and leaves an impact
		// at (300, 0.5, 300).
		string s = Program.Run("move enemy 500 0.5 300");
		Assert.Contains("fire enemy", s);
		Assert.Contains("sound: gun plays shot", s);
		Assert.True(O("gun").GetComponent<ParticleEmitter>().emit);
		Assert.True(O("bullet_Impact_Prefab(Clone)"));
		Assert.Equal(new Vector3(300, 0.5f, 300), O("bullet_Impact_Prefab(Clone)").transform.position);
		Assert.True((O("enemy").transform.forward - Vector3.left).magnitude < 0.01f);
		// About one shot a second: 11 more in 11.9 s. Life5 goes just after 12 s and life4 12 s
		// later, and 37 s more spends the rest and fails the level.
		Assert.Equal(11, Program.Run("wait 11.9").Split("fire enemy").Length - 1);
		Assert.True(Active("life5"));
		Program.Run("wait 0.1");
		Assert.False(Active("life5"));
		Assert.True(Active("life4"));
		Program.Run("wait 12");
		Assert.False(Active("life4"));
		Failed(Program.Run("wait 37"));
		Assert.Equal("levelfailSound", O("player").audio.clip.name);
		Assert.False(Spinning("mainrotator") || Spinning("backrotator"));
	}

	[Fact]
	public void H5_SpinnersTurnOnlyWhileEnabled()
	{
		Flying();
		Quaternion fan = O("ffan").transform.rotation, rotator = O("mainrotator").transform.rotation;
		Program.Run("wait 0.1");
		Assert.NotEqual(fan, O("ffan").transform.rotation);
		Assert.NotEqual(rotator, O("mainrotator").transform.rotation);
		O("ffan").GetComponent<fanrotation>().enabled = false;
		O("mainrotator").GetComponent<rotationexcavator>().enabled = false;
		fan = O("ffan").transform.rotation;
		rotator = O("mainrotator").transform.rotation;
		Program.Run("wait 0.1");
		Assert.Equal(fan, O("ffan").transform.rotation);
		Assert.Equal(rotator, O("mainrotator").transform.rotation);
	}
}
