using UnityEngine;

/// <summary>
/// The car's engine sound, looping while a run goes on. It follows the sound switch.
/// </summary>
public class LineCarAudio : MonoBehaviour {

	public AudioSource source;

	void Awake()
	{
		source.loop = true;
	}

	void Update()
	{
		source.mute = SetManager.Instance.SoundMute;
	}
}
