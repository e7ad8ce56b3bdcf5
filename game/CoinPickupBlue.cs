/*
 * When the player enters the coin's trigger, adds coinValue to both the total and blue scores,
 * spawns the pickup effect for three seconds and removes the coin.
 */
using System;
using UnityEngine;

[Serializable]
public class CoinPickupBlue : MonoBehaviour
{
	public Transform coinEffect;
	public int coinValue = 10;

	public virtual void OnTriggerEnter(Collider info)
	{
		if (info.tag == "Player")
		{
			ScriptLabel.currentScore += coinValue;
			ScriptLabel.currentScoreBlue += coinValue;
			Transform tmp = (Transform)UnityEngine.Object.Instantiate(coinEffect, transform.position, transform.rotation);
			UnityEngine.Object.Destroy(tmp.gameObject, 3);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
