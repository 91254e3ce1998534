using UnityEngine;

/// <summary>
/// One in each scene. Clips are found by name; nothing plays while the sound is muted.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager Instance;

	public AudioSource musicAudioCSource;
	public AudioSource effectAudioSource;
	public AudioClip[] clips;

	void Awake()
	{
		Instance = this;
	}

	AudioClip GetClip(string name)
	{
		foreach (AudioClip c in clips)
			if (c.name == name)
				return c;
		return null;
	}

	public void PlayAudio(string name)
	{
		if (!SetManager.Instance.SoundMute)
			effectAudioSource.PlayOneShot(GetClip(name));
	}

	public void PlayBGM(string name)
	{
		musicAudioCSource.clip = GetClip(name);
		musicAudioCSource.loop = true;
		PlayBGM();
	}

	// Stops the music while muted, plays it otherwise.
	public void PlayBGM()
	{
		if (SetManager.Instance.SoundMute)
			musicAudioCSource.Stop();
		else
			musicAudioCSource.Play();
	}
}
