/*
 * Removes the bullet when it enters the level's wall, floor or roof, a moving box, or an object
 * tagged Playerrr, matched by name or tag.
 */
using System;
using UnityEngine;

[Serializable]
public class BulletDestroy : MonoBehaviour
{
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.collider.name == "Ge_Wall" || col.collider.name == "Ge_Floor" || col.collider.name == "Ge_Roof" || col.gameObject.tag == "Playerrr" || col.collider.name == "MovingBox")
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
