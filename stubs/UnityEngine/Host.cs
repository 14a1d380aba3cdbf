// Stand-in for Unity (not Unity itself): the scene, its frame and level loads, which the host program
// runs, with the time, input, screen and application values the game's scripts read.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// The host's side: builds levels, marks prefabs as assets, sets the input and runs frames.
	/// </summary>
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> doomed = new List<Object>();
		internal static readonly List<(AudioSource Source, AudioClip Clip)> heard = new List<(AudioSource, AudioClip)>();
		static HashSet<(SphereCollider, SphereCollider)> contacts = new HashSet<(SphereCollider, SphereCollider)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>The keys held, the touches (screen points from the bottom left) and the mouse (GUI point from the top left, null when up).</summary>
		public static readonly HashSet<KeyCode> Keys = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> keysBefore = new HashSet<KeyCode>();
		public static Vector2[] Touches = new Vector2[0];
		public static Vector2? Mouse;
		static bool mouseBefore;

		/// <summary>What OnGUI drew in the last frame.</summary>
		public static readonly List<(string What, Rect Where, string Text, Texture2D Image)> Drawn = new List<(string, Rect, string, Texture2D)>();

		/// <summary>An asset, such as a prefab, stays out of the scene: no messages, not found by Find.</summary>
		public static void MarkAsset(GameObject prefab)
		{
			prefab.asset = true;
		}

		/// <summary>Empties the scene and sets time and input back to their start.</summary>
		public static void Reset()
		{
			objects.ToList().ForEach(Kill);
			doomed.Clear();
			heard.Clear();
			Keys.Clear();
			Touches = new Vector2[0];
			Mouse = null;
			Time.timeScale = 1;
			Time.timeSinceLevelLoad = 0;
			Application.loadedLevelName = "";
		}

		/// <summary>Every object not kept by DontDestroyOnLoad goes, then build makes the level's objects.</summary>
		public static void LoadLevel(string name, int index, Action build)
		{
			objects.Where(g => g.transform.parent == null && !g.kept).ToList().ForEach(Kill);
			Application.loadedLevelName = name;
			Application.loadedLevel = index;
			Time.timeSinceLevelLoad = 0;
			build();
		}

		public static void Frame(float seconds = 1 / 30f)
		{
			Time.Advance(seconds);
			List<MonoBehaviour> fresh;
			while ((fresh = Scripts().Where(b => !b.started).ToList()).Count > 0)
			{
				foreach (MonoBehaviour b in fresh)
				{
					Awake(b);
					b.started = true;
					Send(b, "Start");
				}
			}
			List<MonoBehaviour> scripts = Scripts().ToList();
			scripts.ForEach(b => Send(b, "Update"));
			scripts.ForEach(b => Send(b, "FixedUpdate"));
			Physics();
			foreach (Animation a in Live<Animation>().Where(a => a.enabled))
				a.Tick(Time.deltaTime);
			Drawn.Clear();
			Scripts().ToList().ForEach(b => Send(b, "OnGUI"));
			foreach (AudioSource source in Live<AudioSource>())
				source.Tick(seconds);
			foreach ((AudioSource Source, AudioClip Clip) h in heard)
				Console.WriteLine("audio: " + h.Clip.name + " on " + h.Source.gameObject.name);
			heard.Clear();
			keysBefore.Clear();
			keysBefore.UnionWith(Keys);
			mouseBefore = Mouse.HasValue;
			doomed.ToList().ForEach(Kill);
			doomed.Clear();
		}

		static void Physics()
		{
			foreach (Rigidbody body in Live<Rigidbody>().Where(r => !r.isKinematic))
				body.transform.position += body.velocity * Time.deltaTime;
			SphereCollider[] spheres = Live<SphereCollider>().ToArray();
			var touching = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < spheres.Length; i++)
			{
				for (int j = i + 1; j < spheres.Length; j++)
				{
					SphereCollider a = spheres[i], b = spheres[j];
					if (Vector3.Distance(a.transform.position, b.transform.position) > a.radius + b.radius)
						continue;
					touching.Add((a, b));
					if (contacts.Contains((a, b)))
						continue;
					foreach (MonoBehaviour m in a.GetComponents<MonoBehaviour>())
						Send(m, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
					foreach (MonoBehaviour m in b.GetComponents<MonoBehaviour>())
						Send(m, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			}
			contacts = touching;
		}

		internal static IEnumerable<GameObject> Live()
		{
			return objects.Where(g => g.InScene && g.activeInHierarchy);
		}

		internal static IEnumerable<T> Live<T>() where T : Component
		{
			return Live().SelectMany(g => g.components.OfType<T>()).ToList();
		}

		static IEnumerable<MonoBehaviour> Scripts()
		{
			return Live<MonoBehaviour>().Where(b => b.enabled);
		}

		/// <summary>Awake comes once, when the behaviour is in the scene and its object active.</summary>
		internal static void Awake(MonoBehaviour b)
		{
			if (!b.awoken && b.gameObject.InScene && b.gameObject.activeInHierarchy)
			{
				b.awoken = true;
				Send(b, "Awake");
			}
		}

		/// <summary>A message is a method found by name, private ones included; what it throws is logged.</summary>
		static void Send(MonoBehaviour b, string message, params object[] args)
		{
			if (b.destroyed || !b.enabled || !b.gameObject.activeInHierarchy)
				return;
			MethodInfo method;
			if (!messages.TryGetValue((b.GetType(), message), out method))
				messages[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try
			{
				if (method != null)
					method.Invoke(b, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		static void Kill(Object obj)
		{
			if (obj is Component)
			{
				((Component)obj).gameObject.components.Remove((Component)obj);
				obj.destroyed = true;
				return;
			}
			Transform t = ((GameObject)obj).transform;
			if (t.parentTransform != null)
				t.parentTransform.children.Remove(t);
			t.Walk(child =>
			{
				child.gameObject.destroyed = true;
				child.gameObject.components.ForEach(c => c.destroyed = true);
				objects.Remove(child.gameObject);
			});
		}

		internal static bool Clicked(Rect rect)
		{
			return Mouse.HasValue && !mouseBefore && rect.Contains(Mouse.Value);
		}

		internal static bool Held(Rect rect)
		{
			return Mouse.HasValue && rect.Contains(Mouse.Value);
		}
	}

	public static class Time
	{
		/// <summary>The frame's time times timeScale.</summary>
		public static float deltaTime { get; private set; }
		public static float timeScale { get; set; } = 1;
		public static float timeSinceLevelLoad { get; internal set; }

		internal static void Advance(float seconds)
		{
			deltaTime = seconds * timeScale;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public enum KeyCode { None, Space, A, Q, W, Escape, LeftControl, F1 }

	public struct Touch
	{
		public Vector2 position;
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key)
		{
			return Host.Keys.Contains(key);
		}

		/// <summary>True in the first frame of a hold only.</summary>
		public static bool GetKeyDown(KeyCode key)
		{
			return Host.Keys.Contains(key) && !Host.keysBefore.Contains(key);
		}

		public static Touch[] touches { get { return Host.Touches.Select(p => new Touch { position = p }).ToArray(); } }
	}

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public enum RuntimePlatform { LinuxPlayer, WP8Player }

	public static class Application
	{
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		/// <summary>Prints the address and opens nothing.</summary>
		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL: " + url);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		/// <summary>The exception's type and message, and where it was thrown.</summary>
		public static void LogException(Exception exception)
		{
			Console.WriteLine(exception.GetType().Name + ": " + exception.Message + (exception.StackTrace ?? "").Split('\n')[0]);
		}
	}
}
