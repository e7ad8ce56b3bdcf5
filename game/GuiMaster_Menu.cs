/*
 * Runs the main menu: Start writes default audio settings into PlayerPrefs, and the public
 * handlers, wired to UI elements, show or hide panels, load scenes or write preferences. Most
 * handlers first play a click by sending PlayClickSound to the object tagged
 * AudioInterfaceManager. Options and Info each swap with the Footer, and their Back handlers swap
 * them again. Volume and mute settings sit in shared PlayerPrefs keys that the sliders and toggles
 * write and that OptionsButton reads back. Start has to run before any handler that plays a click,
 * because it looks up the audio object.
 */
using UnityEngine;
using UnityEngine.UI;
 
[System.Serializable]
public class GuiMaster_Menu : MonoBehaviour {
	/// <summary>
	/// Set only in Start by tag lookup. If no object has that tag it stays null, and every
	/// SendMessage call made through it then throws.
	/// </summary>
	private GameObject AudioInterfaceManager;
	public GameObject Footer;
	public GameObject Options;
	public GameObject Info;
	public GameObject ResetPanel;
    	public GameObject ResetTutorial;
	public GameObject RatePanel;
	public Slider MusicSlider;
    public Toggle MusicToggle;
    public Slider SoundSlider;
    public Toggle SoundToggle;

    public virtual void  Start (){
		AudioInterfaceManager = GameObject.FindGameObjectWithTag("AudioInterfaceManager");
        //--- Music
        if (!PlayerPrefs.HasKey("MutedMusic"))
        {
            // A default is written only when its key is missing, so values saved in earlier
            // sessions are kept. The mute flags use 1 for muted and 0 for playing.
            print("MutedMusic Doesn't Exist");
            PlayerPrefs.SetInt("MutedMusic", 0);
        }
        //--- Sound
        if (!PlayerPrefs.HasKey("MutedSound"))
        {
            print("MutedSound Doesn't Exist");
            PlayerPrefs.SetInt("MutedSound", 0);
        }
        //--- Volume Music
        if (!PlayerPrefs.HasKey("VolumeM"))
        {
            // The defaults are 0.5 for music and 0.7 for sound, on the same scale where MuteMusic
            // and MuteSound write 0 or 1.
            print("VolumeM Doesn't Exist");
            PlayerPrefs.SetFloat("VolumeM", .5f);
        }
        //--- Volume Sound
        if (!PlayerPrefs.HasKey("VolumeS"))
        {
            print("VolumeS Doesn't Exist");
            PlayerPrefs.SetFloat("VolumeS", .7f);
        }
    }

	public virtual void  ClickSound (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
	}

