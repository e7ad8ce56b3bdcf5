/*
 * Finishes a level when the player enters this object's trigger collider, or when SkipLevelNow is
 * called. Either way it hides the touch controls, plays a sound and adds the level's ScriptLabel
 * counters to running PlayerPrefs totals. It then records completion and stars in MadLevelProfile
 * and hands the star count to GuiMaster_Level through the static EndLevelScore, which that class's
 * Update turns into the end panel. The trigger path waits 2.8 seconds of scaled time before
 * grading, while the skip path grades at once and then forces three stars.
 */
using UnityEngine;
using System.Collections;
using System;
using MadLevelManager;

[Serializable]
public class EndLevelScript : MonoBehaviour
{
	/// <summary>
	/// Level key under which completion and star booleans are written to MadLevelProfile.
	/// </summary>
	public string ActualLevel;
	/// <summary>
	/// Score thresholds: at least score_3 earns three stars, at least score_2 earns two, and
	/// anything lower earns one.
	/// </summary>
	public int score_3;
	public int score_2;
	public GameObject TouchControls;
	public Transform StarEffect;
	/// <summary>
	/// Found by tag in Awake, so an object tagged AudioManager must exist by then or the later
	/// SendMessage calls hit a null reference.
	/// </summary>
	private GameObject AudioManager;

	public EndLevelScript()
	{
		ActualLevel = "Nivel1";
		score_3 = 1000;
		score_2 = 500;
	}

	public virtual void Awake()
	{
		AudioManager = GameObject.FindGameObjectWithTag("AudioManager");
	}

	/// <summary>
	/// Unity runs an IEnumerator OnTriggerEnter as a coroutine, which lets the grading wait below;
	/// colliders not tagged Player are ignored.
	/// </summary>
	public virtual IEnumerator OnTriggerEnter( Collider info )
	{
		if ( info.tag=="Player" )
		{
			TouchControls.SetActive( false );

			// STAR EFFECT
			Instantiate( StarEffect, transform.position, transform.rotation );

			// Disabling the collider stops a second entry from adding the totals again and
			// starting another grading coroutine.
			GetComponent<Collider>().enabled = false;

			// SOUND
			AudioManager.SendMessage( "PlayEffect", 1 );               

			// The ScriptLabel counters hold this level only; here they are added onto the running
			// totals across all levels.
			PlayerPrefs.SetInt( "TotalDeaths", PlayerPrefs.GetInt( "TotalDeaths" ) + ScriptLabel.currentDeaths );
			PlayerPrefs.SetInt( "TotalScore", PlayerPrefs.GetInt( "TotalScore" ) + ScriptLabel.currentScore );
			PlayerPrefs.SetInt( "TotalScoreRed", PlayerPrefs.GetInt( "TotalScoreRed" ) + ScriptLabel.currentScoreRed );
			PlayerPrefs.SetInt( "TotalScoreBlue", PlayerPrefs.GetInt( "TotalScoreBlue" ) + ScriptLabel.currentScoreBlue );

			// Twenty or more deaths in this one level sets the trophy flag.
			if ( ScriptLabel.currentDeaths >= 20 )
				PlayerPrefs.SetInt( "Trophie04", 1 );


			// Measured in scaled time, so pausing (timeScale 0) stretches this delay.
			yield return new WaitForSeconds( 2.8f );

			endthelevelrightnow();
		}
	}

	/// <summary>
	/// Grades ScriptLabel.currentScore against the thresholds; with the defaults, a score of 700
	/// fails 1000 but passes 500, so star_1 and star_2 are set and EndLevelScore becomes 2. Stars
	/// are only ever written true, so a star earned in an earlier run is never cleared.
	/// </summary>
	public virtual void endthelevelrightnow()
	{
		if ( ScriptLabel.currentScore >= score_3 )
		{
			MadLevelProfile.SetCompleted( ActualLevel, true );
			MadLevelProfile.SetLevelBoolean( ActualLevel, "star_1", true );
			MadLevelProfile.SetLevelBoolean( ActualLevel, "star_2", true );
			MadLevelProfile.SetLevelBoolean( ActualLevel, "star_3", true );
			PlayerPrefs.Save();
			// GuiMaster_Level.Update reads this, shows the three-star panel and resets it to 0.
			GuiMaster_Level.EndLevelScore = 3;
		}
		else if ( ScriptLabel.currentScore >= score_2 )
		{
			MadLevelProfile.SetCompleted( ActualLevel, true );
			MadLevelProfile.SetLevelBoolean( ActualLevel, "star_1", true );
			MadLevelProfile.SetLevelBoolean( ActualLevel, "star_2", true );
			PlayerPrefs.Save();
			GuiMaster_Level.EndLevelScore = 2;
		}
		else
		{
			MadLevelProfile.SetCompleted( ActualLevel, true );
			MadLevelProfile.SetLevelBoolean( ActualLevel, "star_1", true );
			PlayerPrefs.Save();
			GuiMaster_Level.EndLevelScore = 1;
		}
	}

	/// <summary>
	/// Same totals as the trigger path but with no star effect, no collider change and no delay.
	/// After normal grading, all three stars and EndLevelScore 3 are written over the result, so a
	/// skipped level always ends with three stars.
	/// </summary>
	public virtual void SkipLevelNow()
	{
		TouchControls.SetActive( false );
		AudioManager.SendMessage( "PlayEffect", 1 );

		PlayerPrefs.SetInt( "TotalDeaths", PlayerPrefs.GetInt( "TotalDeaths" ) + ScriptLabel.currentDeaths );
		PlayerPrefs.SetInt( "TotalScore", PlayerPrefs.GetInt( "TotalScore" ) + ScriptLabel.currentScore );
		PlayerPrefs.SetInt( "TotalScoreRed", PlayerPrefs.GetInt( "TotalScoreRed" ) + ScriptLabel.currentScoreRed );
		PlayerPrefs.SetInt( "TotalScoreBlue", PlayerPrefs.GetInt( "TotalScoreBlue" ) + ScriptLabel.currentScoreBlue );

		endthelevelrightnow();

		MadLevelProfile.SetCompleted( ActualLevel, true );
		MadLevelProfile.SetLevelBoolean( ActualLevel, "star_1", true );
		MadLevelProfile.SetLevelBoolean( ActualLevel, "star_2", true );
		MadLevelProfile.SetLevelBoolean( ActualLevel, "star_3", true );

		if ( ScriptLabel.currentDeaths >= 20 )
			PlayerPrefs.SetInt( "Trophie04", 1 );

		PlayerPrefs.Save();

		GuiMaster_Level.EndLevelScore = 3;
	}
}
