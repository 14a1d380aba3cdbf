/*
 * Checks the visual helper components one scene object at a time. Each test resets the shared
 * host, builds bare objects carrying the components under test and steps frames. It then inspects
 * transforms, the log of drawn GUI calls, or whether objects still exist. Expected numbers treat
 * 30 frames as one second of game time.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's scene and clock are static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
	/// <summary>
	/// Creates a fresh object with the given name, so GameObject.Find and name filters can locate
	/// it later.
	/// </summary>
	static T Make<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	[Fact]
	public void LifetimeDestroyerRemovesItsObjectOnceLifeTimeHasPassed()
	{
		// Reset clears the scene and draw log left by earlier tests; without it Find could return
		// a stale Smoke.
		Host.Reset();
		GameObject smoke = new GameObject("Smoke");
		smoke.AddComponent<LifetimeDestroyer>().LifeTime = 0.5f;
		// Fifteen frames keep the object alive and two more remove it, so half a second falls
		// between frame 15 and frame 17.
		for (int i = 0; i < 15; i++)
			Host.Frame();
		Assert.NotNull(GameObject.Find("Smoke"));
		Host.Frame();
		Host.Frame();
		Assert.Null(GameObject.Find("Smoke"));
		// The == check uses the engine's equality, which reports a destroyed object as null
		// although the C# reference remains.
		Assert.True(smoke == null);
	}

	[Fact]
	public void FadeInOverlayFadesDuringTheFirstThreeSeconds()
	{
		Host.Reset();
		Make<FadeIn>("FadeIn");
		Scenes.Frames(1);
		// The full-screen DrawTexture call is the overlay, and its texture is kept so later frames
		// can read the same image's changing alpha.
		Texture2D black = Host.Drawn.Find(d => d.What == "DrawTexture" && d.Where.width == Screen.width).Image;
		float first = black.GetPixel(0, 0).a;
		Scenes.Frames(15);
		Assert.True(first < 1 && black.GetPixel(0, 0).a < first);
		Scenes.Frames(80);
		// After 96 frames in all nothing is drawn, so the overlay stops once its three seconds are
		// over.
		Assert.Empty(Host.Drawn);
	}

	[Fact]
	public void TextsCopyToTheirBackdropRiseBlinkAndExpire()
	{
		Host.Reset();
		GUIText text = Make<GUIText>("Text");
		text.text = "Round 1";
		text.fontSize = 20;
		GUIText back = Make<GUIText>("Back");
		back.transform.parent = text.transform;
		// Back is parented before BackTextMaker is added, so it is already a child when the
		// component runs.
		text.gameObject.AddComponent<BackTextMaker>();

		ScoresTextScript scores = Make<ScoresTextScript>("Scores");
		scores.Scores = 5;
		scores.Speed = 3;
		scores.Lifetime = 0.5f;
		ScoresTextScript shadow = Make<ScoresTextScript>("Shadow");
		shadow.transform.parent = scores.transform;
		ScoresTextScript loss = Make<ScoresTextScript>("Loss");
		loss.Scores = -3;

		TextBlinker blinker = Make<TextBlinker>("Blinker");
		blinker.Text = "Fight!";
		blinker.Speed = 2;
		blinker.Style = new GUIStyle();
		blinker.Style.normal.textColor = Color.red;

		Scenes.Frames(15);
		// The backdrop copies the text and font size, but its red channel is 0.
		Assert.Equal(("Round 1", 20, 0f), (back.text, back.fontSize, back.color.r));
		Assert.Equal(("+5", "+5", "-3"), (scores.guiText.text, shadow.guiText.text, loss.guiText.text));
		// Shadow shows its parent's +5 and moves with it: Speed 3 for 15 frames, half a second,
		// lifts it 1.5.
		Assert.Equal(1.5f, shadow.transform.position.y, 3);
		Assert.True(Game.Drew("Label", "Fight!") && blinker.Style.normal.textColor.a < 1);
		Scenes.Frames(20);
		// After 35 frames the half-second Scores, its child and the blinker are gone, while Loss,
		// left at its default Lifetime, remains.
		Assert.True(scores == null && shadow == null && blinker == null && loss != null);
	}

	[Fact]
	public void RotatorsTurnAboutTheirPivotABoundsCentreOrAnotherPoint()
	{
		Host.Reset();
		RotatorScript pivot = Make<RotatorScript>("Pivot");
		pivot.Speed = 90;
		RotatorScript bounds = Make<RotatorScript>("Bounds");
		bounds.Speed = 90;
		bounds.BoundsCenterMode = true;
		// The renderer's bounds centre at x=1 is the pivot used in BoundsCenterMode.
		bounds.gameObject.AddComponent<Renderer>().bounds.center = new Vector3(1, 0, 0);
		RotateAroundScript orbit = Make<RotateAroundScript>("Orbit");
		orbit.Speed = 90;
		orbit.RotatePoint = pivot.transform;
		orbit.transform.position = new Vector3(1, 0, 0);

		// 30 frames at 90 degrees a second expect a quarter turn: Pivot spins in place, Bounds
		// swings from the origin around (1,0,0) to (1,0,1), and Orbit moves from (1,0,0) around
		// the origin to (0,0,-1).
		Scenes.Frames(30);
		Assert.Equal(Vector3.zero, pivot.transform.position);
		Assert.Equal(90, pivot.transform.rotation.eulerAngles.y, 2);
		Assert.True(bounds.transform.position == new Vector3(1, 0, 1));
		Assert.True(orbit.transform.position == new Vector3(0, 0, -1));
	}

	[Fact]
	public void WaterScrollsEachTickAndNewscriptEasesItsRollTo360()
	{
		Host.Reset();
		WaterSimpleScript water = Make<WaterSimpleScript>("Water");
		water.gameObject.AddComponent<Renderer>();
		water.offestValue = new Vector2(0.1f, 0);
		newscript dial = Make<newscript>("Dial");

		Scenes.Frames(3);
		// The offset grows by offestValue each frame, so three frames of 0.1 give 0.3.
		Assert.Equal(0.3f, water.renderer.material.mainTextureOffset.x, 4);
		float roll = dial.transform.localEulerAngles.z;
		// Three frames leave the roll partway, between 271 and 359; after 120 more the up vector
		// is level again, as a full 360 gives.
		Assert.InRange(roll, 271, 359);
		Scenes.Frames(120);
		Assert.Equal(1, dial.transform.up.y, 3);
	}

	[Fact]
	public void SplineArcsAboveTheMidpointAndItsPreviewFollowsTheTarget()
	{
		Host.Reset();
		GameObject sphere = new GameObject("Sphere");
		// The marked sphere is the prefab that the preview copies.
		Host.MarkAsset(sphere);
		SplineMove spline = Make<SplineMove>("Spline");
		spline.target = new GameObject("Target").transform;
		spline.target.position = new Vector3(10, 0, 0);
		spline.spherePrefab = sphere;
		spline.SpheresCount = 10;
		Scenes.Frames(1);
		// With the start at the origin and the target at (10,0,0), the curve's middle is the
		// midpoint (5,0,0) raised by 2.5, a quarter of the distance.
		Assert.True(spline.curve.GetPoint(0.5f) == new Vector3(5, 2.5f, 0));

		spline.HidePreview();
		spline.ShowPreview();
		Scenes.Frames(1);
		// Preview copies share the prefab's name and default tag, and exactly SpheresCount of them
		// are expected.
		GameObject[] spheres = GameObject.FindGameObjectsWithTag("Untagged").Where(g => g.name == "Sphere").ToArray();
		Assert.Equal(10, spheres.Length);
		Assert.Contains(spheres, s => s.transform.position == new Vector3(5, 2.5f, 0));
		spline.target.position = new Vector3(20, 0, 0);
		Scenes.Frames(1);
		// The same sphere objects follow the target: at (20,0,0) the middle point becomes
		// (10,5,0).
		Assert.Contains(spheres, s => s.transform.position == new Vector3(10, 5, 0));
		spline.HidePreview();
		// Hiding parks the spheres at x=-9999 rather than destroying them.
		Assert.All(spheres, s => Assert.Equal(-9999, s.transform.position.x));
	}
}
