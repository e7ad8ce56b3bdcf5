/*
 * Tests the store, profile and ad scripts through the Host base. Each test builds scripts with
 * Script, advances time with Frames, then fires store or profile events or calls button methods.
 * It then checks which panels are active, the PlayerPrefs flags, inventory balances and the static
 * status fields. Setting Market.Paid decides whether a purchase completes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MadLevelManager;
using Soomla.Profile;
using Soomla.Profile.Example;
using Soomla.Store;
using Soomla.Store.Example;
using UnityEngine;
using Xunit;

public class StoreTests : Host
{
	/// <summary>
	/// Lists the six MenuStoreMessages panels in a fixed order, so a test can filter them by
	/// activeSelf and compare the result with a one-element array to require exactly one visible
	/// panel.
	/// </summary>
	static GameObject[] Panels(MenuStoreMessages m)
	{
		return new[] { m.MarketWaiting, m.MarketCompleted, m.MarketError, m.MarketRestoring, m.MarketRestoreSucceed, m.MarketRestoreFailed };
	}

	[Fact]
	public void StoreStartsOnceAndShowsOnePanelPerEvent()
	{
		int starts = 0;
		// Subscribes before IniStore is created so its initialization is counted; the later check
		// for exactly 1 shows that adding Store_Buy does not initialize the store again.
		StoreEvents.OnSoomlaStoreInitialized += () => starts++;
		MenuStoreMessages m = Script<MenuStoreMessages>();
		Script<IniStore>();
		Script<Store_Buy>();
		Frames(1);
		Assert.Equal(1, starts);
		PurchasableVirtualItem item = SBAssets.SKIP_LEVEL;
		// Pairs each raised event with the one panel it must leave showing, so every step also
		// requires the previous step's panel to be hidden.
		foreach (var (raise, panel) in new (Action, GameObject)[] { (() => StoreEvents.OnMarketPurchaseStarted(item), m.MarketWaiting), (() => StoreEvents.OnMarketPurchaseCancelled(item), m.MarketError), (() => StoreEvents.OnUnexpectedErrorInStore("lost"), m.MarketError), (() => StoreEvents.OnMarketPurchase(item, "", null), m.MarketCompleted), (StoreEvents.OnRestoreTransactionsStarted, m.MarketRestoring), (() => StoreEvents.OnRestoreTransactionsFinished(true), m.MarketRestoreSucceed), (() => StoreEvents.OnRestoreTransactionsFinished(false), m.MarketRestoreFailed) })
		{
			raise();
			Frames(1);
			Assert.Equal(new[] { panel }, Panels(m).Where(p => p.activeSelf));
		}
		// After the last event the game is expected to stay paused.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void UnpaidMarketCancelsAndRestoreSucceedsWithNothingOwned()
	{
		MenuStoreMessages m = Script<MenuStoreMessages>();
		Script<IniStore>();
		Store_Buy buy = Script<Store_Buy>();
		Frames(1);
		List<int> statuses = new List<int>();
		// These handlers are added after the scripts start and record MenuStoreStatus each time an
		// event fires. Two cancelled buys followed by a restore give the expected 1, 3, 1, 3, 4,
		// 5.
		StoreEvents.OnMarketPurchaseStarted += item => statuses.Add(MenuStoreMessages.MenuStoreStatus);
		StoreEvents.OnMarketPurchaseCancelled += item => statuses.Add(MenuStoreMessages.MenuStoreStatus);
		StoreEvents.OnRestoreTransactionsStarted += () => statuses.Add(MenuStoreMessages.MenuStoreStatus);
		StoreEvents.OnRestoreTransactionsFinished += success => statuses.Add(MenuStoreMessages.MenuStoreStatus);
		buy.BuyAllLevels();
		buy.BuyNoAds();
		// With Market.Paid left false, sixty frames give both purchases time to be cancelled.
		Frames(60);
		Assert.True(m.MarketError.activeSelf);
		// A sum of zero means neither pref flag nor the all_levels balance was set.
		Assert.Equal(0, PlayerPrefs.GetInt("Buyed") + PlayerPrefs.GetInt("BuyedAds") + StoreInventory.GetItemBalance("all_levels"));
		buy.RestorePurchases();
		Frames(1);
		Assert.True(m.MarketRestoreSucceed.activeSelf);
		Assert.Equal(new[] { 1, 3, 1, 3, 4, 5 }, statuses);
		Assert.Equal(0, StoreInventory.GetItemBalance("no_ads"));
	}

	[Fact]
	public void UnknownItemThrowsBeforeAnyPurchaseStarts()
	{
		Script<IniStore>();
		Frames(1);
		// An unknown item id must throw right away; the status staying 0 a frame later shows no
		// purchase began.
		Assert.Throws<InvalidOperationException>(() => StoreInventory.BuyItem("gold_coins"));
		Frames(1);
		Assert.Equal(0, MenuStoreMessages.MenuStoreStatus);
	}

	[Theory]
	[InlineData("all_levels", "Buyed", "BuyedAds")]
	[InlineData("no_ads", "BuyedAds", "Buyed")]
	public void EachPaidPurchaseSetsItsOwnPref(string item, string bought, string other)
	{
		InterfaceAudio();
		MenuStoreMessages m = Script<MenuStoreMessages>();
		GuiMaster_Store screen = Script<GuiMaster_Store>();
		// Points the screen at the same completed panel that the messages script shows.
		screen.MarketCompleted = m.MarketCompleted;
		Script<IniStore>();
		Store_Buy buy = Script<Store_Buy>();
		Frames(1);
		Market.Paid = true;
		if (item == "all_levels")
		{
			buy.BuyAllLevels();
		}
		else
		{
			buy.BuyNoAds();
		}
		Frames(1);
		Assert.True(m.MarketCompleted.activeSelf);
		screen.MarketCompletedContinue();
		Frames(60);
		// Only the pref for the bought item becomes 1; the other stays 0.
		Assert.Equal(new[] { 1, 0 }, new[] { PlayerPrefs.GetInt(bought), PlayerPrefs.GetInt(other) });
		// The levels button stays usable only when the purchase was no_ads.
		Assert.Equal(item == "no_ads", screen.BuyLevelsButton.interactable);
	}

	[Fact]
	public void SkipLevelBuysNothingForACompletedLevelAndIsTakenOnce()
	{
		LevelAudio();
		GuiMaster_Level gui = Script<GuiMaster_Level>();
		EndLevelScript end = Script<EndLevelScript>("_FinalBall");
		end.ActualLevel = "Nivel5";
		StoreInside_Buy skip = Script<StoreInside_Buy>();
		skip.Level = "Nivel5";
		Frames(1);
		Market.Paid = true;
		// A level already marked completed must make the skip purchase show LevelCompleted and
		// leave the balance at 0.
		MadLevelProfile.SetCompleted("Nivel5", true);
		skip.BuySkipLevel();
		Assert.True(skip.LevelCompleted.activeSelf);
		Assert.Equal(0, StoreInventory.GetItemBalance("skip_level"));
		MadLevelProfile.SetCompleted("Nivel5", false);
		skip.BuySkipLevel();
		// Once the level is not completed, the item is credited at once; after sixty frames it is
		// spent, the third star shows, and SkipLevelStatus is back to 0.
		Assert.Equal(1, StoreInventory.GetItemBalance("skip_level"));
		Frames(60);
		Assert.Equal(0, StoreInventory.GetItemBalance("skip_level"));
		Assert.True(gui.ThirdStar.activeSelf);
		Assert.True(MadLevelProfile.IsCompleted("Nivel5"));
		Assert.Equal(0, PlayerPrefs.GetInt("SkipLevelStatus"));
		MadLevelProfile.SetCompleted("Nivel5", false);
		skip.BuySkipLevel();
		// On the third purchase, score and star are reset by hand; the balance then stays at 1 and
		// the star stays off.
		GuiMaster_Level.EndLevelScore = 0;
		gui.ThirdStar.SetActive(false);
		Frames(60);
		Assert.Equal(1, StoreInventory.GetItemBalance("skip_level"));
		Assert.False(gui.ThirdStar.activeSelf);
	}

	[Fact]
	public void ThreePanelMessagesFollowStoreStatus()
	{
		StoreMessages m = Script<StoreMessages>();
		Frames(1);
		// Writes the static StoreStatus directly and requires the matching single panel of the
		// three.
		foreach (var (status, panel) in new[] { (1, m.MarketWaiting), (3, m.MarketError), (2, m.MarketCompleted) })
		{
			StoreMessages.StoreStatus = status;
			Frames(1);
			Assert.Equal(new[] { panel }, new[] { m.MarketWaiting, m.MarketCompleted, m.MarketError }.Where(p => p.activeSelf));
		}
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void TwitterPanelsFollowTheProfile()
	{
		IniProfile profile = Script<IniProfile>();
		Frames(1);
		int rated = 0;
		ProfileEvents.OnUserRatingEvent += () => rated++;
		profile.TwitterButton();
		Assert.True(profile.LoginPanel.activeSelf);
		// Each action must show its panel and hide the login panel; the last entry fires a Twitter
		// login failure.
		foreach (var (press, panel) in new (Action, GameObject)[] { (profile.LoginButton, profile.TweetPanel), (profile.ShareButton, profile.CompletedPanel), (profile.LogOut, profile.LogoutTwitterFinished), (() => ProfileEvents.OnLoginFailed(Provider.TWITTER, "denied", ""), profile.ErrorPanel) })
		{
			press();
			Frames(1);
			Assert.True(panel.activeSelf);
			Assert.False(profile.LoginPanel.activeSelf);
		}
		Assert.False(profile.TweetPanel.activeSelf);
		profile.RateTheApp();
		Assert.Equal(1, rated);
	}

	[Fact]
	public void AdIsShownThreeSecondsAfterStart()
	{
		// Captures console output so the ad's log line can be searched, and restores it in finally
		// even when an assertion fails.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Script<PubliScript>();
			// After 145 frames the marker text must be absent, and after ten more it must appear.
			Frames(145);
			Assert.DoesNotContain("YA MK?222", log.ToString());
			Frames(10);
			Assert.Contains("YA MK?222", log.ToString());
		}
		finally
		{
			Console.SetOut(console);
		}
	}
}
