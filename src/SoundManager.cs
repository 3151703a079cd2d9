/*
 * Plays the main background music and the sound effects, loaded by name from Resources/Sound, on
 * two audio sources that the home page's toggles mute.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static SoundManager instance;
	[HideInInspector]
	public bool bReady;

	private AudioSource BGSource;
	private AudioSource SoundSource;

	void Awake()
	{
		instance = this;
		BGSource = gameObject.AddComponent<AudioSource>();
		BGSource.loop = true;
		SoundSource = gameObject.AddComponent<AudioSource>();
		bReady = true;
	}

	public void PlayMainBGM()
	{
		BGSource.clip = Resources.Load<AudioClip>("Sound/MainBGM");
		BGSource.Play();
	}

	public void PlayAudioClip(string name)
	{
		SoundSource.PlayOneShot(Resources.Load<AudioClip>("Sound/" + name));
	}

	public void MuteAudioBg(bool bMute)
	{
		BGSource.mute = bMute;
	}

	public void MuteAudioSound(bool bMute)
	{
		SoundSource.mute = bMute;
	}
}
