/*
 * Loads the saved music and sound volumes from PlayerPrefs, applies them to one music source and
 * three sound sources, and starts a random music track on wake. Other scripts play clips by array
 * index through the Play methods, for example by SendMessage from BallControl and BallModifier.
 * The static SVolumeExternal republishes the sound volume for objects that have no reference to
 * this one.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioManager_Script : MonoBehaviour
{
	public AudioSource MusicSource;
	public float MVolume = 0.5f;
	public AudioSource SoundSource;
	public AudioSource EffectSource;
	public AudioSource BallSource;
	public float SVolume = 0.5f;
	public AudioClip[] MusicClips;
	public AudioClip[] SoundClips;
	public AudioClip[] EffectClips;
	public AudioClip[] BallClips;
	[NonSerialized]
	public static float SVolumeExternal = 1;

	public virtual void Awake()
	{
		MVolume = PlayerPrefs.GetFloat("VolumeM");
		SVolume = PlayerPrefs.GetFloat("VolumeS");
		SVolumeExternal = SVolume;
		MusicSource.volume = MVolume;
		SoundSource.volume = SVolume;
		EffectSource.volume = SVolume;
		BallSource.volume = SVolume;
		// The int overload of Range excludes the maximum, so with 4 clips i is 0 to 3. An empty
		// MusicClips array makes PlayMusic index out of range.
		int i = UnityEngine.Random.Range(0, MusicClips.Length);
		PlayMusic(i);
	}

	public virtual void Start()
	{
		// Already published in Awake, which runs before every Start in the scene.
		SVolumeExternal = SVolume;
		Debug.Log("VolumeExternal " + SVolumeExternal);
	}

	public virtual void PlayMusic(int ClipValue)
	{
		MusicSource.clip = MusicClips[ClipValue];
		MusicSource.Play();
	}

	public virtual void PlaySound(int ClipValue)
	{
		SoundSource.clip = SoundClips[ClipValue];
		SoundSource.Play();
	}

	public virtual void PlayEffect(int ClipValue)
	{
		EffectSource.clip = EffectClips[ClipValue];
		EffectSource.Play();
	}

	public virtual void PlayBall(int ClipValue)
	{
		BallSource.clip = BallClips[ClipValue];
		BallSource.Play();
	}
}
