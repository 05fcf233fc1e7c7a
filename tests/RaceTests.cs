/*
 * Runs the race scene and checks road spawning, the clock, lane changes, coins, crashes, water,
 * awards, ads and sound volumes. Most tests save car 1 and call StopTheCar so that spawning and
 * timing can be checked without the car driving ahead. State is forced through Globals and
 * PlayerPrefs between frames. Play.Until runs frames until the game reaches a wanted state, such
 * as the first coin or a crash.
 */
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// The game over message is one of CrashMessages after a crash and one of WaterMessages after a
	/// fall into water.
	/// </summary>
	static readonly string[] CrashMessages = { "Crashed and Burned", "Car Totalled", "Blown to Smithereens", "Completely Wrecked" };
	static readonly string[] WaterMessages = { "Splashed it", "into the drink", "sunked to the depths", "wet wet wet" };

	static GameObject Car => GameObject.FindGameObjectWithTag("Player");

	static void StopTheCar() => Car.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);

	/// <summary>
	/// Each road piece is found by its KillSection object, and the piece's z is read from that
	/// object's parent.
	/// </summary>
	static float[] Pieces() => Host.Shown.Where(o => o.GetComponent<KillSection>() != null)
		.Select(o => o.transform.parent.position.z).ToArray();

	/// <summary>
	/// With the car stopped, the first piece lies at z 10. The second comes at 1.5 s, not yet at
	/// 1.45 s, and the third by 3.05 s, each 68.9 further on: 10, 78.9, 147.8. After a crash no
	/// piece is added.
	/// </summary>
	[Fact]
	public void RoadIsLaidWhereTheSpawnerStandsThenEveryOneAndAHalfSecondsUntilACrash()
	{
		Play.Start("Race", ("CarSelected", 1));
		StopTheCar();
		Assert.Equal(new[] { 10f }, Pieces());
		Host.Seconds(1.45);
		Assert.Single(Pieces());
		Host.Seconds(1.6);
		Assert.Equal(new[] { 10, 78.9, 147.8 }, Pieces().Select(z => System.Math.Round(z, 1)));

		Globals.Crashed = 1;
		Host.Seconds(3);
		Assert.Equal(3, Pieces().Length);
	}

	/// <summary>
	/// EndTime is set before the start to check that the race clears it. With car 7 saved, the only
	/// Player object is RaceCar7, and it passes z 10 within half a second.
	/// </summary>
	[Fact]
	public void TheSavedCarDrivesAndEndTimeIsCleared()
	{
		Globals.EndTime = 250;
		Play.Start("Race", ("CarSelected", 7));
		Assert.Equal("RaceCar7", Car.name);
		Assert.Single(GameObject.FindGameObjectsWithTag("Player"));
		Assert.Equal(0, Globals.EndTime);
		Host.Seconds(0.5);
		Assert.True(Car.transform.position.z > 10);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheClockCountsMinutesAndSeconds()
	{
		Play.Start("Race", ("CarSelected", 1));
		StopTheCar();
		Assert.Equal("00:00", Play.Text("TimeText"));
		Host.Seconds(1.05);
		Assert.Equal("00:01", Play.Text("TimeText"));
		Host.Seconds(59);
		Assert.Equal("01:00", Play.Text("TimeText"));
		Host.Seconds(5);
		Assert.Equal("01:05", Play.Text("TimeText"));
	}

	/// <summary>
	/// Each move changes x by 4, so x = 4 × lane − 17: lane 1 is −13, lane 3 is −5 and lane 5 is 3.
	/// Moves past lane 1 or 5 are ignored and play no sound. Three lefts from lane 3 make two moves
	/// and five rights from lane 1 make four, so six sounds in all.
	/// </summary>
	[Fact]
	public void ArrowsAndTapsMoveTheCarOneLaneWithinLanesOneToFive()
	{
		Play.Start("Race", ("CarSelected", 1));
		StopTheCar();
		Host.Key(KeyCode.LeftArrow);
		Assert.Equal((2, -9f), (Globals.Lane, Car.transform.position.x));
		Assert.Equal(1, Play.Logged("sound: CarController"));
		Host.Key(KeyCode.LeftArrow);
		Host.Key(KeyCode.LeftArrow);
		Assert.Equal((1, -13f), (Globals.Lane, Car.transform.position.x));
		for (int i = 0; i < 5; i++)
			Host.Key(KeyCode.RightArrow);
		Assert.Equal((5, 3f), (Globals.Lane, Car.transform.position.x));
		Assert.Equal(6, Play.Logged("sound: CarController"));

		Play.Tap(100);
		Assert.Equal((4, -1f), (Globals.Lane, Car.transform.position.x));
		// From lane 4 a left tap and then a right tap cancel out, leaving lane 4.
		Play.Tap(100);
		Play.Tap(700);
		Assert.Equal((4, -1f), (Globals.Lane, Car.transform.position.x));
		Host.Key(KeyCode.LeftArrow);
		Assert.Equal((3, -5f), (Globals.Lane, Car.transform.position.x));
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Cars 1, 7 and 13 earn 1, 3 and 5 per coin, and the coin is removed. The pick-up sound plays
	/// only with Sounds "On".
	/// </summary>
	[Theory]
	[InlineData(1, "On", 1)]
	[InlineData(7, "Off", 3)]
	[InlineData(13, "On", 5)]
	public void ACoinAddsTheCarsMultiplierAndGoes(int car, string sounds, int multiplier)
	{
		Play.Start("Race", ("CarSelected", car), ("Sounds", sounds));
		int coins = Host.Shown.Count(o => o.name == "Coin");
		Play.Until(() => Globals.LevelCoins > 0);
		Host.Frames(1);
		Assert.Equal(multiplier, Globals.LevelCoins);
		Assert.Equal("x " + multiplier, Play.Text("CoinText"));
		Assert.Equal(coins - 1, Host.Shown.Count(o => o.name == "Coin"));
		Assert.Equal(sounds == "On" ? 1 : 0, Play.Logged("sound: CoinPickUp"));
	}

	/// <summary>
	/// The piece at z 10 goes only once the car is at least 77 + 32.3 = 109.3 along. A van or truck
	/// moves about 8 in x each second and is removed past x 9. After a crash every vehicle stays
	/// where it is.
	/// </summary>
	[Fact]
	public void PiecesGoAtTheKillWallAndTrafficCrossesUntilTheKillerOrACrash()
	{
		Play.Start("Race", ("CarSelected", 1));
		Host.Seconds(4);
		Assert.Contains(10f, Pieces());
		Play.Until(() => !Pieces().Contains(10f));
		Assert.True(Car.transform.position.z - 32.3f >= 78 - 1);

		Play.Start("Race", ("CarSelected", 1));
		StopTheCar();
		Play.Until(() => Play.Shown("Van") || Play.Shown("Truck"));
		GameObject vehicle = Host.Shown.First(o => o.name == "Van" || o.name == "Truck");
		float x = vehicle.transform.position.x;
		Host.Seconds(1);
		Assert.Equal(x + 8, vehicle.transform.position.x, 0.1f);
		Play.Until(() => !Host.Shown.Contains(vehicle));
		Assert.True(vehicle.transform.position.x > 9);

		Host.Seconds(1);
		Globals.Crashed = 1;
		Host.Frames(1);
		var traffic = Host.Shown.Where(o => o.GetComponent<MoveVEHICLES>() != null).ToDictionary(o => o, o => o.transform.position.x);
		Host.Seconds(4);
		Assert.Equal(traffic, Host.Shown.Where(o => o.GetComponent<MoveVEHICLES>() != null).ToDictionary(o => o, o => o.transform.position.x));
	}

	/// <summary>
	/// A crash shows one explosion, sets the Body material to Crashed and banks 100 + 1 = 101 coins
	/// at once, and the car stops moving. The panel appears between 2.9 s and 3.1 s after the
	/// crash, with NewRecord because no best time was saved. The coins are not banked a second
	/// time.
	/// </summary>
	[Fact]
	public void ACrashExplodesStopsTheClockBanksOnceAndShowsTheGameOverPanel()
	{
		Play.Start("Race", ("CarSelected", 1), ("Coins", 100), ("Sounds", "On"));
		Play.Until(() => Globals.LevelCoins == 1);
		Host.Key(KeyCode.RightArrow);
		Play.Until(() => Globals.Crashed == 1);
		Host.Frames(1);
		Assert.Single(Host.Shown, o => o.name.StartsWith("Explosion"));
		Assert.Equal(1, Play.Logged("sound: Explosion"));
		Assert.Equal("Crashed", Play.Find("Body").GetComponent<UnityEngine.Renderer>().material.name);
		Assert.Equal(101, PlayerPrefs.GetInt("Coins"));
		Assert.Contains(Play.Text("GameOverMessage"), CrashMessages);
		int endTime = Globals.EndTime;
		Assert.Equal(endTime.ToString("00:00"), Play.Text("TimeText"));
		float z = Car.transform.position.z;

		Host.Seconds(1);
		Assert.Equal(z, Car.transform.position.z);
		Host.Seconds(1.9);
		Assert.False(Play.Shown("GameOverPanel"));
		Host.Seconds(0.2);
		Assert.True(Play.Shown("GameOverPanel"));
		Assert.True(Play.Shown("NewRecord"));
		Assert.Equal(endTime, PlayerPrefs.GetInt("BestTime"));
		Host.Seconds(2);
		Assert.Equal(endTime.ToString("00:00"), Play.Text("TimeText"));
		Assert.Equal(("= 0", "= " + PlayerPrefs.GetInt("Coins")), (Play.Text("ScoreCoinText"), Play.Text("TotalCoinText")));
		Assert.Equal(101, PlayerPrefs.GetInt("Coins"));

		// The same run again ties the best time: no new record; with Sounds off, no explosion sound.
		Play.Start("Race", ("CarSelected", 1), ("BestTime", endTime), ("Sounds", "Off"));
		Host.Key(KeyCode.RightArrow);
		Play.Until(() => Globals.Crashed == 1);
		Host.Seconds(3.1);
		Assert.Equal(endTime, Globals.EndTime);
		Assert.False(Play.Shown("NewRecord"));
		Assert.Equal(0, Play.Logged("sound: Explosion"));
	}

	/// <summary>
	/// Each game over adds to AdCounter. Only the third one requests an interstitial and sets the
	/// counter back to 0.
	/// </summary>
	[Fact]
	public void EveryThirdGameOverRequestsAnInterstitial()
	{
		Play.Start("Race", ("CarSelected", 1));
		for (int gameOver = 1; gameOver <= 3; gameOver++)
		{
			Assert.Equal(0, AdmobAd.Instance().Requests);
			Globals.Crashed = 1;
			Host.Seconds(3.1);
			Host.Click("RestartTrack");
		}
		Assert.Equal(1, AdmobAd.Instance().Requests);
		Assert.Equal(0, Globals.AdCounter);
	}

	/// <summary>
	/// Moving left after the first coin takes the car into water: one Splash appears, the car is
	/// hidden the next frame and gone within 0.25 s, and 10 + 1 = 11 coins are banked once.
	/// </summary>
	[Fact]
	public void WaterSplashesHidesAndRemovesTheCarAndBanks()
	{
		Play.Start("Race", ("CarSelected", 1), ("Coins", 10));
		GameObject car = Car;
		Play.Until(() => Globals.LevelCoins == 1);
		Host.Key(KeyCode.LeftArrow);
		Play.Until(() => Globals.Water == 1);
		Assert.Single(Host.Shown, o => o.name == "Splash");
		Host.Frames(1);
		Assert.False(car.activeSelf);
		Assert.Equal(11, PlayerPrefs.GetInt("Coins"));
		Assert.Contains(Play.Text("GameOverMessage"), WaterMessages);
		Host.Seconds(0.25);
		Assert.Null(Play.Find(car.name));
		Host.Seconds(3);
		Assert.True(Play.Shown("GameOverPanel"));
		Assert.Equal(11, PlayerPrefs.GetInt("Coins"));
	}

	/// <summary>
	/// Each row gives the award, the car, level coins, end time and banked coins. For example,
	/// award 5 needs car 6 and an end time of 130, and award 8 needs car 13 and 800 level coins.
	/// Each value is first set one below its rule, which must not earn the award, and then at it.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 100, 0, 0)]
	[InlineData(2, 1, 0, 100, 0)]
	[InlineData(3, 1, 0, 0, 2000)]
	[InlineData(4, 1, 0, 300, 0)]
	[InlineData(5, 6, 0, 130, 0)]
	[InlineData(6, 9, 300, 0, 0)]
	[InlineData(7, 12, 400, 0, 0)]
	[InlineData(8, 13, 800, 0, 0)]
	public void AnAwardIsEarnedOnceItsRuleHoldsAndNotJustBelow(int award, int car, int levelCoins, int endTime, int banked)
	{
		Play.Start("Race", ("CarSelected", car), ("Coins", banked - 1));
		StopTheCar();
		// Earlier awards are marked earned because a run grants only one award, and a
		// lower-numbered award whose rule also holds would take that place (award 1 at 100 level
		// coins, for instance).
		for (int earlier = 1; earlier < award; earlier++)
			PlayerPrefs.SetInt("Award" + earlier, 1);
		(Globals.LevelCoins, Globals.EndTime) = (levelCoins - 1, endTime - 1);
		Host.Frames(1);
		Assert.Equal(0, PlayerPrefs.GetInt("Award" + award));

		PlayerPrefs.SetInt("Coins", banked);
		(Globals.LevelCoins, Globals.EndTime) = (levelCoins, endTime);
		Host.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Award" + award));
		Assert.Equal("Award" + award, Play.Sprite("AwardBadge"));
	}

	/// <summary>
	/// Car 6 with 100 level coins and an end time of 300 meets the rules of awards 1, 2 and 5, yet
	/// only Award1 is saved. Nothing is sent while signed out. The award sound shows between 3.1 s
	/// and 3.3 s after the crash. Signed in on the next run, Award2 is saved and sent once.
	/// </summary>
	[Fact]
	public void OneAwardARunSentOnlyWhenSignedInWithItsSoundAfterTheRun()
	{
		Play.Start("Race", ("CarSelected", 6));
		StopTheCar();
		(Globals.LevelCoins, Globals.EndTime) = (100, 300);
		Host.Frames(1);
		Assert.Equal((1, 0, 0), (PlayerPrefs.GetInt("Award1"), PlayerPrefs.GetInt("Award2"), PlayerPrefs.GetInt("Award5")));
		Assert.Equal(0, Play.Logged("sign-in: achievement"));
		Globals.Crashed = 1;
		Host.Seconds(3.1);
		Assert.False(Play.Shown("AwardSound"));
		Host.Seconds(0.2);
		Assert.True(Play.Shown("AwardSound"));

		GoogleGPGS.Instance().Login();
		Host.Click("RestartTrack");
		Host.Frames(1);
		Globals.EndTime = 300;
		Host.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Award2"));
		Assert.Equal(1, Play.Logged("sign-in: achievement unlocked ACHIEVEMENT_ID_2"));
	}

	/// <summary>
	/// Escape reloads the race, giving a new CarController, and resets the run globals.
	/// </summary>
	[Fact]
	public void EscapeRestartsTheRace()
	{
		Play.Start("Race", ("CarSelected", 1));
		CarController first = Play.Find("CarController").GetComponent<CarController>();
		(Globals.Lane, Globals.Crashed, Globals.Water, Globals.LevelCoins) = (5, 1, 1, 40);
		Host.Key(KeyCode.Escape);
		Assert.NotSame(first, Play.Find("CarController").GetComponent<CarController>());
		Assert.Equal((3, 0, 0, 0), (Globals.Lane, Globals.Crashed, Globals.Water, Globals.LevelCoins));
	}

	/// <summary>
	/// With Music on and Sounds off, the race music plays at 0.237 and effects and engine are
	/// silent. The reverse gives 0, 1 and 0.314.
	/// </summary>
	[Theory]
	[InlineData("On", "Off", 0.237f, 0f, 0f)]
	[InlineData("Off", "On", 0f, 1f, 0.314f)]
	public void RaceVolumesFollowTheSettingsAndTheJumpSoundPlaysOnceInTwoSeconds(string music, string sounds, float race, float effects, float engine)
	{
		Play.Start("Race", ("CarSelected", 1), ("Music", music), ("Sounds", sounds));
		StopTheCar();
		Host.Frames(1);
		Assert.Equal((race, effects, engine), (Play.Volume("RaceSounds"), Play.Volume("EffectSounds"), Play.Volume("EngineSound")));

		Host.Seconds(2);
		Assert.Equal(0, Play.Logged("sound: JumpSound"));
		// Lifting the car to height 1 makes the jump sound play once within 1.9 s and a second
		// time by 2.1 s.
		Car.transform.position = new Vector3(-5, 1, 0);
		Host.Seconds(1.9);
		Assert.Equal(1, Play.Logged("sound: JumpSound"));
		Host.Seconds(0.2);
		Assert.Equal(2, Play.Logged("sound: JumpSound"));
	}
}
