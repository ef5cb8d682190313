using DarkTonic.MasterAudio;
using ExtensityMethodLibrary;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through MasterAudio. With the sound setting off (saved) the sounds
/// it plays and the registered extra sources (engine, boost) are muted.
/// </summary>
public static class SoundSetting
{
	static List<AudioSource> additionAudios = new List<AudioSource>();

	public static bool soundOn
	{
		get { return PlayerPrefs.GetInt("SoundOn", 1) == 1; }
		set
		{
			PlayerPrefs.SetInt("SoundOn", value ? 1 : 0);
			ExtensityMethod.ClearNullItem(ref additionAudios);
			for (int i = 0; i < additionAudios.Count; i++)
			{
				additionAudios[i].mute = !value;
			}
		}
	}

	/// <summary>
	/// Plays the group; with followTransform its source stays on that transform. Null for no name.
	/// </summary>
	public static AudioSource PlaySound(string soundName, float volume = 1, float pitch = 1, float delay = 0, Transform followTransform = null)
	{
		PlaySoundResult result = followTransform != null
			? MasterAudio.PlaySound3DFollowTransform(soundName, followTransform, volume, pitch, delay)
			: MasterAudio.PlaySound(soundName, volume, pitch, delay);
		if (result.AudioSource != null)
		{
			result.AudioSource.mute = !soundOn;
		}
		return result.AudioSource;
	}

	public static AudioSource PlaySoundWithReturn(string soundName)
	{
		return PlaySound(soundName);
	}

	public static void StopSound(string soundName)
	{
		MasterAudio.StopAllOfSound(soundName);
	}

	/// <summary>
	/// Registers (add true) or releases a source that follows the sound setting.
	/// </summary>
	public static void AdditionSoundAudio(AudioSource source, bool add)
	{
		if (source == null)
		{
			return;
		}
		ExtensityMethod.ClearNullItem(ref additionAudios);
		if (add)
		{
			ExtensityMethod.AddToListWithUniqueCheck(ref additionAudios, source);
			source.mute = !soundOn;
		}
		else
		{
			additionAudios.Remove(source);
		}
	}
}
