/*
 * Shows one of three store messages (waiting, completed, error) for a static code of 1, 2 or 3,
 * resetting the code to 0 so each is applied once. The completed case also sets time scale to
 * zero.
 */
using UnityEngine;

public class StoreMessages : MonoBehaviour {
	
	public GameObject MarketWaiting;
	public GameObject MarketCompleted;
	public GameObject MarketError;

	public static int StoreStatus;

	void Update () {
		
		
		if(StoreStatus==1){
			StoreStatus=0;
			Debug.Log ("Waiting Message");
			MarketWaiting.SetActive(true);
			MarketError.SetActive(false);
			MarketCompleted.SetActive(false);
			
		}
		
		if(StoreStatus==2){
			StoreStatus=0;
			Debug.Log ("Completed Message");
			MarketCompleted.SetActive(true);
			MarketWaiting.SetActive(false);
			MarketError.SetActive(false);
			Time.timeScale=0;
			
		}
		
		if(StoreStatus==3){
			StoreStatus=0;
			Debug.Log ("Error Message");
			MarketError.SetActive(true);
			MarketWaiting.SetActive(false);
			MarketCompleted.SetActive(false);
			
		}
		
	}
}
