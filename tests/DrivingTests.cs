/*
 * Drives the car of level 2 through the scripted host and checks what its scripts set: wheel
 * torques, pedal tilt, engine pitch, sprites, sounds and cameras. Each test resets with
 * Program.Start and runs any setup lines before the level loads, so prefs and platform are in
 * place when the level's scripts start. Sounds, animations and ads are checked in the text that
 * Program.Run returns, as the stubs print it.
 */
using UnityEngine;
using Xunit;

public class DrivingTests
{
	static GameObject O(string name) => Program.Find(name);
	static WheelCollider W(string corner) => O("wheel" + corner).GetComponent<WheelCollider>();
	static Sprite SpriteOf(string name) => O(name).GetComponent<SpriteRenderer>().sprite;
	static float Pitch => O("car").GetComponent<CarController>().carIdle_audio.pitch;

	static void Level(params string[] lines)
	{
		Program.Start();
		foreach (string l in lines) Program.Run(l);
		Program.Run("level 2");
	}

	/// <summary>
	/// Vectors within 0.01 of each other count as equal, which absorbs float error from camera
	/// projections.
	/// </summary>
	static void Near(Vector3 a, Vector3 b) => Assert.True((a - b).magnitude < 0.01f, a + " is not " + b);

	[Fact]
	public void D1_MouseGasGearAndBrake()
	{
		// Default is rear-wheel drive: 600 on the rear wheels, none on the front, and the gas pad
		// tilted 30 degrees. Engine pitch climbs while gas is held, from about 1.26 after 0.5 s to
		// about 1.41 after 1.5 s, and falls once released.
		Level();
		Program.Run("hold gas");
		Program.Run("wait 0.5");
		Assert.Equal(600, W("RL").motorTorque);
		Assert.Equal(600, W("RR").motorTorque);
		Assert.Equal(0, W("FL").motorTorque);
		Assert.Equal(30, O("gas").transform.localRotation.eulerAngles.x, 1);
		Assert.InRange(Pitch, 1.25f, 1.27f);
		Program.Run("wait 1");
		Assert.InRange(Pitch, 1.4f, 1.42f);
		Program.Run("release");
		Assert.Equal(0, W("RL").motorTorque);
		Assert.True(Pitch < 1.4f);

		// The gear toggles to reverse, which negates the same 600 of torque.
		Program.Run("click gear");
		Assert.Equal("gearReverse", SpriteOf("gear").name);
		Program.Run("hold gas");
		Assert.Equal(-600, W("RR").motorTorque);
		Program.Run("release");

		// Braking puts 50 on all four wheels and tilts the brake pad; release clears it.
		Program.Run("hold brake");
		foreach (string c in new[] { "FL", "FR", "RL", "RR" }) Assert.Equal(50, W(c).brakeTorque);
		Assert.Equal(0, W("RL").motorTorque);
		Assert.Equal(30, O("brake").transform.localRotation.eulerAngles.x, 1);
		Program.Run("release");
		Assert.Equal(0, W("FL").brakeTorque);
	}

	[Fact]
	public void D2_TouchDriving()
	{
		// On Android the pads answer touches instead of the mouse, and lift ends the touch. Each
		// touch on the joystick flips it between reverse and forward.
		Level("platform Android");
		Program.Run("touch gas");
		Program.Run("wait 0.1");
		Assert.Equal(600, W("RL").motorTorque);
		Program.Run("lift");
		Assert.Equal(0, W("RL").motorTorque);
		Program.Run("touch brake");
		Assert.Equal(50, W("RR").brakeTorque);
		Program.Run("lift");
		Program.Run("touch gear");
		Assert.Equal("gearReverse", SpriteOf("gear").name);
		Program.Run("touch joystick");
		Assert.Equal("joyReverse", SpriteOf("joystick").name);
		Program.Run("touch joystick");
		Assert.Equal("joyForward", SpriteOf("joystick").name);
		Assert.Contains("sound: car plays hornSound", Program.Run("touch horn"));
	}

	[Fact]
	public void D3_HornSirenAndInsideCamera()
	{
		Level();
		Assert.Contains("sound: car plays hornSound", Program.Run("click horn"));
		// The water button toggles a looped waterfall sound and swaps its sprite between s1 and
		// s2.
		Assert.Contains("sound: car plays waterfallSound looped", Program.Run("click water"));
		Assert.Equal("s1", SpriteOf("water").name);
		Assert.Contains("sound: car stops", Program.Run("click water"));
		Assert.Equal("s2", SpriteOf("water").name);
		Program.Run("click camera");
		Assert.True(O("insidecamera").activeSelf);
		Program.Run("click camera");
		Assert.False(O("insidecamera").activeSelf);
	}

