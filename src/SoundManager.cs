using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioSource musicAudioCSource;
	public AudioSource effectAudioSource;

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		// Muting stops the music; unmuting starts the last music again.
		if (SetManager.Instance.SoundMute) {
			if (musicAudioCSource.isPlaying) {
				musicAudioCSource.Stop ();
			}
		} else if (musicAudioCSource.clip != null && !musicAudioCSource.isPlaying) {
			musicAudioCSource.Play ();
		}
	}

	/// <summary>
	/// Plays the effect once, unless sound is muted.
	/// </summary>
	public void PlayAudio(string name)
	{
		if (!SetManager.Instance.SoundMute) {
			effectAudioSource.PlayOneShot (Resources.Load<AudioClip> (name));
		}
	}

	/// <summary>
	/// Plays the music in a loop, unless sound is muted.
	/// </summary>
	public void PlayBGM(string name)
	{
		if (!SetManager.Instance.SoundMute) {
			musicAudioCSource.clip = Resources.Load<AudioClip> (name);
			musicAudioCSource.loop = true;
			musicAudioCSource.Play ();
		}
	}
}
