// The start's part of loading a scene, as ../shared/scenes.md says: the four scenes in build order,
// each object the scripts' fields, tags and look-ups need, the fields wired and each UI button bound
// to the script method it calls. No art: a sprite, material or sound is a named blank.
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scene builders for the host. Register hands each builder to Host by name, and Host runs a
/// builder when its scene loads, after removing the objects that are not kept. The builders only
/// create and wire objects: no script gets Awake or Start until the host's next frame.
/// </summary>
public static class Scenes
{
	// How fast the car's Rigidbody drives it forward on z, units a second.
	public const float CarSpeed = 25;

	public static void Register()
	{
		// The order of these calls is the build order, because Host gives each scene the index of
		// its registration: MainMenu is 0 and Awards is 3, which is what
		// Application.LoadLevel(int) looks up. A name that is already registered is skipped, so a
		// second Register call adds nothing.
		Host.Register("MainMenu", MainMenu);
		Host.Register("Race", Race);
		Host.Register("CarShop", CarShop);
		Host.Register("Awards", Awards);
	}

	static void MainMenu()
	{
		MenuManager menu = Obj("MenuManager").AddComponent<MenuManager>();
		// Both sprites are named blanks, so Program's screen dump prints a switch's image as On or
		// Off.
		menu.OnImage = new Sprite { name = "On" };
		menu.OffImage = new Sprite { name = "Off" };
		menu.Car = Obj("ShownCar");
		menu.Car.AddComponent<Animator>();
		// Thirteen cars, Car1 to Car13, are made as children of ShownCar, all inactive at build
		// time.
		menu.CarList = Enumerable.Range(1, 13).Select(n => Obj("Car" + n, menu.Car, active: false)).ToArray();
		menu.StartCarSound = Sound("StartCarSound", active: false);
		// The field SettingsButton holds the settings panel itself, hidden at start. Music, Sounds
		// and SettingsOff are its children, so they are shown and clickable only while it is
		// active, through activeInHierarchy.
		menu.SettingsButton = Obj("SettingsPanel", active: false);
		menu.MusicSwitch = Button(menu, "Music", menu.SettingsButton);
		menu.MusicSwitch.AddComponent<Image>();
		menu.SoundsSwitch = Button(menu, "Sounds", menu.SettingsButton);
		menu.SoundsSwitch.AddComponent<Image>();
		Button(menu, "SettingsOff", menu.SettingsButton);
		Button(menu, "Settings");
		Button(menu, "ToAwards");
		// This button is bound to ClickCarRace but named Race, and commands find objects by name,
		// so "click Race" calls menu.ClickCarRace.
		Button(menu, "ClickCarRace", name: "Race", tag: "UIbutton");
		Button(menu, "ClickCarShop", name: "CarShop", tag: "UIbutton");
		SidePanels(menu);
		// The signs have no Button, so clicking one only sends OnMouseDown to its scripts, here
		// ClickRace and ClickCarShop, each given the shown car.
		Sound("RaceSign", tag: "UIbutton").AddComponent<ClickRace>().Car = menu.Car;
		Sound("CarShopSign", tag: "UIbutton").AddComponent<ClickCarShop>().Car = menu.Car;
		Sound("MenuMusic", tag: "Music").AddComponent<MusicLooper>();
		Text status = Label("Status");
		status.gameObject.AddComponent<MessageChecker>().Self = status;
		Obj("Spinner").AddComponent<Spin>();
		Obj("Pointer").AddComponent<Pointers>();
	}

