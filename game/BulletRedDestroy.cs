/*
 * Removes the bullet when it enters a trigger whose collider is tagged RedSolid.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletRedDestroy : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.collider.tag == "RedSolid")
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
