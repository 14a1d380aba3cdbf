using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the sound effects under Resources/Sounds by name.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {

	public static SoundPlayer Instance;
	public static bool Enabled = true;

	Dictionary<string, AudioClip> sounds = new Dictionary<string, AudioClip>();

	void Awake () {
		Instance = this;
		foreach(Object o in Resources.LoadAll("Sounds"))
		{
			sounds[o.name] = (AudioClip)o;
		}
	}

	/// <summary>
	/// An empty or unknown name plays nothing, and so does a scene without a SoundPlayer. A sound
	/// asked for every frame, such as walking, goes on rather than starting again.
	/// </summary>
	public static void PlaySound(string name)
	{
		if(!Enabled || Instance == null || string.IsNullOrEmpty(name) || !Instance.sounds.ContainsKey(name))
		{
			return;
		}
		AudioSource source = Instance.GetComponent<AudioSource>();
		if(source.isPlaying && source.clip == Instance.sounds[name])
		{
			return;
		}
		source.clip = Instance.sounds[name];
		source.Play();
	}
}
