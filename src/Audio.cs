using UnityEngine;

/// <summary>
/// Plays effects and music through FSoundManager at the volumes saved by the settings page. The
/// volumes are read at each call, so a slider change is heard on the next sound.
/// </summary>
public class Audio : ScriptableObject
{
	private const string MenuButtonSound = "Menu/button_menu_22k";

	private string _currentMusic;

	public void PlaySound(string sound)
	{
		FSoundManager.PlaySound(sound, PlayerPrefs.GetFloat(SaveDataTags.sfxVolume));
	}

	/// <summary>
	/// The track already playing is not restarted when a page of the same scene asks for it
	/// again; the settings page always restarts it, as it stops the music while a slider moves.
	/// </summary>
	public void PlayMusic(string music, MusicScene scene)
	{
		if (scene != MusicScene.SettingsScene && music == _currentMusic)
		{
			return;
		}

		_currentMusic = music;
		FSoundManager.PlayMusic(music, PlayerPrefs.GetFloat(SaveDataTags.trackVolume));
	}

	public void HandleMenuButtonAudioRelease(FButton button)
	{
		PlaySound(MenuButtonSound);
	}
}
