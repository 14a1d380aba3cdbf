/*
 * Checks the menu and pause flow: the advert call printed on scene loads, the pause and resume
 * events, and the Escape menu that freezes time and shows an advert object.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void CustomCodeShowsTheAdvertOnEveryNewSceneButTheMenuAndReportsPauses()
	{
		Host.Reset();
		Scenes.Load("menu");
		Scenes.Frames(30);
		FullScreenBannerCustom banner = CustomResourcesManager.Instance.GetComponent<FullScreenBannerCustom>();
		Assert.NotNull(banner);
		int pauses = 0, resumes = 0;
		// The counters hook the manager's events to show that one Escape press pauses and the next
		// resumes.
		CustomResourcesManager.Instance.PauseEvent += () => pauses++;
		CustomResourcesManager.Instance.ResumeEvent += () => resumes++;

		string advert = "AndroidJavaObject: com.am.events.Event.showInterstitial()";
		// The advert call is printed on entering the fight level, but not on returning to the
		// menu.
		Assert.Contains(advert, Game.Printed(() => { Scenes.Load("fight"); Scenes.Frames(2); }));
		Scenes.Hold(KeyCode.Escape, 1);
		Scenes.Frames(1);
		Scenes.Hold(KeyCode.Escape, 1);
		Scenes.Frames(1);
		Assert.Equal((1, 1), (pauses, resumes));
		Assert.DoesNotContain(advert, Game.Printed(() => { Scenes.Load("menu"); Scenes.Frames(30); }));
		Assert.Contains(advert, Game.Printed(() => { Scenes.Load("fight"); Scenes.Frames(2); }));

		// DebugMode makes the banner draw a Success! label.
		banner.DebugMode = true;
		Scenes.Frames(1);
		Assert.True(Game.Drew("Label", "Success!"));
	}

	[Fact]
	public void EscapePausesTheGameWithItsAdvertAndExitBringsBackTheGameUi()
	{
		FightingInterface f = Game.Fight();
		activerek rek = GameObject.Find("activerek").GetComponent<activerek>();
		GameObject rekl = rek.rekl, gameui = rek.gameui;
		Scenes.Hold(KeyCode.Escape, 1);
		// roundTimer is read after pausing; with timeScale 0, thirty frames leave it unchanged.
		float left = f.roundTimer;
		Scenes.Frames(30);
		Assert.Equal(InterfaceMode.GameMenu, UserInterface.Instance.Mode);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(left, f.roundTimer);
		Assert.True(rekl.activeSelf && Game.Drew("Label", "Pause"));

		Scenes.Hold(KeyCode.Escape, 1);
		Assert.Equal(InterfaceMode.Game, UserInterface.Instance.Mode);
		Assert.False(rekl.activeSelf);
		Scenes.Frames(1);
		// One frame after resuming, the timer moves again.
		Assert.True(f.roundTimer > left);

		gameui.SetActive(false);
		// Exit turns the game UI back on and hides the full banner.
		rek.Exit();
		Assert.True(gameui.activeSelf && !rek.fullbaner.activeSelf);
	}
}
