/*
 * Shows a loading screen for LevelName with a random tip and image, then either loads that scene
 * or reports it locked. Awake sets Paid from Premium and the Buyed pref, and Start, which runs
 * after Awake, branches on it. A paid load runs in the background but is held inactive until Timer
 * seconds pass, while Update fills the progress bar over the same span.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;

[Serializable]
public class GuiMaster_LoadLevel : MonoBehaviour
{
	public Text TitleText;
	public Image QuickImage;
	public Text QuickText;
	public Slider LoadingBar;
	public Text LoadingText;
	public GameObject FreemiumPanel;
	public GameObject PremiumPanel;
	public string Title;
	public string LevelName;
	public bool Premium;
	public string[] Strings;
	public Sprite[] Images;
	private GameObject AudioInterfaceManager;
	private bool Paid;
	/// <summary>
	/// Seconds used for both the activation hold and the bar fill.
	/// </summary>
	private int Timer;
	private string ReadyText;
	private string LockedText;
	private float Duration;

	public GuiMaster_LoadLevel()
	{
		Title = "Titulo";
		LevelName = "LevelID";
		Timer = 5;
		ReadyText = "Ready";
		LockedText = "Locked";
	}

	public virtual void Awake()
	{
		GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat( "VolumeS" );
		AudioInterfaceManager = GameObject.FindGameObjectWithTag( "AudioInterfaceManager" );
		// If an object named _InterfaceAudio exists, the object tagged AudioInterfaceManager is
		// asked to destroy itself.
		if ( GameObject.Find( "_InterfaceAudio" )!=null )
			AudioInterfaceManager.SendMessage( "DestroyAudioInterfaceManager" );

		if ( Premium==false )
		{
			Debug.Log( "Premium = False Paid = True" );
			Paid = true;
		}

		// For a premium level, a Buyed value other than 0 or 1 matches neither branch and leaves
		// Paid at its default false.
		if ( Premium && PlayerPrefs.GetInt( "Buyed" )==1 )
		{
			Debug.Log( "Premium = True Paid = True" );
			Paid = true;
		}
		else if ( Premium && PlayerPrefs.GetInt( "Buyed" )==0 )
		{
			Debug.Log( "Premium = True Paid = False" );
			Paid = false;
		}
	}

	public virtual IEnumerator Start()
	{
		// Integer Random.Range excludes the upper bound; Strings and Images each need at least one
		// entry.
		int RandomString = UnityEngine.Random.Range( 0, Strings.Length );
		int RandomImage = UnityEngine.Random.Range( 0, Images.Length );
		TitleText.text = Title;
		QuickText.text = Strings[RandomString];
		QuickImage.sprite = Images[RandomImage];
		if ( Paid )
		{
			Debug.Log( "Paid = True has been loaded" );
			FreemiumPanel.SetActive( true );
			PremiumPanel.SetActive( false );
			AsyncOperation ao = Application.LoadLevelAsync( LevelName );
			// With activation held off, Unity loads the scene but does not switch to it until the
			// flag is set true below.
			ao.allowSceneActivation = false;
			yield return new WaitForSeconds( Timer );
			LoadingText.text = ReadyText;
			ao.allowSceneActivation = true;
		}

		if ( Paid==false )
		{
			Debug.Log( "Paid = False has been loaded" );
			FreemiumPanel.SetActive( false );
			PremiumPanel.SetActive( true );
			yield return new WaitForSeconds( Timer );
			LoadingText.text = LockedText;
		}
	}

	public virtual void Update()
	{
		// The bar fills linearly over Timer seconds; with Timer 5, after 2.5 seconds Duration is
		// 0.5 and the bar is half full. Lerp clamps its input, so the bar stays full after that.
		Duration += Time.deltaTime / Timer;
		LoadingBar.value = Mathf.Lerp( 0, 1, Duration );
	}

	public virtual void MenuButton()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel( "Menu" );
	}

	public virtual void StoreButton()
	{
		GetComponent<AudioSource>().Play();
		Application.LoadLevel( "Store" );
	}
}
