/*
 * Connects the scene to the Soomla store. Start subscribes the handlers to store events and
 * initializes the store with SBAssets, unless IniStore.Initialized is already set. Every secTime
 * seconds, Update reads the "all_levels" and "no_ads" balances into two flags and saves
 * PlayerPrefs; every frame it writes those flags to PlayerPrefs keys. The buy and restore methods
 * start store operations, and the event handlers report progress by setting
 * MenuStoreMessages.MenuStoreStatus.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

namespace Soomla.Store.Example
{
	public class Store_Buy : MonoBehaviour
	{
		/// <summary>
		/// Time since level load at which the next inventory check is due; starting at 0 makes the
		/// first Update check at once.
		/// </summary>
		public float totTime = 0f;
		
		public bool levelBuyed = false;
		public bool adsBuyed = false;
	
		public float secTime = 1.0f;

		// Use this for initialization
		void Start ()
		{	
			// Only onSoomlaStoreInitialized sets this flag, so each Start subscribes and
			// initializes again until the store has reported ready.
			if (!IniStore.Initialized) {
				StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
				StoreEvents.OnMarketPurchaseStarted += onMarketPurchaseStarted;
				StoreEvents.OnMarketPurchase += onMarketPurchase;
				StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
				StoreEvents.OnUnexpectedErrorInStore += onUnexpectedErrorInStore;
				StoreEvents.OnBillingNotSupported += onBillingNotSupported;
				StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
				StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;

				SoomlaStore.Initialize (new SBAssets ());
			}

		}

		public void onSoomlaStoreInitialized() {
			Debug.Log("Soomla INITIALIZED CORRECTLY");
			IniStore.Initialized = true;
		}		

		// Update is called once per frame
		void Update ()
		{
			// With secTime 1, a check at 0.02 seconds sets totTime to 1.02, so the next check runs
			// on the first frame after 1.02.
			if (Time.timeSinceLevelLoad > totTime) {
				StoreCheckItems();
				// This save runs before this frame's SetInt calls below, so values written now are
				// saved at the next check.
				PlayerPrefs.Save();
              	totTime = Time.timeSinceLevelLoad + secTime;
              }

			// Each key follows its own flag: levelBuyed drives "Buyed" and adsBuyed drives "BuyedAds".
			if ( levelBuyed == false ) { PlayerPrefs.SetInt ("Buyed", 0); }
			if ( levelBuyed == true ) { PlayerPrefs.SetInt ("Buyed", 1); }

			if ( adsBuyed == false ) { PlayerPrefs.SetInt ("BuyedAds", 0); }
			if ( adsBuyed == true ) { PlayerPrefs.SetInt ("BuyedAds", 1); }
		}

		void StoreCheckItems() {
			// A balance of 0 leaves the flag unchanged, so a flag set to true stays true here.
			if (StoreInventory.GetItemBalance("all_levels") >= 1) { levelBuyed = true; }
			if (StoreInventory.GetItemBalance("no_ads") >= 1) { adsBuyed = true; }
		}

		public void BuyAllLevels() {
			Debug.Log("Debug BUY LEVELS");
			// Any exception is logged and swallowed; the purchase result arrives later through the
			// event handlers.
			try {
				StoreInventory.BuyItem ("all_levels");
			} catch(System.Exception e) {
				Debug.Log("NO SE PUDO COMPRAR ALL LEVELS");
				Debug.LogError("SOOMLA/UNITY " + e.Message);
			}
		}

		public void BuyNoAds() {
			Debug.Log("Debug BUY ADS");
			try {
				StoreInventory.BuyItem ("no_ads");
			} catch(System.Exception e) {
				Debug.Log("NO SE PUDO COMPRAR NO ADS");
				Debug.LogError("SOOMLA/UNITY " + e.Message);
			}
		}

		public void RestorePurchases() {
			try {
				SoomlaStore.RestoreTransactions ();
			}
			catch(System.Exception e) {
				Debug.Log("NO SE PUDO RESTAURAR");
				Debug.LogError("SOOMLA/UNITY " + e.Message);
			}
		}

		/// <summary>
		/// Each store event sets its own status value, except cancel, error and unsupported
		/// billing, which all set 3.
		/// </summary>
		public void onMarketPurchaseStarted(PurchasableVirtualItem pvi) {
			Debug.Log("PURCHASE STARTED");
			MenuStoreMessages.MenuStoreStatus = 1;
		}

		public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
			Debug.Log("PURCHASE COMPLETED");
			MenuStoreMessages.MenuStoreStatus = 2;
		}

		public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi) {
			Debug.Log("PURCHASE CANCELLED");
			MenuStoreMessages.MenuStoreStatus = 3;
		}

		public void onUnexpectedErrorInStore(string message) {
			Debug.Log("UNEXPECTED ERROR IN STORE " + message);
			MenuStoreMessages.MenuStoreStatus = 3;
		}

		public void onBillingNotSupported() {
			Debug.Log("BILLING NOT SUPPORTED");
			MenuStoreMessages.MenuStoreStatus = 3;
		}

		public void onRestoreTransactionsStarted () {
			Debug.Log("RESTORE TRANSACTIONS STARTED");
			MenuStoreMessages.MenuStoreStatus = 4;
		}

		public void onRestoreTransactionsFinished (bool success) {
			Debug.Log("RESTORE TRANSACTIONS FINISHED");
			// Exactly one branch runs, giving 5 on success and 6 on failure.
			if ( success == true ) { 
				Debug.Log ("RESTORE TRANSACTIONS SUCCEED");
				MenuStoreMessages.MenuStoreStatus = 5;	
			}
			if ( success == false ) {
				Debug.Log ("RESTORE TRANSACTIONS FAILED");
				MenuStoreMessages.MenuStoreStatus = 6;	
			}
		}
	}
}
