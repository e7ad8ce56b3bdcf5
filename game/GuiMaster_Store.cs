/*
 * Runs the store scene. Start finds the click-sound object by tag. Each frame, a purchase button
 * is greyed out once its PlayerPrefs flag is 1. Each Continue handler plays a click, hides one
 * market result panel and sets Time.timeScale to 1, so scaled time runs at normal speed once the
 * panel closes.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class GuiMaster_Store : MonoBehaviour {
	private GameObject AudioInterfaceManager;
    public Button BuyLevelsButton;
    public Button BuyAddsButton;
    public GameObject MarketCompleted;
    public GameObject MarketWaiting;
    public GameObject MarketError;
    public GameObject MarketRestoring;
    public GameObject MarketRestoredSucceed;
    public GameObject MarketRestoredFailed;

    public virtual void  Start (){
		AudioInterfaceManager = GameObject.FindGameObjectWithTag("AudioInterfaceManager");
	}

     /// <summary>
     /// Checked every frame, so a flag set anywhere else disables its button without a scene
     /// reload. Nothing here re-enables a button, even if the flag returns to 0.
     /// </summary>
     public virtual void Update()
    {
        if (PlayerPrefs.GetInt("Buyed") == 1)
            BuyLevelsButton.interactable = false;
        if (PlayerPrefs.GetInt("BuyedAds") == 1)
            BuyAddsButton.interactable = false;
    }

	public virtual void  BackButton (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
		Application.LoadLevel("Menu");
    }

	/// <summary>
	/// Lets UI elements play the click sound without any other action.
	/// </summary>
	public virtual void  PlayClickSound (){
		AudioInterfaceManager.SendMessage("PlayClickSound");
    }

    public virtual void MarketCompletedContinue()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        MarketCompleted.SetActive(false);
        Time.timeScale = 1;
    }

    public virtual void MarketErrorContinue()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        MarketError.SetActive(false);
        Time.timeScale = 1;
    }

    public virtual void MarketWaitingContinue()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        MarketWaiting.SetActive(false);
        Time.timeScale = 1;
    }

    public virtual void MarketRestoringContinue()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        MarketRestoring.SetActive(false);
        Time.timeScale = 1;
    }

    public virtual void MarketRestoredSucceedContinue()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        MarketRestoredSucceed.SetActive(false);
        Time.timeScale = 1;
    }

    public virtual void MarketRestoreFailedContinue()
    {
        AudioInterfaceManager.SendMessage("PlayClickSound");
        MarketRestoredFailed.SetActive(false);
        Time.timeScale = 1;
    }
}
