/*
 * Checks the truck picker of level 1: browsing, prices, buying with saved cash, select and escape,
 * and how the pick tints the truck in level 2.
 */
using UnityEngine;
using Xunit;

public class PickerTests
{
	static GameObject O(string name) => Program.Find(name);
	static string Text(string name) => O(name).GetComponent<TextMesh>().text;

	static void Picker(params string[] lines)
	{
		Program.Start();
		foreach (string l in lines) Program.Run(l);
		Program.Run("level 1");
	}

	[Fact]
	public void P1_BrowseBetweenTheTwoTrucks()
	{
		// The yellow truck is free, and two left clicks reach the red one at 5000. After a buy
		// that 300 cash cannot cover, moving right leaves neither the cash dialog nor the buy
		// button showing.
		Picker("pref Cash 300");
		Assert.Equal("300$", Text("cash"));
		Assert.Equal("0$", Text("price"));
		Assert.True(O("yellow").activeSelf && O("yelowbusbar").activeSelf);
		Assert.False(O("red").activeSelf || O("whitebusbar").activeSelf || O("buy").activeSelf);
		Program.Run("click left");
		Program.Run("click left");
		Assert.Equal("5000$", Text("price"));
		Assert.True(O("red").activeSelf && O("whitebusbar").activeSelf && O("buy").activeSelf);
		Assert.False(O("yellow").activeSelf || O("yelowbusbar").activeSelf);
		Program.Run("click buy");
		Program.Run("click right");
		Assert.Equal("0$", Text("price"));
		Assert.False(O("cashdialog").activeSelf || O("buy").activeSelf);
		Assert.True(O("yellow").activeSelf);
	}

	[Fact]
	public void P2_BuyingTheRedTruckTakesItsPriceOnce()
	{
		Picker("pref Cash 7200");
		Program.Run("click left");
		// 7200 less 5000 gives 2200, and the second buy charges nothing more.
		Program.Run("click buy");
		Program.Run("click buy");
		Assert.Equal("2200$", Text("cash"));
		Assert.Equal(2200, PlayerPrefs.GetInt("Cash"));
		Assert.Equal(1, PlayerPrefs.GetInt("redtruckstatus"));
	}

	[Fact]
	public void P2_TooLittleCashShowsTheDialog()
	{
		Picker("pref Cash 100");
		// Buying the free yellow truck does nothing; on the red one with 100 cash the dialog opens
		// and the cash stays.
		Program.Run("click buy");
		Assert.False(O("cashdialog").activeSelf);
		Program.Run("click left");
		Program.Run("click buy");
		Assert.True(O("cashdialog").activeSelf);
		Assert.Equal("100$", Text("cash"));
		Assert.Equal(0, PlayerPrefs.GetInt("redtruckstatus"));
		Program.Run("click okbutton");
		Assert.False(O("cashdialog").activeSelf);
	}

	[Fact]
	public void P3_SelectEscapeAndReturn()
	{
		Picker();
		// choice starts at 1. Off Android, Escape loads nothing, and Return sets material 44 to
		// mat2.
		Assert.Equal(1, PlayerPrefs.GetInt("choice"));
		Assert.DoesNotContain("load level", Program.Run("key Escape"));
		Program.Run("key Return");
		excavatorselectionscript s = O("picker").GetComponent<excavatorselectionscript>();
		Assert.Same(s.mat2, s.materials[44]);
		Assert.Contains("load level 2", Program.Run("click select"));

		Picker("platform Android");
		// On Android, Escape goes to level 0, and loading the picker again asks Java for the exit
		// dialog.
		Assert.Contains("load level 0", Program.Run("key Escape"));
		Assert.Contains("android: com.unity.exitdialog.MainActivity.CreateExitDialog", Program.Run("level 1"));
	}

	[Fact]
	public void P4_TheLevelTintsThePickedTruck()
	{
		Picker();
		// Right picks a truck drawn grey in level 2, with shift holding the same material array;
		// left gives white.
		Program.Run("click right");
		Program.Run("level 2");
		Material[] m = O("t").GetComponent<Renderer>().materials;
		Assert.Equal(Color.grey, m[0].color);
		Assert.Equal(m, O("shift").GetComponent<shift>().materials);

		Picker();
		Program.Run("click left");
		Program.Run("level 2");
		Assert.Equal(Color.white, O("t").GetComponent<Renderer>().materials[0].color);
	}
}
