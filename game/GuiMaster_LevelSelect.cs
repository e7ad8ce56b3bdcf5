/*
 * Runs the level select screen's buttons: each asks a shared audio object to play a click by
 * message, and the navigation buttons then load the Menu, Store or Trophies scene.
 */
using UnityEngine;
using System;

[Serializable]
public class GuiMaster_LevelSelect : MonoBehaviour
{
	private GameObject AudioInterfaceManager;

	public virtual void Start()
	{
		AudioInterfaceManager = GameObject.FindGameObjectWithTag( "AudioInterfaceManager" );
	}

	/// <summary>
	/// Every button here depends on an object tagged AudioInterfaceManager that was found in Start.
	/// </summary>
	public virtual void BackButton()
	{
		AudioInterfaceManager.SendMessage( "PlayClickSound" );
		Application.LoadLevel( "Menu" );
	}

	public virtual void StoreButton()
	{
		AudioInterfaceManager.SendMessage( "PlayClickSound" );
		Application.LoadLevel( "Store" );
	}

	public virtual void TrophiesButton()
	{
		AudioInterfaceManager.SendMessage( "PlayClickSound" );
		Application.LoadLevel( "Trophies" );
	}

	/// <summary>
	/// Sends the same click as the navigation buttons, but loads no scene afterward.
	/// </summary>
	public virtual void PlayClickSound()
	{
		AudioInterfaceManager.SendMessage( "PlayClickSound" );
	}
}
