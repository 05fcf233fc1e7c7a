/*
 * Resets everything a test depends on, starts a scene and offers short readers for what it shows.
 * Start wipes PlayerPrefs, writes the given saved values and puts the Globals back to their launch
 * values. It then seeds Random with 1 so spawns repeat from run to run. Last it runs one frame, so
 * start-up code has run before the test looks. The readers find objects by name through Host.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts the program afresh on a scene, as the start builds it, and reads what it shows.
static class Play
{
	public static void Start(string scene, params (string key, object value)[] saved)
	{
		PlayerPrefs.DeleteAll();
		// An int value is saved with SetInt; any other value must be a string, or the cast throws.
		foreach ((string key, object value) in saved)
			if (value is int number)
				PlayerPrefs.SetInt(key, number);
			else
				PlayerPrefs.SetString(key, (string)value);
		Globals.OnFloor = 1;
		Globals.Lane = 3;
		Globals.Crashed = 0;
		Globals.Water = 0;
		Globals.LevelCoins = 0;
		Globals.AdCounter = 0;
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		Host.Start(scene);
		Host.Frames(1);
	}

	// Runs frames until the condition holds, for at most 20 s.
	public static void Until(Func<bool> condition)
	{
		// The condition is checked before each frame, so one that already holds runs no frame; the
		// loop gives up after 1200 frames.
		for (int frame = 0; !condition(); frame++)
			if (frame == 1200)
				throw new TimeoutException();
			else
				Host.Frames(1);
	}

	public static GameObject Find(string name) => Host.Find(name);
	/// <summary>
	/// Gives false, not an exception, when no object has that name, so it also checks that an
	/// object is gone.
	/// </summary>
	public static bool Shown(string name) => Find(name)?.activeInHierarchy == true;
	public static string Text(string name) => Find(name).GetComponent<Text>().text;
	public static string Sprite(string name) => Find(name).GetComponent<Image>().sprite?.name;
	public static bool Interactable(string name) => Find(name).GetComponent<Button>().interactable;
	public static float Volume(string name) => Find(name).GetComponent<AudioSource>().volume;
	public static int Logged(string start) => Host.Log.Count(line => line.StartsWith(start));
	/// <summary>
	/// Taps at height 100 on the TapArea object. The tests tap at x 100 to move left and at x 700
	/// to move right.
	/// </summary>
	public static void Tap(float x) => Host.Tap(x, 100, Find("TapArea"));
}
