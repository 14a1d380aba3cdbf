using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Drives the example's levels as a player would.</summary>
static class Game
{
	/// <summary>The fight level, reached from the menu, after its first frame.</summary>
	public static FightingInterface Fight()
	{
		Host.Reset();
		Scenes.Load("menu");
		Scenes.Frames(30);
		Scenes.Load("fight");
		Scenes.Frames(1);
		return FightingInterface.Instance;
	}

	public static void Until(Func<bool> done, int most = 1000)
	{
		for (int i = 0; i < most && !done(); i++)
			Host.Frame();
		Assert.True(done());
	}

	public static bool Drew(string what, string text)
	{
		return Host.Drawn.Exists(d => d.What == what && d.Text == text);
	}

	/// <summary>What the stand-in printed while the action ran: clips played, advert calls, addresses.</summary>
	public static string Printed(Action action)
	{
		TextWriter before = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(before);
		}
		return printed.ToString();
	}
}
