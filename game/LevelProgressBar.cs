/*
 * Each frame stores the player's x as a percentage of the start-to-end span. For example, with
 * start 0, end 200 and player at 50, the result is 25. Outside the span the value goes below 0 or
 * above 100.
 */
using UnityEngine;

[System.Serializable]
public class LevelProgressBar : MonoBehaviour {
	public float levelProgress;
	public Transform trackerPlayer;
	public Transform trackerStart;
	public Transform trackerEnd;
	
	public virtual void  Update (){
		float LevelLength= trackerEnd.position.x - trackerStart.position.x;
		float PlayerPos= trackerPlayer.position.x - trackerStart.position.x;
		float Progress = ((PlayerPos / LevelLength) * 100);
		
		this.levelProgress = Progress;
	}
}
