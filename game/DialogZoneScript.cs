/*
 * Shows a randomly picked entry from Messages in the level GUI, through the static DialogZone flag
 * and DialogZoneText, while the player is inside the trigger. Three modes can be combined.
 * PlayOnStay shows the text while the player is present and hides it on exit. PlayOnce shows it
 * once per zone and clears it LifeTime seconds after exit. PlayAlways shows it again only after a
 * Cooldown that starts on exit.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class DialogZoneScript : MonoBehaviour
{
	public bool PlayOnStay;
	public bool PlayOnce;
	public int LifeTime = 5;
	public bool PlayAlways;
	public int Cooldown = 5;
	public string[] Messages;
	private int MessageID;
	private bool Played;
	private bool ReplayReady = true;
	private bool ReplayLoading;

	public virtual void OnTriggerStay(Collider player)
	{
		if (player.gameObject.tag == "Player")
		{
			if (PlayOnStay)
			{
				// A new message is picked on every physics step while inside, so with several
				// messages the text can keep changing.
				MessageID = UnityEngine.Random.Range(0, Messages.Length);
				GuiMaster_Level.DialogZone = true;
				GuiMaster_Level.DialogZoneText = Messages[MessageID];
			}
			if (PlayOnce && !Played)
			{
				MessageID = UnityEngine.Random.Range(0, Messages.Length);
				GuiMaster_Level.DialogZone = true;
				GuiMaster_Level.DialogZoneText = Messages[MessageID];
				Played = true;
			}
			if (PlayAlways && ReplayReady)
			{
				MessageID = UnityEngine.Random.Range(0, Messages.Length);
				ReplayReady = false;
				GuiMaster_Level.DialogZoneText = Messages[MessageID];
				GuiMaster_Level.DialogZone = true;
			}
		}
	}

	/// <summary>
	/// As a coroutine, the waits run after the exit; a PlayOnce wait delays the PlayAlways block
	/// below it.
	/// </summary>
	public virtual IEnumerator OnTriggerExit(Collider player)
	{
		if (player.gameObject.tag == "Player")
		{
			if (PlayOnStay)
			{
				GuiMaster_Level.DialogZoneText = string.Empty;
				GuiMaster_Level.DialogZone = false;
			}
			if (PlayOnce && Played)
			{
				yield return new WaitForSeconds(LifeTime);
				GuiMaster_Level.DialogZone = false;
				GuiMaster_Level.DialogZoneText = string.Empty;
			}
			if (PlayAlways && !ReplayLoading)
			{
				ReplayLoading = true;
				GuiMaster_Level.DialogZoneText = string.Empty;
				GuiMaster_Level.DialogZone = false;
				yield return new WaitForSeconds(Cooldown);
				ReplayReady = true;
				ReplayLoading = false;
			}
		}
	}
}
