/*
 * On click, resets timeScale to 1, unpauses audio, hides the menu and loads leveltorestart by
 * name. That name is empty unless it is set in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class ResetLevelScriptMenu : MonoBehaviour {
	public string leveltorestart;
	public GameObject menu;
	
	public ResetLevelScriptMenu (){
		this.leveltorestart = string.Empty;
	}
	
	public virtual void  OnClick (){
		Debug.Log("MenuOff");
		Time.timeScale = 1;
		AudioListener.pause = false; 
		menu.SetActive(false);//Disable Menu
		Application.LoadLevel (this.leveltorestart);
	}
}
