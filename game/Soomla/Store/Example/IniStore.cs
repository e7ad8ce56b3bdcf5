/*
 * Subscribes to the Soomla store's purchase and restore events and initializes the store with the
 * SBAssets catalog. Each handler logs and translates its event into a
 * MenuStoreMessages.MenuStoreStatus code, which MenuStoreMessages.Update later turns into the
 * visible message. The static Initialized flag is the same field that StoreInside_Buy checks and
 * sets.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Soomla.Store.Example {
	public class IniStore : MonoBehaviour {
		
		/// <summary>
		/// Only the initialized callback sets this, here or in StoreInside_Buy. Until it fires,
		/// each Start of either class subscribes the handlers again and calls Initialize again.
		/// </summary>
		public static bool Initialized = false;
		
		void Start () {
			if(!Initialized){
				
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
			Initialized = true;	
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
			// Cancellation, unexpected errors and unsupported billing all map to 3, so the user
			// sees the same error message for each.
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
			// success picks 5 or 6, selecting the restore-succeeded or restore-failed message.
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
