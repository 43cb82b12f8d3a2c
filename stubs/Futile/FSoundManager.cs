// Stand-in for the Futile 2D framework's sound manager (FSoundManager). Not the real Futile: it is the
// audio device, so nothing is heard; it records what music plays and the sounds played.
using System.Collections.Generic;

public static class FSoundManager
{
	/// <summary>Stand-in extra: the music playing (resource name), or null.</summary>
	public static string currentMusic;
	/// <summary>Stand-in extra: every sound played since Futile.Init (resource names), oldest first.</summary>
	public static List<string> soundsPlayed = new List<string>();

	public static float volume = 1f;
	public static float soundVolume = 1f;
	public static float musicVolume = 1f;

	public static void Init()
	{
		currentMusic = null;
		soundsPlayed.Clear();
		volume = soundVolume = musicVolume = 1f;
	}

	public static void PlaySound(string resourceName)
	{
		PlaySound(resourceName, 1f);
	}

	public static void PlaySound(string resourceName, float volume)
	{
		soundsPlayed.Add(resourceName);
	}

	public static void PlayMusic(string resourceName)
	{
		PlayMusic(resourceName, 1f);
	}

	public static void PlayMusic(string resourceName, float volume)
	{
		currentMusic = resourceName;
	}

	public static void StopMusic()
	{
		currentMusic = null;
	}
}