	[Fact]
	public void D4_PadsPinnedToTheRightAndFourWheelDrive()
	{
		Level("pref fourwheeldrive 1");
		Camera hud = O("hudcamera").GetComponent<Camera>();
		// Pads keep a fixed distance from the right edge, Screen.width minus Utils.getX of 70 or
		// 180, at heights of 96 and 192 px and depth 1010 in the HUD camera.
		Near(hud.WorldToScreenPoint(O("gas").transform.position), new Vector3(Screen.width - Utils.getX(70), 96, 1010));
		Near(hud.WorldToScreenPoint(O("gear").transform.position), new Vector3(Screen.width - Utils.getX(70), 192, 1010));
		Near(hud.WorldToScreenPoint(O("brake").transform.position), new Vector3(Screen.width - Utils.getX(180), 96, 1010));
		// With fourwheeldrive set, the front wheels get the 600 too; braking while gas is held
		// zeroes their motor torque.
		Program.Run("hold gas");
		Assert.Equal(600, W("FL").motorTorque);
		Assert.Equal(600, W("FR").motorTorque);
		Program.Run("hold brake");
		Assert.Equal(50, W("FL").brakeTorque);
		Assert.Equal(0, W("FL").motorTorque);
		Assert.Equal(0, W("FR").motorTorque);
	}

	[Fact]
	public void D5_CameraSwitchButton()
	{
		Level();
		Sprite first = SpriteOf("camswitch");
		// The switch plays its clip and toggles the inside camera, and a second click restores the
		// very same sprite object.
		Assert.Contains("sound: camswitch plays clip", Program.Run("click camswitch"));
		Assert.True(O("insidecamera").activeSelf);
		Assert.Equal("cam2", SpriteOf("camswitch").name);
		Program.Run("click camswitch");
		Assert.False(O("insidecamera").activeSelf);
		Assert.Same(first, SpriteOf("camswitch"));
		Program.Run("call camswitch CameraEnableDisable true");
		Assert.True(O("insidecamera").activeSelf);
		Program.Run("call camswitch CameraEnableDisable false");
		Assert.False(O("insidecamera").activeSelf);
	}

	[Fact]
	public void D6_CallsFromOtherScripts()
	{
		Level();
		// Pause true clamps 900 of brake on every wheel and gas has no effect; Level() then resets
		// everything for the second half.
		Program.Run("call car Pause true");
		foreach (string c in new[] { "FL", "FR", "RL", "RR" }) Assert.Equal(900, W(c).brakeTorque);
		Program.Run("hold gas");
		Assert.Equal(0, W("RL").motorTorque);

		Level();
		Program.Run("call car isGameStarted false");
		Program.Run("hold gas");
		Assert.Equal(0, W("RL").motorTorque);
		Assert.Contains("sound: car stops", Program.Run("call car SoundStop"));
		Assert.Contains("sound: car stops", Program.Run("call car stopAllSounds"));
		Assert.Contains("car breaks", Program.Run("call car ApplyBreaks"));
		Program.Run("release");
		Program.Run("click gear");
		// Default puts the gear back to forward after the click set reverse.
		Program.Run("call car Default");
		Assert.Equal("gearForward", SpriteOf("gear").name);
	}

	[Fact]
	public void D7_FollowCameraArrowMarkerAndSpinner()
	{
		Level();
		Vector3 marker = O("DelItSelf").transform.position;
		Quaternion truck = O("truck1").transform.rotation;
		// A car at (5, 0.5, 8) puts the follow camera at (5, 5.5, -2), an offset of (0, 5, -10),
		// facing the car; arrow1 points straight down and the marker sits 0.1 above its start.
		Program.Run("move car 5 0.5 8");
		Near(O("maincamera").transform.position, new Vector3(5, 5.5f, -2));
		Near(O("maincamera").transform.forward, (O("car").transform.position - O("maincamera").transform.position).normalized);
		Near(O("arrow1").transform.forward, Vector3.down);
		Assert.Equal(marker.y + 0.1f, O("DelItSelf").transform.position.y, 3);
		Assert.NotEqual(truck, O("truck1").transform.rotation);
	}
}