	static void Race()
	{
		CarController race = Obj("CarController").AddComponent<CarController>();
		race.gameObject.AddComponent<AudioSource>();
		race.Cam = Obj("Camera", z: -2.3f);
		// Camera is at z -2.3 and the wall is made its child at world z -32.3, so the parent
		// setter stores a local offset of -30 and the wall follows the camera. The wall is a solid
		// box 60 wide, 20 high and 1 deep.
		Obj("KillWall", race.Cam, z: -32.3f, tag: "KillWall").AddComponent<Collider>().size = new Vector3(60, 20, 1);
		race.CoinText = Label("CoinText");
		race.TimeText = Label("TimeText");
		race.BestTimeText = Label("BestTimeText");
		race.GameOverPanel = Obj("GameOverPanel", active: false);
		race.GameOverMessage = Label("GameOverMessage", race.GameOverPanel);
		race.ScoreCoinText = Label("ScoreCoinText", race.GameOverPanel);
		race.TotalCoinText = Label("TotalCoinText", race.GameOverPanel);
		race.FinalTimeText = Label("FinalTimeText", race.GameOverPanel);
		Text record = Label("NewRecord", race.GameOverPanel);
		record.text = "New Record";
		race.NewRecord = record.gameObject;
		// NewRecord is inactive in its own right, so making GameOverPanel active still leaves this
		// label hidden until it is set active too.
		race.NewRecord.SetActive(false);
		foreach (string method in new[] { "RestartTrack", "BackToMainMenu", "ToCarShop", "ToAwards" })
			Button(race, method, race.GameOverPanel);
		// The side panels are built inside GameOverPanel, so even the Facebook panels, active
		// themselves, stay hidden until the game-over panel shows.
		SidePanels(race, race.GameOverPanel);
		race.CoinTotalSound = Sound("CoinTotalSound", active: false);
		race.RaceSounds = Sound("RaceSounds");
		race.RaceSounds.AddComponent<MusicOff>();
		Sound("EffectSounds").AddComponent<SoundFXOff>();
		// Program's tap command finds this object by name and passes it as the selected target.
		Obj("TapArea", tag: "UIbutton");
		Obj("BackKey").AddComponent<BackKeyReset>();

		InGameAwards awards = Obj("InGameAwards").AddComponent<InGameAwards>();
		awards.Award1 = Obj("AwardBadge");
		awards.Award1.AddComponent<Image>();
		// Set works through reflection's GetField, which finds public fields only. A field named
		// here that the script lacks gives null, and SetValue then throws NullReferenceException
		// while the scene builds.
		for (int i = 1; i <= 8; i++)
			Set(awards, "AwardImage" + i, new Sprite { name = "Award" + i });
		awards.AwardSound = Sound("AwardSound", active: false);

		// Six explosion prefabs sit at y 1. Each one is removed from the scene list, so it gets no
		// frames or messages until a copy is instantiated.
		GameObject[] explodes = Enumerable.Range(1, 6).Select(n => Obj("Explosion" + n, y: 1)).ToArray();
		foreach (GameObject explosion in explodes)
		{
			explosion.AddComponent<Rigidbody>();
			explosion.AddComponent<AddCrashForce>();
			explosion.AddComponent<AudioSource>();
			explosion.AddComponent<ExplodeSounds>();
			Host.Prefab(explosion);
		}
		// Prefab returns the same object, so the components added after it still reach every copy
		// that Instantiate makes later.
		GameObject splash = Host.Prefab(Obj("Splash"));
		splash.AddComponent<Rigidbody>();
		splash.AddComponent<AddCrashForceWater>();
		// One Material is shared by all thirteen cars.
		Material crashed = new Material { name = "Crashed" };
		// RaceCar1 to RaceCar13 are inactive scene objects, not prefabs, all at the same start
		// point.
		race.CarList = Enumerable.Range(1, 13).Select(n => RaceCar(n, crashed, explodes, splash)).ToArray();

		SpawnMaster road = Obj("SpawnMaster", z: 10).AddComponent<SpawnMaster>();
		road.Parts = new[] { CoinsAndBarriers(), WaterAndCrossing() };
		// NumberOfParts is set from the array, so it is 2 here.
		road.NumberOfParts = road.Parts.Length;
	}

