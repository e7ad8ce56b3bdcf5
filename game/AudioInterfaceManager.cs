/*
 * Keeps one interface audio object alive across scene loads and, every frame, copies the saved
 * effect and music volumes from PlayerPrefs onto its two sources. The static IsActive flag records
 * that a copy exists, and DestroyAudioInterfaceManager clears it so that a later Awake can keep a
 * new one.
 */
using System;
using UnityEngine;

[Serializable]
public class AudioInterfaceManager : MonoBehaviour
{
	public AudioSource MusicSource;
	public AudioSource EffectSource;
	public bool MainMenu;
	[NonSerialized]
	public static bool IsActive;
	[NonSerialized]
	public static float InterfaceSound = 0.5f;
	[NonSerialized]
	public static float InterfaceMusic = 0.5f;

	public virtual void Awake()
	{
		// Every copy after the first destroys itself, so only the first survives.
		if (!IsActive)
		{
			IsActive = true;
			UnityEngine.Object.DontDestroyOnLoad(transform.gameObject);
		}
		else
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Update()
	{
		// GetFloat returns 0 for a key that was never saved, which silences both sources.
		InterfaceSound = PlayerPrefs.GetFloat("VolumeS");
		InterfaceMusic = PlayerPrefs.GetFloat("VolumeM");
		MusicSource.volume = InterfaceMusic;
		EffectSource.volume = InterfaceSound;
	}

	public virtual void PlayClickSound()
	{
		EffectSource.Play();
	}

	public virtual void DestroyAudioInterfaceManager()
	{
		IsActive = false;
		UnityEngine.Object.Destroy(gameObject);
	}
}
