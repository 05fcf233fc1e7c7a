/*
 * Runs the car shop and checks the carousel, the car details, and buying and selecting. Carousel
 * reads the x of CarsHolder, which sits at 10.7 − 20 × (car − 1) for the car on the pad. Taps and
 * arrows start a slide, so the tests run 0.5 s before reading the result.
 */
using StandIn;
using UnityEngine;
using Xunit;

public class ShopTests
{
	static float Carousel => Play.Find("CarsHolder").transform.position.x;

	/// <summary>
	/// Car 4 saved puts the carousel at 10.7 − 60 = −49.3, and car 1 is saved as owned on an empty
	/// save.
	/// </summary>
	[Fact]
	public void TheShopOpensOnTheSavedCarWithCarOneOwned()
	{
		Play.Start("CarShop", ("CarSelected", 4));
		Assert.Equal(10.7f - 20 * 3, Carousel, 0.001f);
		Assert.Equal(1, PlayerPrefs.GetInt("CarOwned1"));
		Assert.Equal("Car 4", Play.Text("CarName"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TapsAndArrowsSlideOneCarAtATimeWithinCarsOneToThirteen()
	{
		Play.Start("CarShop", ("CarSelected", 1));
		// The second tap comes during the first slide and is ignored, so only one car is passed.
		Play.Tap(700);
		Play.Tap(700);
		Assert.Equal("Car 1", Play.Text("CarName"));
		Host.Seconds(0.5);
		Assert.Equal((2, "Car 2"), (Globals.CarOnPlatform, Play.Text("CarName")));
		Assert.Equal(-9.3f, Carousel, 0.001f);
		Assert.Equal(1, Play.Logged("sound: PickCarSound"));

		Host.Key(KeyCode.LeftArrow);
		Host.Seconds(0.5);
		// At car 1 both the left tap and the left arrow are ignored and play no sound.
		Play.Tap(100);
		Host.Key(KeyCode.LeftArrow);
		Host.Seconds(0.5);
		Assert.Equal((1, 10.7f), (Globals.CarOnPlatform, Carousel));
		Assert.Equal(2, Play.Logged("sound: PickCarSound"));

		Play.Start("CarShop", ("CarSelected", 13));
		// A right move from car 13 is ignored.
		Host.Key(KeyCode.RightArrow);
		Host.Seconds(0.5);
		Assert.Equal(13, Globals.CarOnPlatform);
		Play.Tap(100);
		Host.Seconds(0.5);
		Assert.Equal((12, "SWAT"), (Globals.CarOnPlatform, Play.Text("CarName")));
	}

	/// <summary>
	/// Car 1 shows Selected, speed 66 and multiplier 1. Car 6 is named Limo and priced $5000, and
	/// car 7, already owned, shows Owned.
	/// </summary>
	[Fact]
	public void DetailsShowTheCarOnThePadAndTheCoins()
	{
		Play.Start("CarShop", ("CarSelected", 1), ("Coins", 5000), ("CarOwned7", 1));
		Assert.Equal(("Car 1", "Selected", "66", "x 1", "= 5000"),
			(Play.Text("CarName"), Play.Text("CarPrice"), Play.Text("CarSpeed"), Play.Text("CarMulti"), Play.Text("TotalCoins")));
		for (int i = 0; i < 5; i++)
		{
			Host.Key(KeyCode.RightArrow);
			Host.Seconds(0.5);
		}
		Assert.Equal(("Limo", "$5000", "78", "x 2"), (Play.Text("CarName"), Play.Text("CarPrice"), Play.Text("CarSpeed"), Play.Text("CarMulti")));
		Host.Key(KeyCode.RightArrow);
		Host.Seconds(0.5);
		Assert.Equal(("Car 7", "Owned", "x 3"), (Play.Text("CarName"), Play.Text("CarPrice"), Play.Text("CarMulti")));
	}

	[Fact]
	public void BuyingTakesThatCarsPriceAndSelectingSavesIt()
	{
		Play.Start("CarShop", ("CarSelected", 12), ("CarOwned12", 1), ("Coins", 12500));
		Assert.False(Play.Interactable("BuyCar"));
		Assert.False(Play.Interactable("SelectCar"));
		Host.Key(KeyCode.RightArrow);
		Host.Seconds(0.5);
		Assert.True(Play.Interactable("BuyCar"));
		Assert.False(Play.Interactable("SelectCar"));

		// Buying car 13 takes 12500 − 500 = 12000 coins. Once the car is owned, Buy turns off and
		// Select turns on.
		Host.Click("BuyCar");
		Assert.Equal((1, 500), (PlayerPrefs.GetInt("CarOwned13"), PlayerPrefs.GetInt("Coins")));
		Assert.Equal(1, Play.Logged("sound: ShowRoomManager"));
		Assert.False(Play.Interactable("BuyCar"));
		Assert.True(Play.Interactable("SelectCar"));

		Host.Click("SelectCar");
		Assert.Equal(13, PlayerPrefs.GetInt("CarSelected"));
		Assert.Equal(1, Play.Logged("sound: SelectCar"));
		Assert.Equal("Selected", Play.Text("CarPrice"));
		Assert.False(Play.Interactable("SelectCar"));

		// Too few coins: Buy stays off and a click does nothing.
		for (int i = 0; i < 2; i++)
		{
			Play.Tap(100);
			Host.Seconds(0.5);
		}
		// With 500 coins car 11 cannot be bought.
		Assert.Equal(11, Globals.CarOnPlatform);
		Assert.False(Play.Interactable("BuyCar"));
		Host.Click("BuyCar");
		Assert.Equal((0, 500), (PlayerPrefs.GetInt("CarOwned11"), PlayerPrefs.GetInt("Coins")));

		Host.Click("BackToMainMenu");
		Host.Frames(1);
		Assert.True(Play.Shown("Car13"));
		Host.Click("Race");
		Host.Seconds(2.1);
		Assert.Equal("RaceCar13", GameObject.FindGameObjectWithTag("Player").name);
	}

	[Fact]
	public void ClearPrefLeavesTheStartingCoinsAndCarOne()
	{
		Play.Start("CarShop", ("CarSelected", 5), ("CarOwned5", 1), ("Coins", 3), ("Award1", 1));
		// ClearPref leaves 26000 coins and car 1 selected, and sets the other keys back to 0.
		Host.Click("ClearPref");
		Assert.Equal((26000, 1, 0, 0), (PlayerPrefs.GetInt("Coins"), PlayerPrefs.GetInt("CarSelected"), PlayerPrefs.GetInt("CarOwned5"), PlayerPrefs.GetInt("Award1")));
	}
}
