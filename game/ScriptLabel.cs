/*
 * Holds static counters shared by all scripts. When BallDies is set, Update adds one death and
 * clears the flag. Every second death on this instance sets GuiMaster_Level.BallDeathString and
 * restarts the instance count.
 */
using UnityEngine;

[System.Serializable]
public class ScriptLabel : MonoBehaviour {
	[System.NonSerialized]
	public static int currentScore;
	[System.NonSerialized]
	public static int currentScoreBlue;
	[System.NonSerialized]
	public static int currentScoreRed;
	[System.NonSerialized]
	public static int currentDeaths;
	public bool BallDies;
	public int BallDeathSaysCount;
	
	public virtual void  Update (){
		if(BallDies)
		{
			currentDeaths++;
			BallDeathSaysCount++;
			BallDies = false;
		}
		if(BallDeathSaysCount == 2)
		{
			GuiMaster_Level.BallDeathString = true;
			BallDeathSaysCount = 0;
		}
	}
}
