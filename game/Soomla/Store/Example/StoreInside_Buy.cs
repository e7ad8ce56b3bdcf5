/*
 * Sells and consumes the single-use skip_level item for one level. BuySkipLevel starts a market
 * purchase only when MadLevelProfile does not list the level as completed; otherwise it shows the
 * LevelCompleted panel. Update polls the item balance once per secTime seconds. A balance of at
 * least 1 sets levelSkipped, and in that same frame one item is consumed and 1 is written to the
 * PlayerPrefs key "SkipLevelStatus". Store events map to MenuStoreMessages codes as in IniStore.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Soomla.Store.Example {
	public class StoreInside_Buy : MonoBehaviour {
		

		
		public float secTime = 1f;
		
		/// <summary>
		/// This is the scene time at which the balance is next polled. Starting at 0, the first
		/// poll runs once time since load exceeds 0. Each poll moves it secTime ahead: a poll at
		/// 3.2 s with secTime 1 schedules the next after 4.2 s.
		/// </summary>
		public float totTime;
		
		public bool levelSkipped;
		
		public bool levelSkippedDone;
		
		public GameObject LevelCompleted;
		
		public string Level= "Nivel1";
		
		void Start () {
			
			if(!IniStore.Initialized){
				
				// Connects to all possible events. For details, please see the "Store Events" section
				// on https://github.com/Soomla/unity-store/wiki)
				StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
				StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
				StoreEvents.OnMarketPurchase += onMarketPurchase;
				StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
				StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
				StoreEvents.OnBillingNotSupported += onBillingNotSupported;
				StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
				StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
				
				SoomlaStore.Initialize(new SBAssets());
				
			}
			
		}
		
		
		public void onSoomlaStoreInitialized(){ 
			Debug.Log ("Soomla INITIALIZED CORRECTLY");
			IniStore.Initialized = true;
		}

		void Update () {
			
			if(Time.timeSinceLevelLoad>totTime)
			{
				StoreCheckItems();
				PlayerPrefs.Save();
				totTime = Time.timeSinceLevelLoad + secTime;
			}
			
			// Until a skip is detected, 0 is rewritten every frame. levelSkipped never returns to
			// false in this class, so a skip is applied once per component lifetime.
			if(levelSkipped==false){
				PlayerPrefs.SetInt("SkipLevelStatus",0);
			}
			
			// levelSkippedDone limits consumption to one item. The 1 written here reaches disk at
			// the next poll's Save.
			if(levelSkipped==true && levelSkippedDone==false){
				PlayerPrefs.SetInt("SkipLevelStatus",1);
				StoreInventory.TakeItem("skip_level",1);
				levelSkippedDone = true;
			}
			
			
		}
		
		void StoreCheckItems(){
			if(StoreInventory.GetItemBalance("skip_level")>=1){
				levelSkipped = true;
			}
		}
                               
		public void BuySkipLevel(){
			Debug.Log (Level);
			if(MadLevelManager.MadLevelProfile.IsCompleted(Level)==false){
                Debug.Log("Debug BUY SKIP LEVEL");
				// Exceptions thrown by BuyItem are logged and swallowed. The results of a purchase
				// that did start arrive through the market handlers below.
				try{
					StoreInventory.BuyItem("skip_level");
				}catch(System.Exception e){
					Debug.Log ("NO SE PUDO COMPRAR SKI LEVEL");
					Debug.LogError("SOOMLA/UNITY " + e.Message);
				}
			}else if(MadLevelManager.MadLevelProfile.IsCompleted(Level)==true){
				Debug.Log ("This Levels Has Been Completed Before");
				LevelCompletedPanel();
			}
		}
		
		public void LevelCompletedPanel(){
			LevelCompleted.SetActive (true);
		}
		
		public void LevelCompletedNext(){
			LevelCompleted.SetActive (false);
		}

		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi){
			Debug.Log ("PURCHASE STARTED");
			MenuStoreMessages.MenuStoreStatus = 1;
		}
		
		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra){
			Debug.Log ("PURCHASE COMPLETED");
			MenuStoreMessages.MenuStoreStatus = 2;
		}
		
		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
			Debug.Log ("PURCHASE CANCELLED");
			MenuStoreMessages.MenuStoreStatus = 3;
		}
		
		public void onUnexpectedErrorInStore(string message){
			Debug.Log ("UNEXPECTED ERROR IN STORE "+message);
			MenuStoreMessages.MenuStoreStatus = 3;
		}
		
		public void onBillingNotSupported(){
			Debug.Log ("BILLING NOT SUPPORTED");
			MenuStoreMessages.MenuStoreStatus = 3;
		}
		
		public void onRestoreTransactionsStarted(){
			Debug.Log ("RESTORE TRANSACTIONS STARTED");
			MenuStoreMessages.MenuStoreStatus = 4;
		}
		
		public void onRestoreTransactionsFinished(bool success){
			Debug.Log ("RESTORE TRANSACTIONS FINISHED");
			if(success==true){
				Debug.Log ("RESTORE TRANSACTIONS SUCCEED");
				MenuStoreMessages.MenuStoreStatus = 5;				
			}else{
				Debug.Log ("RESTORE TRANSACTIONS FAILED");
				MenuStoreMessages.MenuStoreStatus = 6;
			}
		}
		
		
		
		
		
		
	}
	
}
