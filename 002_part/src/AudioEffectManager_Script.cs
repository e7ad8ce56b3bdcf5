using System;
using UnityEngine;

[Serializable]
public class AudioEffectManager_Script : MonoBehaviour
{
	public void Start()
	{
		// Reads 1 unless AudioManager_Script's Start already ran and stored the saved volume.
		audio.volume = AudioManager_Script.SVolumeExternal;
	}
}
