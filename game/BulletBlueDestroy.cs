/*
 * Removes the bullet when it enters a trigger whose collider is tagged BlueSolid.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletBlueDestroy : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.collider.tag == "BlueSolid")
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
