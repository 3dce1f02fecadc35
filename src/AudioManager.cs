using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager instance;
	public AudioSource AS_SOUND;
	public AudioSource AS_MUSIC;
	/// <summary>
	/// One clip per AudioClipType, in the enum's order.
	/// </summary>
	public List<AudioClip> listAudioClip;

	void Awake () {
		instance = this;
	}

	public void PlaySound (AudioClipType type)
	{
		if (GameManager.dataSave.isSoundOn) {
			AS_SOUND.clip = listAudioClip [(int)type];
			AS_SOUND.Play ();
		}
	}

	/// <summary>
	/// The clip becomes the looping music even while music is off, so turning it on plays it.
	/// </summary>
	public void PlayMusic (AudioClipType type)
	{
		AS_MUSIC.clip = listAudioClip [(int)type];
		AS_MUSIC.loop = true;
		if (GameManager.dataSave.isMusicOn)
			AS_MUSIC.Play ();
	}

	public void ChangeSoundStatus ()
	{
		GameManager.dataSave.isSoundOn = !GameManager.dataSave.isSoundOn;
		GameManager.SaveData ();
		if (!GameManager.dataSave.isSoundOn)
			AS_SOUND.Stop ();
	}

	public void ChangeMusicStatus ()
	{
		GameManager.dataSave.isMusicOn = !GameManager.dataSave.isMusicOn;
		GameManager.SaveData ();
		if (GameManager.dataSave.isMusicOn)
			AS_MUSIC.Play ();
		else
			AS_MUSIC.Stop ();
	}
}
