/*
 * Turns a static status code, written by the store event handlers in IniStore and StoreInside_Buy,
 * into one visible store message out of six. Update polls the code every frame. It activates the
 * matching message object, deactivates the other five and resets the code to 0, so each message is
 * applied only once.
 */
using UnityEngine;

public class MenuStoreMessages : MonoBehaviour {
	
	public GameObject MarketWaiting;
	public GameObject MarketCompleted;
	public GameObject MarketError;
	public GameObject MarketRestoring;
	public GameObject MarketRestoreSucceed;
	public GameObject MarketRestoreFailed;
	
	/// <summary>
	/// 1 waiting, 2 purchase completed, 3 error, 4 restoring, 5 restore succeeded, 6 restore
	/// failed, 0 nothing pending. Only the last value written before a frame is seen. Any other
	/// value matches no branch and stays as it is.
	/// </summary>
	public static int MenuStoreStatus;
	
	// Update is called once per frame
	void Update () {
		
		
		// Each branch clears the code first, so the later checks in the same frame see 0 and at
		// most one branch runs.
		if(MenuStoreStatus==1){
			MenuStoreStatus=0;
			Debug.Log ("Waiting Message");
			MarketWaiting.SetActive(true);
			MarketError.SetActive(false);
			MarketCompleted.SetActive(false);
			MarketRestoring.SetActive(false);
			MarketRestoreSucceed.SetActive(false);
			MarketRestoreFailed.SetActive(false);
		}
		
		if(MenuStoreStatus==2){
			MenuStoreStatus=0;
			Debug.Log ("Completed Message");
			MarketCompleted.SetActive(true);
			MarketWaiting.SetActive(false);
			MarketError.SetActive(false);
			MarketRestoring.SetActive(false);
			MarketRestoreSucceed.SetActive(false);
			MarketRestoreFailed.SetActive(false);
			// Setting time scale to zero freezes time-scaled play behind the completed message;
			// this class never sets it back.
			Time.timeScale=0;
		}
		
		if(MenuStoreStatus==3){
			MenuStoreStatus=0;
			Debug.Log ("Error Message");
			MarketError.SetActive(true);
			MarketWaiting.SetActive(false);
			MarketCompleted.SetActive(false);
			MarketRestoring.SetActive(false);
			MarketRestoreSucceed.SetActive(false);
			MarketRestoreFailed.SetActive(false);
		}
		
		if(MenuStoreStatus==4){
			MenuStoreStatus=0;
			Debug.Log ("RestoreWaiting");
			MarketRestoring.SetActive(true);
			MarketError.SetActive(false);
			MarketWaiting.SetActive(false);
			MarketCompleted.SetActive(false);
			MarketRestoreSucceed.SetActive(false);
			MarketRestoreFailed.SetActive(false);			
		}
		
		if(MenuStoreStatus==5){
			MenuStoreStatus=0;
			Debug.Log ("RestoreSucceed");
			MarketRestoreSucceed.SetActive(true);
			MarketError.SetActive(false);
			MarketWaiting.SetActive(false);
			MarketCompleted.SetActive(false);
			MarketRestoring.SetActive(false);
			MarketRestoreFailed.SetActive(false);				
		}
		
		if(MenuStoreStatus==6){
			MenuStoreStatus=0;
			Debug.Log ("RestoreFailed");
			MarketRestoreFailed.SetActive(true);
			MarketError.SetActive(false);
			MarketWaiting.SetActive(false);
			MarketCompleted.SetActive(false);
			MarketRestoring.SetActive(false);
			MarketRestoreSucceed.SetActive(false);			
		}
		
		
	}
}
