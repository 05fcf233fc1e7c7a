// The start: registers the scenes, loads MainMenu and reads typed commands, one a line, printing
// the screen after each (see README.md).
using System;
using System.Globalization;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static string lastLine;
	static int repeats;

	public static void Main()
	{
		// A line that repeats the one before is counted, not printed again.
		Host.Printed = line =>
		{
			if (line == lastLine)
				repeats++;
			else
			{
				Flush();
				Console.WriteLine("  " + (lastLine = line));
			}
		};
		Scenes.Register();
		Host.Start("MainMenu");
		Host.Frames(1);
		Show();
		for (string line; (line = Console.ReadLine()) != null;)
		{
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			int loads = Host.Loads;
			Console.WriteLine("> " + line);
			switch (words.FirstOrDefault())
			{
				case "click" when words.Length == 2:
					if (!Host.Click(words[1]))
						Console.WriteLine($"  {words[1]} is not shown");
					break;
				case "tap" when words.Length == 3:
					Host.Tap(Number(words[1]), Number(words[2]), Host.Shown.FirstOrDefault(o => o.name == "TapArea"));
					break;
				case "key" when words.Length == 2 && Enum.TryParse(words[1], out KeyCode key):
					Host.Key(key);
					break;
				case "wait" when words.Length == 2:
					Host.Seconds(Number(words[1]));
					break;
				default:
					Console.WriteLine("  commands: click NAME | tap X Y | key LeftArrow|RightArrow|Escape | wait SECONDS");
					continue;
			}
			// As in the engine, a loaded scene runs its first frame before it is shown or clicked.
			if (Host.Loads != loads)
				Host.Frames(1);
			Show();
		}
	}

	static void Flush()
	{
		if (repeats > 0)
			Console.WriteLine($"  ({lastLine}: {repeats} more times)");
		repeats = 0;
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	// The loaded scene, the car shown (in the race with its position: x is the lane), every shown
	// Text, every shown Image's sprite, each Button that is not interactable, and the open panels.
	static void Show()
	{
		Flush();
		lastLine = null;
		Console.WriteLine($"[{Application.loadedLevelName}]");
		if (Host.Shown.FirstOrDefault(o => o.tag == "Player" || o.transform.parent?.gameObject.name == "ShownCar") is GameObject car)
			Console.WriteLine($"  car: {car.name}" + (car.tag == "Player" ? $" at {car.transform.position}" : ""));
		foreach (GameObject o in Host.Shown)
		{
			if (o.GetComponent<Text>() is Text text)
				Console.WriteLine($"  {o.name}: \"{text.text}\"");
			if (o.GetComponent<Image>() is Image image)
				Console.WriteLine($"  {o.name} image: {image.sprite?.name ?? "none"}");
			if (o.GetComponent<Button>() is Button button && !button.interactable)
				Console.WriteLine($"  {o.name}: not interactable");
		}
		Console.WriteLine("  panels: " + string.Join(", ", Host.Shown.Where(o => o.name.EndsWith("Panel")).Select(o => o.name)));
	}
}
