/*
 * Plays effects and music through two serialized sources. The static methods reach them through
 * the instance that Awake sets, so a SoundManager must have woken first. Each mute call toggles
 * its source, PlaySFX skips effects while the effect source is muted, and music starts in Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;

	public AudioClip buttonClick;
	public AudioClip swhoop;

	[SerializeField] AudioSource sfxSource;
	[SerializeField] AudioSource musicSource;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		musicSource.Play();
	}

	public static void PlayButtonClick()
	{
		PlaySFX(instance.buttonClick, 1);
	}

	public static void PlaySFXDelay(AudioClip clip, float delay, float volume)
	{
		instance.DelayAction(() => PlaySFX(clip, volume), delay);
	}

	static void PlaySFX(AudioClip clip, float volume)
	{
		if (!instance.GetMutedSFX())
		{
			instance.sfxSource.PlayOneShot(clip, volume);
		}
	}

	public void SetMuteSFX()
	{
		sfxSource.mute = !sfxSource.mute;
	}

	public void SetMuteMusic()
	{
		musicSource.mute = !musicSource.mute;
	}

	public bool GetMutedSFX()
	{
		return sfxSource.mute;
	}

	public bool GetMutedMusic()
	{
		return musicSource.mute;
	}
}
