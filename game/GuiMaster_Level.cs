/*
 * Drives the in-level interface: button handlers for tutorial, pause, restart, menu and next
 * level, plus an Update loop that polls flags other scripts set. Each frame it mirrors
 * ScriptLabel's score and deaths and starts timed dialogs when BallDeathString or
 * CheckpointDialogTrigger is raised. It also shows or hides the zone dialog from DialogZone and
 * opens the end panel when EndLevelScore is 1, 2 or 3. Each flag is cleared as it is consumed, so
 * its action runs once. Handlers that leave the level zero ScriptLabel's static counters first,
 * because statics outlive a scene load.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[Serializable]
public class GuiMaster_Level : MonoBehaviour
{
	public GameObject PauseMenu;
	public GameObject TopPanel;
	public GameObject EndLevelPanel;
	public GameObject SecondStar;
	public GameObject ThirdStar;
	public GameObject MarketCompleted;
	public GameObject MarketWaiting;
	public GameObject MarketError;
	public GameObject MarketRestoring;
	public GameObject MarketRestoredSucceed;
	public GameObject MarketRestoredFailed;
	public GameObject TutorialPanel;
	public GameObject TutorialPanel1;
	public GameObject TutorialPanel2;
	public Text ScoreText;
	public Text ScoreEnd;
	public Text ScoreEndRed;
	public Text ScoreEndBlue;
	public Text DeathsText;
	public string CurrentLevel;
	public bool LevelEnded;
	/// <summary>
	/// Raised by other scripts; DialogCheckpoint lowers it on its first step.
	/// </summary>
	[NonSerialized]
	public static bool CheckpointDialogTrigger;
	[NonSerialized]
	public static int EndLevelScore;
	private bool Paused;
	private GameObject AudioInterfaceManager;
	public GameObject DialogCP;
	public GameObject DialogDeaths;
	public Text DialogDeathsText;
	public string[] DeathStrings;
	[NonSerialized]
	public static bool BallDeathString;
	public GameObject DialogPanel;
	public Text DialogPanelText;
	[NonSerialized]
	public static string DialogZoneText = "TEST";
	[NonSerialized]
	public static bool DialogZone;
	/// <summary>
	/// Tracks whether the zone panel is showing. It starts true, so the first frame with DialogZone
	/// false runs the hide path once.
	/// </summary>
	public bool CloseDialogZone;
	private GameObject FinalBall;

	public GuiMaster_Level()
	{
		CurrentLevel = "LevelName";
		CloseDialogZone = true;
	}

	public virtual void Start()
	{
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat( "VolumeS" );

		FinalBall = GameObject.Find( "_FinalBall" );

		// A missing key reads as 0, so the tutorial appears until TutorialDone stores 1.
		if ( PlayerPrefs.GetInt( "ActiveTutorial" )==0 )
			StartCoroutine( TutorialActivated() );
	}

	public virtual IEnumerator TutorialActivated()
	{
		// Scaled time, so the tutorial stays hidden while time is stopped.
		yield return new WaitForSeconds( 2.0f );
		TutorialPanel.SetActive( true );
	}

	public virtual void TutorialNext()
	{
		GetComponent<AudioSource>().Play();
		TutorialPanel1.SetActive( false );
		TutorialPanel2.SetActive( true );
	}

	public virtual void TutorialDone()
	{
		GetComponent<AudioSource>().Play();
		PlayerPrefs.SetInt( "ActiveTutorial", 1 );
		TutorialPanel.SetActive( false );
	}

	public virtual void MarketCompletedContinue()
	{
		GetComponent<AudioSource>().Play();
		MarketCompleted.SetActive( false );
		// Each Market continue handler closes its panel and restarts time.
		Time.timeScale = 1;
	}

	public virtual void MarketWaitingContinue()
	{
		GetComponent<AudioSource>().Play();
		MarketWaiting.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void MarketErrorContinue()
	{
		GetComponent<AudioSource>().Play();
		MarketError.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void MarketRestoringContinue()
	{
		GetComponent<AudioSource>().Play();
		MarketRestoring.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void MarketRestoredSucceedContinue()
	{
		GetComponent<AudioSource>().Play();
		MarketRestoredSucceed.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void MarketRestoreFailedContinue()
	{
		GetComponent<AudioSource>().Play();
		MarketRestoredFailed.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void SkipLevelButton()
	{
		GetComponent<AudioSource>().Play();
		Paused = false;
		PauseMenu.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void SkipLevelAgainButton()
	{
		GetComponent<AudioSource>().Play();
		Time.timeScale = 1;
		PauseMenu.SetActive( false );

		// Counters are zeroed before loading because these statics would otherwise carry into the
		// next scene.
		ScriptLabel.currentScore = 0;
		ScriptLabel.currentScoreRed = 0;
		ScriptLabel.currentScoreBlue = 0;
		ScriptLabel.currentDeaths = 0;
		Application.LoadLevel( "Level Select Scene" );
	}

	public virtual void PauseButton()
	{
		GetComponent<AudioSource>().Play();
		// Paused is this class's own record of the toggle; ResumeButton, SkipLevelButton and
		// SkipTheLevel also clear it.
		if ( Paused==false )
		{
			Paused = true;
			PauseMenu.SetActive( true );
			Time.timeScale = 0;
		}
		else if ( Paused )
		{
			Paused = false;
			PauseMenu.SetActive( false );
			Time.timeScale = 1;
		}
	}

	public virtual void ResumeButton()
	{
		GetComponent<AudioSource>().Play();
		Paused = false;
		PauseMenu.SetActive( false );
		Time.timeScale = 1;
	}

	public virtual void RestartButton()
	{
		GetComponent<AudioSource>().Play();
		ScriptLabel.currentScore = 0;
		ScriptLabel.currentScoreRed = 0;
		ScriptLabel.currentScoreBlue = 0;
		ScriptLabel.currentDeaths = 0;
		Time.timeScale = 1;
		Application.LoadLevel( CurrentLevel );
	}

	public virtual void MenuButton()
	{
		GetComponent<AudioSource>().Play();
		ScriptLabel.currentScore = 0;
		ScriptLabel.currentScoreRed = 0;
		ScriptLabel.currentScoreBlue = 0;
		ScriptLabel.currentDeaths = 0;
		Time.timeScale = 1;
		Application.LoadLevel( "Menu" );
	}

	public virtual void NextButton()
	{
		GetComponent<AudioSource>().Play();
		ScriptLabel.currentScore = 0;
		ScriptLabel.currentScoreRed = 0;
		ScriptLabel.currentScoreBlue = 0;
		ScriptLabel.currentDeaths = 0;

		EndLevelPanel.SetActive( false );

		// Loads MadLevel's next level when there is one, otherwise falls back to the Menu scene.
		if ( MadLevelManager.MadLevel.HasNext( MadLevelManager.MadLevel.Type.Level ) )
		{
			Debug.Log( "LevelFounded" );
			MadLevelManager.MadLevel.LoadNext( MadLevelManager.MadLevel.Type.Level );
		}
		else
		{
			Debug.Log( "LevelNotFounded" );
			Application.LoadLevel( "Menu" );
		}
	}

	public virtual void SelectMenuButton()
	{
		GetComponent<AudioSource>().Play();
		ScriptLabel.currentScore = 0;
		ScriptLabel.currentScoreRed = 0;
		ScriptLabel.currentScoreBlue = 0;
		ScriptLabel.currentDeaths = 0;
		EndLevelPanel.SetActive( false );
		Application.LoadLevel( "Level Select Scene" );
	}

	public virtual void Update()
	{
		ScoreText.text = ScriptLabel.currentScore.ToString();
		DeathsText.text = ScriptLabel.currentDeaths.ToString();

		// The pref is cleared and saved before skipping, so the skip runs once and does not repeat
		// after a restart of the app.
		if ( PlayerPrefs.GetInt( "SkipLevelStatus" )==1 )
		{
			PlayerPrefs.SetInt( "SkipLevelStatus", 0 );
			PlayerPrefs.Save();
			SkipTheLevel();
		}

		// Edge logic: with DialogZone true and the panel hidden, On sets CloseDialogZone true, so
		// neither test matches on later frames. Once DialogZone drops, Off runs once and sets it
		// back to false.
		if ( DialogZone && !CloseDialogZone )
			DialogZoneWindowOn();

		if ( !DialogZone && CloseDialogZone )
			DialogZoneWindowOff();

		// StartCoroutine runs each dialog up to its first yield at once, and that part clears the
		// flag, so only one coroutine starts per raise.
		if ( BallDeathString )
			StartCoroutine( DialogDeath() );

		if ( CheckpointDialogTrigger )
			StartCoroutine( DialogCheckpoint() );

		// EndLevelScore is reset right after the panel is built, so the panel is filled only once.
		if ( EndLevelScore==1 )
		{
			EndLevelScore1();
			TopPanel.SetActive( false );
			EndLevelScore = 0;
			Debug.Log( "Loading Score1" );
		}

		if ( EndLevelScore==2 )
		{
			EndLevelScore2();
			TopPanel.SetActive( false );
			EndLevelScore = 0;
			Debug.Log( "Loading Score2" );
		}

		if ( EndLevelScore==3 )
		{
			EndLevelScore3();
			TopPanel.SetActive( false );
			EndLevelScore = 0;
			Debug.Log( "Loading Score3" );
		}
	}

	public virtual void EndLevelScore1()
	{
		EndLevelPanel.SetActive( true );
		ScoreEnd.text = ScriptLabel.currentScore.ToString();
		ScoreEndRed.text = ScriptLabel.currentScoreRed.ToString();
		ScoreEndBlue.text = ScriptLabel.currentScoreBlue.ToString();
		Debug.Log( "Score1 Loaded" );
	}

	/// <summary>
	/// Score1 leaves SecondStar and ThirdStar as the scene set them; Score2 turns on the second,
	/// and Score3 turns on both.
	/// </summary>
	public virtual void EndLevelScore2()
	{
		EndLevelPanel.SetActive( true );
		SecondStar.SetActive( true );
		ScoreEnd.text = ScriptLabel.currentScore.ToString();
		ScoreEndRed.text = ScriptLabel.currentScoreRed.ToString();
		ScoreEndBlue.text = ScriptLabel.currentScoreBlue.ToString();
		Debug.Log( "Score2 Loaded" );
	}

	public virtual void EndLevelScore3()
	{
		EndLevelPanel.SetActive( true );
		SecondStar.SetActive( true );
		ThirdStar.SetActive( true );
		ScoreEnd.text = ScriptLabel.currentScore.ToString();
		ScoreEndRed.text = ScriptLabel.currentScoreRed.ToString();
		ScoreEndBlue.text = ScriptLabel.currentScoreBlue.ToString();
		Debug.Log( "Score3 Loaded" );
	}

	public virtual IEnumerator DialogCheckpoint()
	{
		CheckpointDialogTrigger = false;
		DialogCP.SetActive( true );
		yield return new WaitForSeconds( 2.0f );
		DialogCP.SetActive( false );
	}

	public virtual IEnumerator DialogDeath()
	{
		BallDeathString = false;
		// The integer Random.Range excludes its upper bound, so the index lies in 0 to Length-1;
		// DeathStrings needs at least one entry. The line is picked before the one-second wait.
		int RandomIndex = UnityEngine.Random.Range( 0, DeathStrings.Length );
		yield return new WaitForSeconds( 1.0f );
		DialogDeaths.SetActive( true );
		DialogDeathsText.text = DeathStrings[RandomIndex];
		yield return new WaitForSeconds( 2.0f );
		DialogDeaths.SetActive( false );
	}

	public virtual void DialogZoneWindowOn()
	{
		CloseDialogZone = true;
		DialogPanel.SetActive( true );
		DialogPanelText.text = DialogZoneText;
	}

	public virtual void DialogZoneWindowOff()
	{
		DialogPanelText.text = string.Empty;
		DialogPanel.SetActive( false );
		CloseDialogZone = false;
	}

	/// <summary>
	/// Sends SkipLevelNow to the components of _FinalBall, found in Start. EndLevelScript's version
	/// of that method sets EndLevelScore to 3, which Update picks up next frame.
	/// </summary>
	public virtual void SkipTheLevel()
	{
		FinalBall.SendMessage( "SkipLevelNow" );
		GetComponent<AudioSource>().Play();
		Paused = false;
		PauseMenu.SetActive( false );
		Time.timeScale = 1;
	}
}
