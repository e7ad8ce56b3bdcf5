/*
 * Escape toggles a pause: time stops, this object's audio pauses and the menu shows, and the next
 * press reverses each step.
 */
using UnityEngine;
using System;

[Serializable]
public class GameMaster : MonoBehaviour
{
	public virtual void Update()
	{
		// Only a timeScale of exactly 0 or 1 reacts; any other value ignores Escape.
		if ( CFInput.GetKeyDown( KeyCode.Escape ) && Time.timeScale==0 )
		{
			UnPauseGame();
		}
		else if ( CFInput.GetKeyDown( KeyCode.Escape ) && Time.timeScale==1 )
		{
			PauseGame();
		}
	}

	public GameObject menu;

	public virtual void PauseGame()
	{
		Time.timeScale = 0;
		audio.Pause();
		menu.SetActive( true );
		print( "Paused" );
	}

	public virtual void UnPauseGame()
	{
		Time.timeScale = 1;
		audio.Play();
		menu.SetActive( false );
		print( "UnPaused" );
	}
}
