/*
 * Sends ChangeColorEvent to a PlayMaker state machine each time Space is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class ChangeColorEventScript : MonoBehaviour
{
	public PlayMakerFSM ColorChangeFSM;

	public virtual void Update()
	{
		if (CFInput.GetKeyDown(KeyCode.Space))
		{
			ColorChangeFSM.Fsm.Event("ChangeColorEvent");
		}
	}

	/// <summary>
	/// Replaces the field with the state machine found on the object named _StateControl.
	/// </summary>
	public virtual void Main()
	{
		ColorChangeFSM = GameObject.Find("_StateControl").GetComponent<PlayMakerFSM>();
	}
}
