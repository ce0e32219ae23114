/*
 * Checks the store scene: six cards named 0 to 5, spaced 330 apart, that a swipe shifts; buy
 * buttons that start billing purchases; and how purchase results change coins and prefs. Billing
 * output is matched against the product ids in Host.Skus, indexed by card. CardsX rounds each
 * card's x so small float drift in the slide does not fail the comparisons.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	// Buy buttons of the three cards in view, screen pixels.
	const string Left = "tapat 310 245", Middle = "tapat 640 245", Right = "tapat 970 245";

	static float[] CardsX ()
	{
		return Enumerable.Range (0, 6).Select (i => (float)Math.Round (Obj (i.ToString ()).transform.position.x)).ToArray ();
	}

	[Fact]
	public void SwipingMovesTheCardsAndTappingABuyButtonBuysThatCard ()
	{
		Boot ();
		Run ("load Store", "wait 2");
		Assert.Equal (new float[] { 0, 330, 660, 990, 1320, 1650 }, CardsX ());
		// A 320-pixel swipe to the left moves every card one place, 330 units, and smoothValue
		// ends at 1.
		Run ("swipe 900 400 580 400", "wait 1");
		Assert.Equal (1, SwipeControl.Instance.smoothValue);
		Assert.Equal (new float[] { -330, 0, 330, 660, 990, 1320 }, CardsX ());
		// After that shift, the middle button belongs to card 2.
		Assert.Contains ("log: billing: purchase " + Host.Skus [2], Run (Middle));
		Assert.Contains ("promotion: more games", Run ("tap BTN_MORE_GAME"));
		Run ("tap BTN_HOME", "wait 0.5");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyAPressReleasedWithinTenPixelsBuys ()
	{
		Boot ();
		Run ("load Store", "wait 2");
		// A press that moves 155 px before release buys nothing, while one that moves 10 px buys
		// card 1.
		Assert.DoesNotContain ("billing: purchase", Run ("swipe 640 400 640 245"));
		Assert.Contains ("billing: purchase " + Host.Skus [1], Run ("swipe 650 245 640 245"));
	}

	[Fact]
	public void EachPaidProductGrantsItsReward ()
	{
		Boot ("TotalCoins=1000");
		// With paid answers on, each tap ends in a consumePurchaseSucceededEvent for that card's
		// id.
		GoogleIAB.answerPaidForTests (true);
		Run ("load Store", "wait 2");
		// Coins each card adds; card 0 adds none, and after all six, ads are off and unlock-all
		// unlocks cars 2 to 5.
		int[] packs = { 0, 30000, 75000, 125000, 420000, 750000 };
		int total = 1000;
		for (int card = 0; card < 6; card++) {
			// Before card 3, a long swipe brings the last three cards under the same three
			// buttons.
			if (card == 3)
				Run ("swipe 1100 400 140 400", "wait 1");
			string output = Run (new[] { Left, Middle, Right } [card % 3]);
			Assert.Contains ("consumePurchaseSucceededEvent: " + Host.Skus [card], output);
			total += packs [card];
			Assert.Equal (total, GameManager.SharedInstance.TotalCoins);
			Assert.Equal (total, PlayerPrefs.GetInt ("TotalCoins"));
		}
		Assert.Equal ("true", PlayerPrefs.GetString (gameConfigs.NoAdsDone));
		Assert.DoesNotContain ("ad: ", Run ("load InGame"));
		Run ("load Upgrade", "wait 2", "tap UNLOCK_ALL_VEHICLES");
		Assert.All (new[] { 2, 3, 4, 5 }, car => Assert.Equal (1, PlayerPrefs.GetInt ("Car" + car)));
	}

	[Fact]
	public void AnUnpaidPurchaseGrantsNothingAndQueriesTheInventoryAgain ()
	{
		// Console output is captured during Boot only, to check the billing key and the first
		// inventory query.
		TextWriter console = Console.Out;
		var boot = new StringWriter ();
		Console.SetOut (boot);
		try {
			Boot ("TotalCoins=1000");
		} finally {
			Console.SetOut (console);
		}
		Assert.Contains ("with key " + Host.BillingKey, boot.ToString ());
		Assert.Contains ("queryInventorySucceededEvent", boot.ToString ());
		string output = Run ("load Store", "wait 2", Left, Middle);
		// Everything after the failure for card 1 must include a new inventory query.
		string failed = output.Substring (output.IndexOf ("purchaseFailedEvent: purchase of " + Host.Skus [1]));
		Assert.Contains ("queryInventorySucceededEvent", failed);
		// Unpaid purchases change neither the coins nor the no-ads flag.
		Assert.Equal (1000, GameManager.SharedInstance.TotalCoins);
		Assert.Equal (1000, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.NotEqual ("true", PlayerPrefs.GetString (gameConfigs.NoAdsDone));
	}
}
