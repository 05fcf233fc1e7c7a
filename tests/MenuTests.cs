/*
 * Drives the menu, settings, awards and navigation scenes through Play and Host, then checks saved
 * settings, what is shown and which scene loads. Each test starts a scene afresh with Play.Start,
 * acts by clicks or by running time, and reads the results back from PlayerPrefs, Globals and the
 * shown objects. Delays are checked on both sides of a limit: for example 1.9 s shows nothing yet,
 * and 0.2 s more crosses a two-second wait.
 */
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// On empty prefs the menu saves Music and Sounds as "On" and car 1 as selected, shows Car1 and
	/// signs in once. The second start checks that a saved car 7 is shown in place of car 1.
	/// </summary>
	[Fact]
	public void FirstLaunchTurnsSettingsOnShowsTheSavedCarAndSignsIn()
	{
		Play.Start("MainMenu");
		Assert.Equal("On", PlayerPrefs.GetString("Music"));
		Assert.Equal("On", PlayerPrefs.GetString("Sounds"));
		Assert.Equal(1, PlayerPrefs.GetInt("CarSelected"));
		Assert.True(Play.Shown("Car1"));
		Assert.Equal(1, Play.Logged("sign-in: signed in"));
		Assert.Empty(Host.Errors);

		Play.Start("MainMenu", ("CarSelected", 7));
		Assert.True(Play.Shown("Car7"));
		Assert.False(Play.Shown("Car1"));
	}

	/// <summary>
	/// A saved Music value of "Off" shows the Off sprite and silences the menu music. A Sounds
	/// value that is neither "On" nor "Off" shows no sprite at all. Each Music click flips both the
	/// saved value and the volume, between 0 and 0.6.
	/// </summary>
	[Fact]
	public void SettingsShowAndFlipMusicAndSounds()
	{
		Play.Start("MainMenu", ("Music", "Off"), ("Sounds", "Other"));
		Host.Click("Settings");
		Assert.True(Play.Shown("SettingsPanel"));
		Assert.Equal("Off", Play.Sprite("Music"));
		Assert.Null(Play.Sprite("Sounds"));
		Assert.Equal(0, Play.Volume("MenuMusic"));

		Host.Click("Music");
		Assert.Equal("On", PlayerPrefs.GetString("Music"));
		Assert.Equal("On", Play.Sprite("Music"));
		Assert.Equal(0.6f, Play.Volume("MenuMusic"));
		Host.Click("Music");
		Assert.Equal("Off", Play.Sprite("Music"));
		Assert.Equal(0, Play.Volume("MenuMusic"));

		// Any Sounds value but "On" turns it on; "On" turns it off.
		Host.Click("Sounds");
		Assert.Equal("On", PlayerPrefs.GetString("Sounds"));
		Host.Click("Sounds");
		Assert.Equal("Off", PlayerPrefs.GetString("Sounds"));
		Assert.Equal("Off", Play.Sprite("Sounds"));

		Host.Click("SettingsOff");
		Assert.False(Play.Shown("SettingsPanel"));
	}

	/// <summary>
	/// The music object found on the first menu load must be the only object tagged Music after
	/// going to Awards and back, so a later menu load does not keep a second copy.
	/// </summary>
	[Fact]
	public void MenuMusicIsKeptAcrossLoadsAndASecondCopyRemovesItself()
	{
		Play.Start("MainMenu");
		GameObject music = Play.Find("MenuMusic");
		Host.Click("ToAwards");
		Host.Frames(1);
		Assert.Equal("Awards", Application.loadedLevelName);
		Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("Music"));

		Host.Click("BackToMainMenu");
		Host.Frames(1);
		Assert.Equal(new[] { music }, GameObject.FindGameObjectsWithTag("Music"));

		// The race has no menu music.
		Host.Click("Race");
		// The race loads only after the two-second choice delay, so 2.1 s are run before the
		// check.
		Host.Seconds(2.1);
		Assert.Equal("Race", Application.loadedLevelName);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Music"));
	}

	/// <summary>
	/// Whichever race or car shop choice, button or sign, is clicked first sets the shown car's
	/// animator state, and the second click is ignored. The scene changes between 1.9 s and 2.1 s
	/// after the click.
	/// </summary>
	[Theory]
	[InlineData("Race", "CarShopSign", "ToRace", "Race")]
	[InlineData("CarShop", "RaceSign", "ToCarShop", "CarShop")]
	[InlineData("RaceSign", "CarShop", "ToRace", "Race")]
	[InlineData("CarShopSign", "Race", "ToCarShop", "CarShop")]
	public void AMenuChoicePlaysTheCarsStateThenLoadsItsSceneAndLocksTheOthers(string choice, string other, string state, string scene)
	{
		Play.Start("MainMenu");
		Host.Click(choice);
		Host.Click(other);
		Assert.Equal(state, Play.Find("ShownCar").GetComponent<Animator>().state);
		Host.Seconds(1.9);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Host.Seconds(0.2);
		Assert.Equal(scene, Application.loadedLevelName);
	}

	/// <summary>
	/// With Settings as the event system's selected object, both the race call and the car shop
	/// sign press leave the animator state unset and the menu loaded, even after 2.1 s. Awards, by
	/// contrast, loads within the click itself, with no frame run.
	/// </summary>
	[Fact]
	public void AChoiceWithNoUIButtonSelectedDoesNothingAndAwardsOpensAtOnce()
	{
		Play.Start("MainMenu");
		EventSystem.current.currentSelectedGameObject = Play.Find("Settings");
		Play.Find("MenuManager").GetComponent<MenuManager>().ClickCarRace();
		Play.Find("CarShopSign").GetComponent<ClickCarShop>().OnMouseDown();
		Host.Seconds(2.1);
		Assert.Null(Play.Find("ShownCar").GetComponent<Animator>().state);
		Assert.Equal("MainMenu", Application.loadedLevelName);

		Host.Click("ToAwards");
		Assert.Equal("Awards", Application.loadedLevelName);
	}

	/// <summary>
	/// The Free Coins panel opens and closes in all three scenes. Awards has no Facebook panels.
	/// Closing the Facebook panel brings up the login panel, while closing the login panel on a
	/// fresh start leaves both panels hidden.
	/// </summary>
	[Theory]
	[InlineData("MainMenu")]
	[InlineData("CarShop")]
	[InlineData("Awards")]
	public void FreeCoinsAndFacebookPanelsOpenAndClose(string scene)
	{
		Play.Start(scene);
		Host.Click("FreeCoins");
		Assert.True(Play.Shown("FreeCoinsPanel"));
		Host.Click("FreeCoinsClose");
		Assert.False(Play.Shown("FreeCoinsPanel"));
		if (scene == "Awards")
			return;

		Host.Click("FacebookPanelClose");
		Assert.False(Play.Find("FaceBookPanel").activeSelf);
		Assert.True(Play.Find("FaceBookLoginPanel").activeSelf);
		Play.Start(scene);
		Host.Click("FacebookLoginPanelClose");
		Assert.False(Play.Find("FaceBookPanel").activeSelf);
		Assert.False(Play.Find("FaceBookLoginPanel").activeSelf);
	}

	/// <summary>
	/// The "150 Coins Added" text is cleared 2 s after it appears, and any other status text stays.
	/// </summary>
	[Fact]
	public void TheCoinsAddedMessageClearsAfterTwoSecondsAndOthersStay()
	{
		Play.Start("MainMenu");
		Text status = Play.Find("Status").GetComponent<Text>();
		status.text = "150 Coins Added";
		Host.Seconds(1.9);
		Assert.Equal("150 Coins Added", status.text);
		Host.Seconds(0.2);
		Assert.Equal("", status.text);

		// Clears started while the message showed run out two seconds after it goes.
		Host.Seconds(2);
		status.text = "Signed in";
		Host.Seconds(3);
		Assert.Equal("Signed in", status.text);
	}

	/// <summary>
	/// Only a saved value of exactly 1 counts as earned: Award5 saved as 2 still shows the Locked
	/// sprite. An earned award's description is worded as done and an unearned one as a goal. The
	/// text stays for 178 frames and is gone on the 179th.
	/// </summary>
	[Fact]
	public void AwardsShowEarnedBadgesExplainOnClickAndClear()
	{
		Play.Start("Awards", ("Award2", 1), ("Award5", 2));
		Assert.Equal("Award2", Play.Sprite("AwardClick2"));
		Assert.Equal("Locked", Play.Sprite("AwardClick1"));
		Assert.Equal("Locked", Play.Sprite("AwardClick5"));

		Host.Click("AwardClick2");
		Assert.Equal("Lasted for 1 minute in a run", Play.Text("AwardHow"));
		Host.Click("AwardClick8");
		Assert.Equal("Get 800 coins with the Forklift", Play.Text("AwardHow"));
		Host.Frames(178);
		Assert.NotEmpty(Play.Text("AwardHow"));
		Host.Frames(1);
		Assert.Empty(Play.Text("AwardHow"));

		// ClearPref sets all eight awards back to 0, so award 2's description turns into a goal
		// again.
		Host.Click("ClearPref");
		Host.Click("AwardClick2");
		Assert.Equal("Last 1 minute in a run", Play.Text("AwardHow"));
		for (int i = 1; i <= 8; i++)
			Assert.Equal(0, PlayerPrefs.GetInt("Award" + i));
	}

	/// <summary>
	/// Every leaving button sets Lane back to 3 and Crashed, Water and LevelCoins to 0 before the
	/// next scene runs.
	/// </summary>
	[Theory]
	[InlineData("Awards", "BackToMainMenu", "MainMenu")]
	[InlineData("Awards", "BackToRace", "Race")]
	[InlineData("CarShop", "BackToMainMenu", "MainMenu")]
	[InlineData("CarShop", "BackToRace", "Race")]
	[InlineData("MainMenu", "ToAwards", "Awards")]
	[InlineData("Race", "RestartTrack", "Race")]
	[InlineData("Race", "BackToMainMenu", "MainMenu")]
	[InlineData("Race", "ToCarShop", "CarShop")]
	[InlineData("Race", "ToAwards", "Awards")]
	public void LeavingResetsTheRunGlobalsAndLoadsTheScene(string scene, string button, string next)
	{
		Play.Start(scene, ("CarSelected", 1));
		if (scene == "Race")
		{
			// In the race these buttons sit on the game over panel, so a crash is forced and 3.1 s
			// are run for the panel to appear.
			Globals.Crashed = 1;
			Host.Seconds(3.1);
		}
		(Globals.OnFloor, Globals.Lane, Globals.Crashed, Globals.Water, Globals.LevelCoins) = (0, 5, 1, 1, 40);
		// Host.Click returns whether the named button was found and clicked.
		Assert.True(Host.Click(button));
		Assert.Equal(next, Application.loadedLevelName);
		Assert.Equal((3, 0, 0, 0), (Globals.Lane, Globals.Crashed, Globals.Water, Globals.LevelCoins));
		// In the race the car's height is measured again in the frame of the click.
		if (scene != "Race")
			Assert.Equal(1, Globals.OnFloor);
	}
}
