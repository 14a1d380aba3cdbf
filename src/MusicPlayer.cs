/*
 * Plays background music picked at random from AudioClips under the Resources folders "Music",
 * "Music/Menu" and "Music/Game". The first instance to Start claims Instance, loads the three
 * lists and starts a track; later ones remove themselves. Each Update stops playback while Enabled
 * is false. In Win or Loose mode it stops the track; otherwise it starts a new random clip
 * whenever none is playing. The menu list is used when no UserInterface exists, the game list when
 * one does, and the general list when the chosen one is empty.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(AudioSource))]
public class MusicPlayer : MonoBehaviour
{
	public static MusicPlayer Instance;
	/// <summary>
	/// Static, so shared by every instance. Awake sets both false on the WP8Player platform.
	/// </summary>
	public static bool IsAvailable = true;
	public static bool Enabled = true;

	List<AudioClip> sounds, menu_sounds, game_sounds;

    private bool looped = false;

    /// <summary>
    /// True only while UserInterface.Instance is null.
    /// </summary>
    private bool InMenu
    {
        get
        {
            if (UserInterface.Instance != null)
                return false;
            return true;
        }
    }

    void Awake()
	{
		if (Application.platform == RuntimePlatform.WP8Player) {
			IsAvailable = false;
			Enabled = false;
		}
		// This runs in Awake before Start's duplicate check, so a duplicate also survives scene
		// loads until Start removes it.
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
        if (Instance == null)
        {
            Instance = this;
            sounds = new List<AudioClip>();
            menu_sounds = new List<AudioClip>();
            game_sounds = new List<AudioClip>();

            LoadSounds();
            PlayRandomTrack();
        }
		else
		{
			Component[] c = gameObject.GetComponents<Component>();
			// Three components means just Transform, the required AudioSource and this script, so
			// the whole object goes. Otherwise only this component is removed and the rest stay.
			if (c.Length == 3)
				Destroy(this.gameObject);
			else
				Destroy(this);
		}
	}

	void LoadSounds()
	{
		Object[] tempSounds = Resources.LoadAll("Music");
		foreach (Object o in tempSounds)
		{
			// Every asset in these folders must be an AudioClip; the cast throws for any other
			// type.
			AudioClip clip = (AudioClip)o;
			sounds.Add(clip);
		}
		Object[] tempSoundsMenu = Resources.LoadAll("Music/Menu");
		foreach (Object o in tempSoundsMenu)
		{
			AudioClip clip = (AudioClip)o;
			menu_sounds.Add(clip);
		}
		Object[] tempSoundsGame = Resources.LoadAll("Music/Game");
		foreach(Object o in tempSoundsGame)
		{
			AudioClip clip = (AudioClip)o;
			game_sounds.Add(clip);
		}
	}

	/// <summary>
	/// Loop is off so the clip ends and Update picks another. A bad index or a missing AudioSource
	/// is swallowed by the catch.
	/// </summary>
	void PlayAll(int i)
	{
		if (Enabled)
		{
            try
            {
                GetComponent<AudioSource>().clip = sounds[i];
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Play();
            }
            catch { }
		}
	}

    void PlayMenu(int i)
    {
        if (Enabled)
        {
            try
            {
                GetComponent<AudioSource>().clip = menu_sounds[i];
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Play();
            }
            catch { }
        }
    }

    void PlayGame(int i)
    {
        if (Enabled)
        {
            try
            {
                GetComponent<AudioSource>().clip = game_sounds[i];
                GetComponent<AudioSource>().loop = false;
                GetComponent<AudioSource>().Play();
            }
            catch { }
        }
    }

	void Update()
	{
		// Stops the source on every frame that Enabled is false.
		if (!Enabled)
		{
			GetComponent<AudioSource>().Stop();
			return;
		}
        else
        {
            if (!GetComponent<AudioSource>().enabled)
                GetComponent<AudioSource>().enabled = true;
        }
		if (!GetComponent<AudioSource>().isPlaying)
		{
            PlayRandomTrack();
		}
		if (UserInterface.Instance != null)
        {
            // In Win or Loose mode any playing track is stopped.
            if (UserInterface.Instance.Mode == InterfaceMode.Loose || UserInterface.Instance.Mode == InterfaceMode.Win)
            {
                if (Enabled && GetComponent<AudioSource>().isPlaying)
                {
                    GetComponent<AudioSource>().Stop();
                }
            }
            else
            {
                if ( Enabled && !GetComponent<AudioSource>().isPlaying)
                {
                    PlayRandomTrack();
                }
            }
		} else
        {
            if (Enabled && !GetComponent<AudioSource>().isPlaying)
            {
                PlayRandomTrack();
            }
        }
    }

    /// <summary>
    /// A random clip from the general list plays only when the source is idle. If that list is
    /// empty, Range(0, 0) gives 0 and PlayAll's catch swallows the failed index.
    /// </summary>
    public void PlayRandomTrack()
    {
            if (InMenu && menu_sounds.Count > 0)
            {
                PlayRandomTrackMenu();
                return;
            }
            if (!InMenu && game_sounds.Count > 0)
            {
                PlayRandomTrackGame();
                return;
            }
        if (!GetComponent<AudioSource>().isPlaying)
        {
            int index = Random.Range(0, sounds.Count);
            PlayAll(index);
        }
    }

    void PlayRandomTrackMenu()
    {
        // Any track of the list, the last one included.
        int index = Random.Range(0, menu_sounds.Count);
        PlayMenu(index);
    }

    void PlayRandomTrackGame()
    {
        // The integer Range excludes its maximum, so 4 clips give an index from 0 to 3.
        int index = Random.Range(0, game_sounds.Count);
        PlayGame(index);
    }
}
