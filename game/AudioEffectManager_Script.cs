using System;
using UnityEngine;

[Serializable]
public class AudioEffectManager_Script : MonoBehaviour
{
	public void Start()
	{
		// AudioManager_Script's Awake has stored the saved volume by now.
		audio.volume = AudioManager_Script.SVolumeExternal;
	}
}
