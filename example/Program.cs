// The start: plays the host's part for the game's scripts, reading commands from standard input.
using System;
using UnityEngine;

// The menu is shown for a second before the player's first command.
Scenes.Load("menu");
Scenes.Frames(30);
Console.WriteLine(Scenes.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0)
		continue;
	try
	{
		switch (words[0])
		{
			case "wait":
				Scenes.Frames(int.Parse(words[1]));
				break;
			case "key":
				Scenes.Hold(Enum.Parse<KeyCode>(words[1]), int.Parse(words[2]));
				break;
			case "click":
				Scenes.Click(float.Parse(words[1]), float.Parse(words[2]));
				break;
			case "touch":
				Scenes.Touch(float.Parse(words[1]), float.Parse(words[2]), int.Parse(words[3]));
				break;
			case "load":
				Scenes.Load(words[1]);
				break;
			case "gui":
				foreach (var drawn in Host.Drawn)
					Console.WriteLine("  " + drawn.What + " " + drawn.Where + " " + drawn.Text);
				break;
			default:
				throw new FormatException();
		}
		Console.WriteLine(Scenes.Status());
	}
	catch (Exception)
	{
		Console.WriteLine("can't read: " + line);
	}
}
