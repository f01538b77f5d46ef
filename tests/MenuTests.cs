/*
 * Checks the main menu of level 0 through the scripted host: ads set up at start, play, the store
 * and mail links, and the exit dialog. The assembly runs tests one at a time, since they all share
 * the static host, prefs and time scale.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	static bool Active(string name) => Program.Find(name).activeSelf;

	[Fact]
	public void M1_PlayOpensThePickerAndTheEndAdShowsOnComingBack()
	{
		// IsBack is static, so it is cleared first; play sets it, and coming back to level 0 then
		// shows the end ad.
		mainmenu.IsBack = false;
		string start = Program.Start();
		Assert.Contains("ad: init banner", start);
		Assert.Contains("ad: load interstitialOnGpEnd", start);
		Assert.Contains("ad: load interstitialOnExit", start);
		Assert.DoesNotContain("ad: show", start);
		Assert.Contains("load level 1", Program.Run("click play"));
		Assert.True(mainmenu.IsBack);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Contains("ad: show interstitialOnGpEnd", Program.Run("level 0"));
	}

	[Fact]
	public void M2_LinksOpenTheStoreAndAFeedbackMail()
	{
		Program.Start();
		Assert.Contains("open url: market://", Program.Run("click moreapps"));
		string mail = Program.Run("click feedback");
		Assert.Contains("open url: mailto:", mail);
		Assert.Contains("subject=Feedback", mail);
	}

	[Fact]
	public void M3_ExitDialogNoYesAndEscape()
	{
		Program.Start();
		Program.Run("click exit");
		Assert.True(Active("dialogexit"));
		Assert.False(Active("feedback") || Active("play") || Active("exit") || Active("moreapps"));
		Program.Run("click no");
		Assert.False(Active("dialogexit"));
		Assert.True(Active("feedback") && Active("play") && Active("moreapps") && Active("exit"));

		Program.Start();
		Program.Run("click exit");
		Assert.Contains("quit", Program.Run("click yes"));

		Program.Start();
		// Escape opens the exit dialog too and shows the exit ad.
		Assert.Contains("ad: show interstitialOnExit", Program.Run("key Escape"));
		Assert.True(Active("dialogexit"));
		Assert.False(Active("feedback") || Active("play") || Active("moreapps"));
	}
}
