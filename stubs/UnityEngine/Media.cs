// Stand-in for Unity (not Unity itself): animation clocks, audio, resources, plain physics and the
// Android ad call. Nothing is heard: a clip that starts playing is printed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class AnimationState
	{
		public string name;
		public float length;
		public float speed = 1;
		internal float time;
		internal bool playing;

		public float normalizedTime { get { return time / length; } }

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	/// <summary>Named clips with a length; a playing state runs by deltaTime times speed and stops, back at 0, at its end.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> states = new List<AnimationState>();

		/// <summary>The host gives the clips.</summary>
		public void AddClip(string name, float length)
		{
			states.Add(new AnimationState { name = name, length = length });
		}

		public AnimationState this[string name] { get { return states.Find(s => s.name == name); } }

		/// <summary>False for an unknown clip; the others stop and go back to 0, a playing one goes on.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if (state == null)
				return false;
			states.Where(s => s != state).ToList().ForEach(Rewind);
			state.playing = true;
			return true;
		}

		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.playing;
		}

		public void Stop()
		{
			states.ForEach(Rewind);
		}

		static void Rewind(AnimationState s)
		{
			s.playing = false;
			s.time = 0;
		}

		public IEnumerator GetEnumerator()
		{
			return states.GetEnumerator();
		}

		internal void Tick(float deltaTime)
		{
			foreach (AnimationState s in states.Where(s => s.playing))
			{
				if ((s.time += deltaTime * s.speed) >= s.length)
					Rewind(s);
			}
		}

		internal override Object Clone()
		{
			Animation copy = (Animation)base.Clone();
			copy.states = states.ConvertAll(s => s.Copy());
			return copy;
		}
	}

	/// <summary>Its length is read from the .wav header.</summary>
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}

	/// <summary>Plays until the clip's length has passed; a disabled source plays nothing, and enabling one plays its clip.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		float time;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			if (!enabled || clip == null)
				return;
			time = 0;
			isPlaying = true;
			Host.heard.Add((this, clip));
		}

		public void Stop()
		{
			isPlaying = false;
			Host.heard.RemoveAll(h => h.Source == this);
		}

		internal override void Switched()
		{
			if (enabled)
				Play();
			else
				Stop();
		}

		internal void Tick(float seconds)
		{
			if (isPlaying && (time += seconds) >= clip.length)
			{
				time -= clip.length;
				isPlaying = loop;
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object[] LoadAll(string path)
		{
			return LoadAll(path, typeof(Object));
		}

		/// <summary>The files under Resources/path beside the program, subfolders included, named by the file name.</summary>
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if (!Directory.Exists(folder))
				return new Object[0];
			return Directory.GetFiles(folder, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(Load).Where(o => o != null && systemTypeInstance.IsInstanceOfType(o)).ToArray();
		}

		static Object Load(string file)
		{
			Object asset;
			if (loaded.TryGetValue(file, out asset))
				return asset;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file))
			{
				case ".txt":
					asset = new TextAsset { name = name, text = File.ReadAllText(file) };
					break;
				case ".wav":
					byte[] header = new byte[44];
					using (FileStream stream = File.OpenRead(file))
						stream.ReadExactly(header);
					// Canonical header: bytes per second at 28, data size at 40.
					asset = new AudioClip { name = name, length = BitConverter.ToInt32(header, 40) / (float)BitConverter.ToInt32(header, 28) };
					break;
				default:
					return null;
			}
			return loaded[file] = asset;
		}
	}

	/// <summary>AddForce is a velocity change (mass 1); a body that is not kinematic moves by its velocity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic;

		public void AddForce(Vector3 force)
		{
			velocity += force;
		}
	}

	/// <summary>Two spheres that come to touch send OnCollisionEnter to both objects' behaviours.</summary>
	public class SphereCollider : Component
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	/// <summary>The ad service's stand-in: CallStatic prints the class and method and does nothing else.</summary>
	public class AndroidJavaObject
	{
		readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			Console.WriteLine("AndroidJavaObject: " + className + "." + methodName + "()");
		}
	}
}
