/*
 * Checks audio by capturing the printed play calls: each fighter's own sound set, the low-health
 * cue on the sceneNew object, and the music player's menu and game playlists.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void EachFighterPlaysItsOwnSoundsAndLowHealthStartsTheCue()
	{
		FightingInterface f = Game.Fight();
		// The player stays idle, so its move1 and attack1 never play, while move2, attack2 and
		// damage1 do.
		string printed = Game.Printed(() => Game.Until(() => f.Fighters[0].Health < 100));
		Assert.Contains("audio: move2", printed);
		Assert.Contains("attack2 on SoundPlayer", printed);
		Assert.Contains("audio: damage1", printed);
		Assert.DoesNotContain("move1", printed);
		Assert.DoesNotContain("attack1", printed);

		AudioSource cue = GameObject.Find("sceneNew").GetComponent<AudioSource>();
		Assert.False(cue.isPlaying);
		// Dropping to 40 health starts the lowhealth clip within one frame.
		f.Fighters[0].AddHealth(-60);
		Assert.Contains("audio: lowhealth on sceneNew", Game.Printed(() => Scenes.Frames(1)));
		Assert.True(cue.enabled && cue.isPlaying);
	}

	[Fact]
	public void MusicPlaysMenuTracksThenGameTracksAndStopsOnTheWinScreen()
	{
		Host.Reset();
		Scenes.Load("menu");
		Assert.Contains("audio: menu", Game.Printed(() => Scenes.Frames(1)));
		Scenes.Load("fight");
		Assert.Contains("audio: game", Game.Printed(() => Scenes.Frames(95)));

		AudioSource music = MusicPlayer.Instance.GetComponent<AudioSource>();
		UserInterface.Instance.Win();
		// After Win no game track starts again, and the music stops.
		Assert.DoesNotContain("audio: game", Game.Printed(() => Scenes.Frames(100)));
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void MusicPicksEveryTrackOfTheListTheLastIncluded()
	{
		Host.Reset();
		Scenes.Load("menu");
		Scenes.Frames(1);
		AudioSource music = MusicPlayer.Instance.GetComponent<AudioSource>();
		HashSet<string> played = new HashSet<string>();
		// Stopping first makes PlayRandomTrack choose anew, and 50 draws are expected to reach
		// both menu tracks, including the last in the list.
		for (int i = 0; i < 50; i++)
		{
			music.Stop();
			MusicPlayer.Instance.PlayRandomTrack();
			played.Add(music.clip.name);
		}
		Assert.Equal(new HashSet<string> { "menu1", "menu2" }, played);
	}
}
