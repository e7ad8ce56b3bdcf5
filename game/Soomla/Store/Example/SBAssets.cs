namespace Soomla.Store.Example
{
	/// <summary>
	/// This class defines our game's economy, which includes virtual goods, virtual currencies and
	/// virtual categories.
	/// </summary>
	public class SBAssets : IStoreAssets {
		
	    /** Static final members **/
		
	    public const string ALL_LEVELS_NONCONS_PRODUCT_ID = "com.eltelix.spunkyball.levels";
	
		/// <summary>
		/// Product IDs must match the listings in the app stores exactly, or the market purchase
		/// fails.
		/// </summary>
		public const string NO_ADS_NONCONS_PRODUCT_ID = "com.eltelix.spunkyball.removeads";
		
		public const string SKIP_LEVEL_PRODUCT_ID = "com.eltelix.spunkyball.skiplevel";
		
		
	    /// <summary>
	    /// Virtual Goods
	    /// </summary>	
		public static VirtualGood ALL_LEVELS_NONCONS = new LifetimeVG(
			"Unlock Levels", 													// name
			"Unlock all the levels of the game!", 								// description
			"all_levels", 													// item id 
			new PurchaseWithMarket(ALL_LEVELS_NONCONS_PRODUCT_ID, 1.99));		// our purchasing method
		
		/// <summary>
		/// LifetimeVG: bought once and owned permanently.
		/// </summary>
		public static VirtualGood NO_ADS_NONCONS = new LifetimeVG(
			"Remove Ads", 													// name
			"Remove all the Ads from the game!", 								// description
			"no_ads", 													// item id 
			new PurchaseWithMarket(NO_ADS_NONCONS_PRODUCT_ID, 0.99));		// our purchasing method	
		
		
		/// <summary>
		/// SingleUseVG: each purchase adds one unit to the balance. StoreInside_Buy reads and takes
		/// units by the item id "skip_level", so that id must stay in step with it.
		/// </summary>
		public static VirtualGood SKIP_LEVEL = new SingleUseVG(
			"Skip Level", 													// name
			"Skip to the next available level with the maximun score!", 								// description
			"skip_level", 													// item id 
			new PurchaseWithMarket(SKIP_LEVEL_PRODUCT_ID, 0.99));		// our purchasing method			
		
	    /** IStoreAssets implementation **/
		
	    public int GetVersion() {
	        return 0;
	    }
		
	    public VirtualCurrency[] GetCurrencies() {
	        // There are no currencies, packs or categories, so every good is paid for directly
	        // through the market.
	        return new VirtualCurrency[]{};
	    }
		
	    public VirtualGood[] GetGoods() {
	        // Only goods listed here are known to the store.
	        return new VirtualGood[] {ALL_LEVELS_NONCONS, NO_ADS_NONCONS, SKIP_LEVEL};
	    }
		
	    public VirtualCurrencyPack[] GetCurrencyPacks() {
	        return new VirtualCurrencyPack[]{};
	    }
		
	    public VirtualCategory[] GetCategories() {
	        return new VirtualCategory[]{};
	    }
		
	}
	
}
