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
				KeyCode key = Enum.Parse<KeyCode>(words[1]);
				int frames = int.Parse(words[2]);
				Host.Keys.Add(key);
				Scenes.Frames(frames);
				Host.Keys.Remove(key);
				break;
			case "click":
				Host.Mouse = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				Scenes.Frames(1);
				Host.Mouse = null;
				break;
			case "touch":
				Vector2 point = new Vector2(float.Parse(words[1]), float.Parse(words[2]));
				int held = int.Parse(words[3]);
				Host.Touches = new[] { point };
				Scenes.Frames(held);
				Host.Touches = new Vector2[0];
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
