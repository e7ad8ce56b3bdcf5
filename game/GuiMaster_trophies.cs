/*
 * Shows the saved totals for score, blue score, red score and deaths, and awards trophy flags in
 * PlayerPrefs when those totals or level completions meet their thresholds. It then turns each
 * earned trophy image gold. All of this happens once in Start, reading keys that are written
 * elsewhere, and the flags it sets stay saved. BackButton plays a click and returns to level
 * select.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GuiMaster_trophies : MonoBehaviour {
	/// <summary>
	/// Looked up by tag in Start, so BackButton depends on Start having run first.
	/// </summary>
	private GameObject AudioInterfaceManager;
    /// <summary>
    /// Only earned trophies get this sprite; the others keep the sprite set in the scene.
    /// </summary>
    public Sprite TrophyGold;
    public Text ScoreText;
    public Text ScoreBlueText;
    public Text ScoreRedText;
    public Text DeathsText;
    public Image Trophie1;
    public Image Trophie2;
    public Image Trophie3;
    public Image Trophie4;
    public Image Trophie5;
    public Image Trophie6;

    /// <summary>
    /// Trophy flags are only ever set here, never cleared, so an award persists until ResetYES.
    /// </summary>
    public virtual void  Start (){
        AudioInterfaceManager = GameObject.FindGameObjectWithTag("AudioInterfaceManager");
        // GetInt returns 0 for a missing key, so a fresh profile shows 0 in every field.
        ScoreText.text= PlayerPrefs.GetInt("TotalScore").ToString();
        ScoreBlueText.text = PlayerPrefs.GetInt("TotalScoreBlue").ToString();
        ScoreRedText.text = PlayerPrefs.GetInt("TotalScoreRed").ToString();
        DeathsText.text= PlayerPrefs.GetInt("TotalDeaths").ToString();

        // Thresholds: 10000 score gives trophy 2, 100 deaths trophy 3, 20000 score trophy 5.
        if (PlayerPrefs.GetInt("TotalScore")>= 10000)
            PlayerPrefs.SetInt("Trophie02", 1);
        // The check is inclusive, so exactly 100 deaths earns trophy 3.
        if (PlayerPrefs.GetInt("TotalDeaths") >= 100 )
            PlayerPrefs.SetInt("Trophie03", 1);
        if (PlayerPrefs.GetInt("TotalScore") >= 20000 )
            PlayerPrefs.SetInt("Trophie05", 1);
        
        // Trophies 1 and 6 follow completion of the levels "Nivel1" and "Nivel25" in the level
        // profile.
        if (MadLevelManager.MadLevelProfile.IsCompleted("Nivel1"))
        {
            print("Nivel 1 Completed");
            PlayerPrefs.SetInt("Trophie01", 1);
        }

        if (MadLevelManager.MadLevelProfile.IsCompleted("Nivel25"))
        {
            print("Nivel 25 Completed");
            PlayerPrefs.SetInt("Trophie06", 1);
        }

        // Runs after the awards above so trophies earned on this visit show gold at once.
        if (PlayerPrefs.GetInt("Trophie01") == 1)
        {
            Trophie1.sprite = TrophyGold;
            print("Trophy1");
        } 
        if (PlayerPrefs.GetInt("Trophie02") == 1)
        {
            Trophie2.sprite = TrophyGold;
            print("Trophy2");
        }
        if (PlayerPrefs.GetInt("Trophie03") == 1)
        {
            Trophie3.sprite = TrophyGold;
            print("Trophy3");
        }
        // Trophie04 is only read in this script, so it turns gold only if other code has set it to
        // 1.
        if (PlayerPrefs.GetInt("Trophie04") == 1)
        {
            Trophie4.sprite = TrophyGold;
            print("Trophy4");
        }
        if (PlayerPrefs.GetInt("Trophie05") == 1)
        {
            Trophie5.sprite = TrophyGold;
            print("Trophy5");
        }
        if (PlayerPrefs.GetInt("Trophie06") == 1)
        {
            Trophie6.sprite = TrophyGold;
            print("Trophy6");
        }
    }

	public virtual void  BackButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		Application.LoadLevel("Level Select Scene");
    }

}