	// A car at lane 3, driven forward on z; its collider child carries Smash.
	static GameObject RaceCar(int number, Material crashed, GameObject[] explodes, GameObject splash)
	{
		GameObject car = Obj("RaceCar" + number, x: -5, tag: "Player", active: false);
		// Velocity is 25 on z. At 1/60 s a frame the car moves about 0.417 a frame, so "wait 1"
		// runs 60 frames and moves it 25 units.
		car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, CarSpeed);
		// Children are given world x -5 like the car, so their local offset is 0 and they follow
		// it as it moves.
		Obj("Wheels", car, -5, tag: "Wheelers");
		GameObject body = Obj("Body", car, -5, tag: "Body");
		body.AddComponent<Renderer>().material = new Material { name = "Paint" };
		body.AddComponent<CrashedMaterial>().Crashed = crashed;
		// The collider is a solid 2 by 1 by 4 box. When it first overlaps another solid box, Host
		// zeroes every Rigidbody from the collider up through its parents, which stops the car. At
		// x -5 it spans -6 to -4, so it meets the coins at x -5 but not the barrier at x 1, which
		// spans -3 to 5.
		Smash smash = Box("CarCollider", car, -5, 0, new Vector3(2, 1, 4), "Car").AddComponent<Smash>();
		smash.Car = car;
		smash.Explodes = explodes;
		smash.SmashWater = splash;
		Sound("JumpSound", car).AddComponent<PlayJUmpSound>();
		Sound("EngineSound", car).AddComponent<CarSounds>();
		return car;
	}

	// Road pieces, 68.9 long, laid from their start. Lanes 1 to 5 are at x = -13, -9, -5, -1 and 3:
	// coins lie in lane 3, barriers in lanes 1, 4 and 5, water in lanes 1 and 2.
	static GameObject CoinsAndBarriers()
	{
		// Coins are laid at z 10, 20 and 30. The first barrier covers x -3 to 5 and the second
		// covers -14.5 to -11.5.
		GameObject piece = Piece("CoinsAndBarriers", 10, 20, 30);
		Box("Barrier", piece, 1, 40, new Vector3(8, 2, 1), "Smash");
		Box("Barrier", piece, -13, 50, new Vector3(3, 2, 1), "Smash");
		return Host.Prefab(piece);
	}

	static GameObject WaterAndCrossing()
	{
		GameObject piece = Piece("WaterAndCrossing", 10, 20);
		// The water is a trigger spanning x -15 to -7 and z 30 to 40. The Boat inside it is at the
		// same point, so its local offset is 0.
		GameObject water = Box("Water", piece, -11, 35, new Vector3(8, 1, 10), "Water", trigger: true);
		Obj("Boat", water, -11, 0, 35).AddComponent<MoveBoat>();
		Box("Barrier", piece, 1, 35, new Vector3(8, 2, 1), "Smash");
		// The spawner sits at x -25, left of every lane, at the z of the crossing. CrossRoadKiller
		// is placed on the other side at x 12.
		CrossRoadSpawner crossing = Obj("CrossRoadSpawner", piece, -25, 0, 55).AddComponent<CrossRoadSpawner>();
		crossing.Traffic = new[] { Vehicle("Van"), Vehicle("Truck") };
		crossing.DelayStart = 1;
		crossing.NextSpawn = 3;
		Box("CrossRoadKiller", piece, 12, 55, new Vector3(2, 4, 8), trigger: true).AddComponent<CrossRoadKiller>();
		return Host.Prefab(piece);
	}

	/// <summary>
	/// Each piece is built at the origin, so every child's local offset equals the numbers given
	/// here. A copy keeps those offsets from wherever its root is placed. All coins in a piece
	/// share one pickup clip.
	/// </summary>
	static GameObject Piece(string name, params float[] coins)
	{
		GameObject piece = Obj(name);
		AudioClip pickUp = new AudioClip { name = "CoinPickUp" };
		foreach (float z in coins)
			Box("Coin", piece, -5, z, new Vector3(1, 1, 1), trigger: true).AddComponent<SpinCoin>().Collection = pickUp;
		// A trigger 40 wide at z 68 covers every lane near the piece's end.
		Box("KillSection", piece, 0, 68, new Vector3(40, 10, 1), trigger: true).AddComponent<KillSection>();
		return piece;
	}

	// Crossing traffic, turned to drive along x.
	static GameObject Vehicle(string name)
	{
		// The vehicle is a solid root box tagged Smash. Colliders ignore rotation, so the 90° turn
		// leaves the box 3 along x and 2 along z.
		GameObject vehicle = Box(name, null, 0, 0, new Vector3(3, 1, 2), "Smash");
		vehicle.transform.rotation = Quaternion.Euler(0, 90, 0);
		vehicle.AddComponent<MoveVEHICLES>().speed = 8;
		return Host.Prefab(vehicle);
	}

	static void CarShop()
	{
		ShowRoomManager shop = Obj("ShowRoomManager").AddComponent<ShowRoomManager>();
		shop.gameObject.AddComponent<AudioSource>();
		shop.TotalCoins = Label("TotalCoins");
		shop.CarName = Label("CarName");
		shop.CarPrice = Label("CarPrice");
		shop.CarSpeed = Label("CarSpeed");
		shop.CarMulti = Label("CarMulti");
		shop.CarsHolder = Obj("CarsHolder", x: 10.7f);
		// Placeholder data: the names the awards mention, and prices rising with the car number.
		shop.CarNames = Enumerable.Range(1, 13).Select(n => n switch
		{
			6 => "Limo", 9 => "Classic", 12 => "SWAT", 13 => "Forklift", _ => "Car " + n
		}).ToArray();
		// Car n costs 1000 × (n − 1): Car 1 is free and the Forklift, number 13, costs 12000.
		shop.CarPrices = Enumerable.Range(1, 13).Select(n => 1000 * (n - 1)).ToArray();
		shop.BuyButton = Button(shop, "BuyCar");
		shop.SelectButton = Button(shop, "SelectCar");
		shop.SelectButton.AddComponent<AudioSource>();
		shop.PickCarSound = Sound("PickCarSound");
		SidePanels(shop);
		foreach (string method in new[] { "ClearPref", "BackToMainMenu", "BackToRace" })
			Button(shop, method);
		// Like the race's TapArea, this object is found by name for the tap command.
		Obj("TapArea", tag: "UIbutton");
	}

	static void Awards()
	{
		AwardsManager awards = Obj("AwardsManager").AddComponent<AwardsManager>();
		Sprite locked = new Sprite { name = "Locked" };
		for (int i = 1; i <= 8; i++)
		{
			// Badges AwardClick1 to AwardClick8 each bind to the method of that name and start
			// with the shared Locked sprite. The script gets each badge through its Award field
			// and each award sprite through its AwardImage field.
			GameObject badge = Button(awards, "AwardClick" + i);
			badge.AddComponent<Image>().sprite = locked;
			Set(awards, "Award" + i, badge);
			Set(awards, "AwardImage" + i, new Sprite { name = "Award" + i });
		}
		awards.AwardHow = Label("AwardHow");
		// Without the Facebook panels the script needs only the FreeCoinsButton field and the two
		// free-coins methods.
		SidePanels(awards, facebook: false);
		foreach (string method in new[] { "ClearPref", "BackToMainMenu", "BackToRace" })
			Button(awards, method);
	}

	// The free-coins panel and, where the script has them, the two Facebook panels, shown at start.
	static void SidePanels(MonoBehaviour script, GameObject parent = null, bool facebook = true)
	{
		GameObject freeCoins = Obj("FreeCoinsPanel", parent, active: false);
		// Fields and methods are wired by name, so every script passed here must declare
		// FreeCoinsButton, FreeCoinsClose and FreeCoins. With facebook true it also needs the four
		// FaceBook and Facebook members below.
		Set(script, "FreeCoinsButton", freeCoins);
		Button(script, "FreeCoinsClose", freeCoins);
		// The FreeCoins button sits outside the hidden panel, beside it under the same parent, so
		// it can be clicked while the panel is closed.
		Button(script, "FreeCoins", parent);
		if (!facebook)
			return;
		GameObject outer = Obj("FaceBookPanel", parent), login = Obj("FaceBookLoginPanel", outer);
		Set(script, "FaceBookStuff", outer);
		Set(script, "FaceBookStuffLogin", login);
		Button(script, "FacebookPanelClose", outer);
		Button(script, "FacebookLoginPanelClose", login);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged", bool active = true)
	{
		// Constructing a GameObject adds it to Host.objects, so everything built here belongs to
		// the loaded scene unless Prefab takes it out.
		GameObject o = new GameObject(name) { tag = tag };
		// The parent is set before the position, so x, y and z are world coordinates. Under a
		// parent at x -5, passing x -5 stores a local offset of 0.
		o.transform.parent = parent?.transform;
		o.transform.position = new Vector3(x, y, z);
		// An inactive object's scripts get no Awake, Start or Update until it and its parents are
		// active, because Host runs only scripts in activeInHierarchy objects.
		o.SetActive(active);
		return o;
	}

	// A box collider; a trigger is passed through, a solid one stops bodies.
	static GameObject Box(string name, GameObject parent, float x, float z, Vector3 size, string tag = "Untagged", bool trigger = false)
	{
		// Every box is placed at y 0.
		GameObject o = Obj(name, parent, x, 0, z, tag);
		Collider box = o.AddComponent<Collider>();
		(box.size, box.isTrigger) = (size, trigger);
		return o;
	}

	static GameObject Sound(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
	{
		GameObject o = Obj(name, parent, tag: tag, active: active);
		// Playing this source prints "sound:" with the object's name, so the name is what shows in
		// the log.
		o.AddComponent<AudioSource>();
		return o;
	}

	/// <summary>
	/// The Text starts empty.
	/// </summary>
	static Text Label(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Text>();

	// A UI button, named after the method it is bound to unless a name is given.
	static GameObject Button(MonoBehaviour script, string method, GameObject parent = null, string name = null, string tag = "Untagged")
	{
		GameObject o = Obj(name ?? method, parent, tag: tag);
		// CreateDelegate binds the named method to this script as an Action, so it must take no
		// arguments and return void. A name that does not bind throws ArgumentException while the
		// scene is being built, not when the button is clicked.
		o.AddComponent<Button>().onClick = (Action)Delegate.CreateDelegate(typeof(Action), script, method);
		return o;
	}

	// A serialized field, wired by its name as a scene file does.
	static void Set(object script, string field, object value) => script.GetType().GetField(field).SetValue(script, value);
}