    public virtual void ResetTutorialButton()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        // Writes 0 to ActiveTutorial, then shows the confirmation panel, which
        // DoneResetingTutorial hides.
        PlayerPrefs.SetInt("ActiveTutorial", 0);
        ResetTutorial.SetActive(true);
    }

    public virtual void DoneResetingTutorial()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        ResetTutorial.SetActive(false);
    }

    public virtual void  PlayButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		// Scenes load by name, so this name must match a scene in the build exactly.
		Application.LoadLevel("Level Select Scene");
    }

	public virtual void  StoreButton (){
        AudioInterfaceManager.SendMessage("PlayClickSound");
        Application.LoadLevel("Store");
	}

    /// <summary>
    /// Opens an external page and plays no click, unlike the other buttons.
    /// </summary>
    public virtual void GooglePlayLink()
    {
        Application.OpenURL("http://play.google.com/store/apps/details?id=com.examplestudio.SpunkyBall");
    }

    public virtual void TwitterLink()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }

    public virtual void OptionsButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		Options.SetActive(true);
		// Options replaces the Footer until BackOptionsButton restores it.
		Footer.SetActive(false);
		// The sliders reload the saved volumes each time the panel opens. The toggles are only
		// switched off when a mute flag is 1 and are never switched on here.
		MusicSlider.value = PlayerPrefs.GetFloat("VolumeM");
		SoundSlider.value= PlayerPrefs.GetFloat("VolumeS");
        if (PlayerPrefs.GetInt("MutedMusic") == 1)
            MusicToggle.isOn = false;
        if (PlayerPrefs.GetInt("MutedSound") == 1)
            SoundToggle.isOn = false;
    }

	public virtual void  InfoButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		Info.SetActive(true);
		Footer.SetActive(false);
	}

	public virtual void  ResetLevelsButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		ResetPanel.SetActive(true);
	}

	public virtual void  ResetYES (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
        // Clears level progress through MadLevelManager, then zeroes the totals and the six trophy
        // flags. Volume and mute keys are left as they are.
        MadLevelManager.MadLevelProfile.Reset(); // Delete level progress
        PlayerPrefs.SetInt("TotalDeaths", 0);
        PlayerPrefs.SetInt("TotalScore", 0);
        PlayerPrefs.SetInt("TotalScoreRed", 0);
        PlayerPrefs.SetInt("TotalScoreBlue", 0);
        PlayerPrefs.SetInt("Trophie01", 0);
        PlayerPrefs.SetInt("Trophie02", 0);
        PlayerPrefs.SetInt("Trophie03", 0);
        PlayerPrefs.SetInt("Trophie04", 0);
        PlayerPrefs.SetInt("Trophie05", 0);
        PlayerPrefs.SetInt("Trophie06", 0);
        ResetPanel.SetActive(false);
    }

	public virtual void  ResetNO (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		ResetPanel.SetActive(false);
	}

	public virtual void  RateTheAppButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		RatePanel.SetActive(true);
	}

	/// <summary>
	/// Both answers only close the panel.
	/// </summary>
	public virtual void  RateTheAppYES (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		RatePanel.SetActive(false);
	}

	public virtual void  RateTheAppNO (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		RatePanel.SetActive(false);
	}

	public virtual void  BackOptionsButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		// Flushes the settings changed while the panel was open to disk. Otherwise PlayerPrefs
		// writes are only saved when the application quits.
		PlayerPrefs.Save();
		Footer.SetActive(true);
		Options.SetActive(false);
	}

	public virtual void  BackInfoButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		Footer.SetActive(true);
		Info.SetActive(false);
	}

	/// <summary>
	/// Stores the value as given, with no clamping.
	/// </summary>
	public virtual void  SetMusicValue ( float MuValue  ){
		PlayerPrefs.SetFloat("VolumeM", MuValue);
	}

	public virtual void  SetSoundValue ( float SoValue  ){
		PlayerPrefs.SetFloat("VolumeS", SoValue);
	}

	/// <summary>
	/// true sets music volume to 1, unlocks the slider and clears MutedMusic. false sets the volume
	/// to 0, locks the slider and sets MutedMusic to 1. The two branches exclude each other, so one
	/// click plays per call. Unmuting always lands on 1, not on the level held before muting.
	/// </summary>
	public virtual void  MuteMusic ( bool MuteItM  ){
        if (MuteItM)
        {
            AudioInterfaceManager.SendMessage("PlayClickSound");
            PlayerPrefs.SetFloat("VolumeM", 1);
            MusicSlider.value = 1;
            MusicSlider.interactable = true;
            PlayerPrefs.SetInt("MutedMusic", 0);
        }
        if (!MuteItM)
        {
            AudioInterfaceManager.SendMessage("PlayClickSound");
            PlayerPrefs.SetFloat("VolumeM", 0);
            MusicSlider.value = 0;
            MusicSlider.interactable = false;
            PlayerPrefs.SetInt("MutedMusic", 1);
            print("Music has been Muted");
        }
	}

	/// <summary>
	/// Same scheme as MuteMusic, applied to VolumeS, MutedSound and the sound slider.
	/// </summary>
	public virtual void  MuteSound ( bool MuteItS  ){
        if (MuteItS)
        {
            AudioInterfaceManager.SendMessage("PlayClickSound");
            PlayerPrefs.SetFloat("VolumeS", 1);
            SoundSlider.value = 1;
            SoundSlider.interactable = true;
            PlayerPrefs.SetInt("MutedSound", 0);
        }
        if (!MuteItS)
        {
            AudioInterfaceManager.SendMessage("PlayClickSound");
            PlayerPrefs.SetFloat("VolumeS", 0);
            SoundSlider.value = 0;
            SoundSlider.interactable = false;
            PlayerPrefs.SetInt("MutedSound", 1);
            print("Sound has been Muted");
        }

    }
}
