// Replacement for the Soomla store: goods, balances kept in PlayerPrefs, and a billing market stand-in that answers unpaid.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class PurchaseWithMarket
	{
		public string ProductId;
		public double Price;

		public PurchaseWithMarket(string productId, double price)
		{
			ProductId = productId;
			Price = price;
		}
	}

	public abstract class PurchasableVirtualItem
	{
		public string Name;
		public string Description;
		public string ItemId;
		public PurchaseWithMarket PurchaseType;

		protected PurchasableVirtualItem(string name, string description, string itemId, PurchaseWithMarket purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public abstract class VirtualGood : PurchasableVirtualItem
	{
		protected VirtualGood(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class SingleUseVG : VirtualGood
	{
		public SingleUseVG(string name, string description, string itemId, PurchaseWithMarket purchaseType) : base(name, description, itemId, purchaseType)
		{
		}
	}

	public class VirtualCurrency
	{
	}

	public class VirtualCurrencyPack
	{
	}

	public class VirtualCategory
	{
	}

	public static class StoreEvents
	{
		public static Action OnSoomlaStoreInitialized = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
		public static Action OnBillingNotSupported = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
	}

	/// <summary>
	/// Stand-in for the billing service: it answers unpaid unless a test's own call sets Paid.
	/// </summary>
	public static class Market
	{
		public static bool Paid;
	}

	public static class SoomlaStore
	{
		internal static Dictionary<string, VirtualGood> goods;

		public static void Initialize(IStoreAssets storeAssets)
		{
			goods = storeAssets.GetGoods().ToDictionary(g => g.ItemId);
			StoreEvents.OnSoomlaStoreInitialized();
		}

		public static void RestoreTransactions()
		{
			StoreEvents.OnRestoreTransactionsStarted();
			// Restoring reports success at once, without asking any market.
			StoreEvents.OnRestoreTransactionsFinished(true);
		}
	}

	public static class StoreInventory
	{
		static string BalanceKey(string itemId)
		{
			return "soomla.balance." + itemId;
		}

		public static int GetItemBalance(string itemId)
		{
			return PlayerPrefs.GetInt(BalanceKey(itemId));
		}

		public static void TakeItem(string itemId, int amount)
		{
			PlayerPrefs.SetInt(BalanceKey(itemId), Math.Max(0, GetItemBalance(itemId) - amount));
		}

		public static void BuyItem(string itemId)
		{
			if (SoomlaStore.goods == null || !SoomlaStore.goods.TryGetValue(itemId, out VirtualGood good))
			{
				// An unknown id throws InvalidOperationException here, unlike Soomla, which throws
				// its VirtualItemNotFoundException.
				throw new InvalidOperationException("Couldn't find a good with itemId: " + itemId);
			}
			StoreEvents.OnMarketPurchaseStarted(good);
			if (!Market.Paid)
			{
				// Unless Market.Paid is set, the purchase is cancelled within this call, and no
				// billing service is asked.
				StoreEvents.OnMarketPurchaseCancelled(good);
				return;
			}
			PlayerPrefs.SetInt(BalanceKey(itemId), good is LifetimeVG ? 1 : GetItemBalance(itemId) + 1);
			StoreEvents.OnMarketPurchase(good, "", new Dictionary<string, string>());
		}
	}
}
