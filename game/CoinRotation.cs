/*
 * Spins the coin 1.2 degrees about its own up axis on each physics step.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinRotation : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void FixedUpdate()
	{
		transform.Rotate(Vector3.up * 1.2f);
	}
}
