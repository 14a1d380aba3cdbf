/*
 * Builds the menu and fight levels for the host and turns each player action into frames with
 * input set. Load hands a builder method to Host.LoadLevel, which first clears the old level.
 * Hold, Click and Touch set Host's input, run frames, then clear it, so the input lasts only those
 * frames. Status reads the level name and, once the interface instances exist, the mode, round and
 * tallies. The fighter prefabs and effects are marked as assets, so they stay out of the scene.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part that Unity's scenes would play: the objects of the levels menu and fight.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Each clip is added to every fighter with a length of 1 s: at 30 frames a second it runs 30
	/// frames before Animation.Tick rewinds it.
	/// </summary>
	static readonly string[] Clips = { "Stand", "Walk", "Jump", "BasicAttack", "BasicAttack1", "BasicAttack2", "BackFromAttackToStand",
		"SecondAttack", "Block", "BackFromBlockToStand", "GetDamage1", "GetDamage2", "PowerAttack" };

	public static void Load(string level)
	{
		// Any other name throws, which Program reports as a line it can't read.
		if (level == "menu")
			Host.LoadLevel("menu", 0, Menu);
		else if (level == "fight")
			Host.LoadLevel("fight", 1, Fight);
		else
			throw new ArgumentException("no level " + level);
	}

	/// <summary>Frames of 1/30 s.</summary>
	public static void Frames(int count)
	{
		// Each frame is 1/30 s, so Frames(30) is one second; a count of zero or less runs none.
		for (int i = 0; i < count; i++)
			Host.Frame();
	}

	/// <summary>Holds a key for some frames.</summary>
	public static void Hold(KeyCode key, int frames)
	{
		// GetKeyDown is true only in the first held frame, because keysBefore is refreshed at each
		// frame's end. With frames at 0 the key is never seen.
		Host.Keys.Add(key);
		Frames(frames);
		Host.Keys.Remove(key);
	}

	/// <summary>One frame with a click at a GUI point, from the top left.</summary>
	public static void Click(float x, float y)
	{
		// A click counts only if the previous frame ended with the mouse up. Two Clicks with no
		// frame between leave that flag set by the first.
		Host.Mouse = new Vector2(x, y);
		Frames(1);
		Host.Mouse = null;
	}

	/// <summary>A touch at a screen point, from the bottom left, for some frames.</summary>
	public static void Touch(float x, float y, int frames)
	{
		Host.Touches = new[] { new Vector2(x, y) };
		Frames(frames);
		// An empty array rather than null keeps Input.touches readable.
		Host.Touches = new Vector2[0];
	}

	/// <summary>Level, mode, round time left, both fighters' health, wins, looses and draws.</summary>
	public static string Status()
	{
		string status = Application.loadedLevelName;
		if (UserInterface.Instance != null)
			status += ", mode " + UserInterface.Instance.Mode;
		FightingInterface f = FightingInterface.Instance;
		// Time left is RoundTime minus roundTimer, shown with one decimal; until a second fighter
		// exists only the level and mode appear.
		if (f != null && f.Fighters[1] != null)
			status += string.Format(", time {0:0.0}, health {1} / {2}, wins {3}, looses {4}, draws {5}",
				f.RoundTime - f.roundTimer, f.Fighters[0].Health, f.Fighters[1].Health, f.Wins, f.Looses, f.Draws);
		return status;
	}

	static void Menu()
	{
		// Made first and tagged MainCamera so Camera.main finds it.
		Camera();
		new GameObject("MusicPlayer").AddComponent<MusicPlayer>();
		new GameObject("CustomResourcesManager").AddComponent<CustomResourcesManager>();
	}

	static void Fight()
	{
		Camera();
		new GameObject("UserInterface").AddComponent<UserInterface>();
		FightingInterface f = new GameObject("FightingInterface").AddComponent<FightingInterface>();
		f.gameObject.AddComponent<CameraNewRotator>();
		// Not a whole number of the AI's 0.05 steps apart, so it stops inside BasicAttackDistance.
		f.Positions = new[] { new Vector3(0, 0, -2), new Vector3(0, 0, 2.02f) };
		f.FightersPrefabs = new[] { Fighter("Robot1"), Fighter("Robot2") };
		f.HealthTexture = Blank("Health");
		f.HealthBackground = Blank("HealthBackground");
		f.WinIcon = Blank("WinIcon");
		f.AttackButton = Blank("AttackButton");
		f.BlockButton = Blank("BlockButton");
		f.SecAttackButton = Blank("SecAttackButton");
		f.ForwardButton = Blank("ForwardButton");
		f.BackwardButton = Blank("BackwardButton");
		f.JumpButton = Blank("JumpButton");
		f.MagicButton = Blank("MagicButton");
		f.WinSound = "win";
		f.LooseSound = "loose";
		f.JumpSound = "jump";
		f.AttackSound = new[] { "attack1", "attack2" };
		f.SecondAttackSound = new[] { "secondattack1", "secondattack2" };
		f.BlockSound = new[] { "block1", "block2" };
		f.DamageSound = new[] { "damage1", "damage2" };
		f.MoveSound = new[] { "move1", "move2" };
		new GameObject("SoundPlayer").AddComponent<SoundPlayer>();
		AudioSource lowHealth = new GameObject("sceneNew").AddComponent<AudioSource>();
		// First throws if no file named lowhealth is under Resources/Sounds.
		lowHealth.clip = (AudioClip)Resources.LoadAll("Sounds").First(o => o.name == "lowhealth");
		lowHealth.loop = true;
		// Kept silent here; enabling an AudioSource later plays its clip.
		lowHealth.enabled = false;
		new GameObject("FadeIn").AddComponent<FadeIn>();
		activerek rek = new GameObject("activerek").AddComponent<activerek>();
		rek.rekl = new GameObject("rekl");
		rek.fullbaner = new GameObject("fullbaner");
		rek.gameui = new GameObject("gameui");
	}

	static void Camera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}

	/// <summary>A fighter prefab: every clip Fighter plays, a ragdoll, a right hand and its effects.</summary>
	static Fighter Fighter(string name)
	{
		GameObject root = new GameObject(name);
		// Marked before any component is added, so the prefab never gets Awake or other messages.
		Host.MarkAsset(root);
		Fighter fighter = root.AddComponent<Fighter>();
		fighter.Movable = true;
		fighter.Anim = root.AddComponent<Animation>();
		foreach (string clip in Clips)
			fighter.Anim.AddClip(clip, 1);
		fighter.Rigidbodies = new[] { "Body", "Head" }.Select(part => Child(root, part).AddComponent<Rigidbody>()).ToArray();
		fighter.RightHand = Child(root, "RightHand").transform;
		fighter.Explosion = Effect("Explosion");
		fighter.Smoke = Effect("Smoke");
		return fighter;
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Effect(string name)
	{
		GameObject effect = new GameObject(name);
		Host.MarkAsset(effect);
		effect.AddComponent<LifetimeDestroyer>().LifeTime = 0.5f;
		return effect;
	}

	static Texture2D Blank(string name)
	{
		// A one-pixel texture whose name is what Host.Drawn records as the text of a button or
		// drawn texture.
		Texture2D texture = new Texture2D(1, 1);
		texture.name = name;
		return texture;
	}
}
