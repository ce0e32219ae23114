/*
 * Drives the garage scene through host commands and checks what the player sees and what is saved.
 * Garage loads Upgrade, taps right to reach a vehicle and waits for the buttons to land. Boot's
 * KEY=VALUE lines first set the coins, unlocked cars or visit count each test starts from.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest
{
	// Opens the garage and steps right to the vehicle, waiting for the buttons to land.
	static string Garage (int vehicle = 1)
	{
		string output = Run ("load Upgrade", "wait 2");
		// The garage opens on vehicle 1, so vehicle n takes n-1 taps; Garage(4) taps three times.
		for (int i = 1; i < vehicle; i++)
			Run ("tap BTN_RIGHT");
		return output + Run ("wait 1");
	}

	static float Y (string name)
	{
		return Obj (name).transform.position.y;
	}

	/// <summary>
	/// Only the given vehicle of the five has its picture and its model active.
	/// </summary>
	static void AssertShown (int vehicle)
	{
		for (int i = 1; i <= 5; i++) {
			Assert.Equal (i == vehicle, Obj ("TEX_VEHICLE_" + i + "_GRAPH").activeSelf);
			Assert.Equal (i == vehicle, Obj ("ZombieCar0" + i).activeSelf);
		}
	}

	[Fact]
	public void ArrowsBrowseTheFiveVehiclesWithPriceLockAndButtons ()
	{
		Boot ();
		Garage (2);
		Assert.Equal ("Bone Shaker", Text ("VEHICLE_NAME"));
		Assert.Equal ("30000", Text ("COINS1"));
		Assert.True (Obj ("TEX_LOCKED").activeSelf);
		// A locked vehicle brings BUY on screen at y 0.04 and parks PLAY at y -1; an unlocked one
		// swaps them.
		Assert.Equal (0.04f, Y ("BTN_BUY"), 3);
		Assert.Equal (-1f, Y ("BTN_PLAY"), 3);
		AssertShown (2);

		// From vehicle 2 the fourth tap passes the last vehicle, so the view stays on 5 and the
		// right arrow fades to alpha 0.1.
		Run ("tap BTN_RIGHT", "tap BTN_RIGHT", "tap BTN_RIGHT", "tap BTN_RIGHT", "wait 1");
		Assert.Equal ("Excaliber Cruiser", Text ("VEHICLE_NAME"));
		Assert.Equal ("450000", Text ("COINS1"));
		Assert.Equal (0.1f, Get<GUITexture> ("BTN_RIGHT").color.a, 3);
		AssertShown (5);

		Run ("tap BTN_LEFT", "tap BTN_LEFT", "tap BTN_LEFT", "tap BTN_LEFT", "wait 1");
		Assert.Equal ("Devil's Dodge", Text ("VEHICLE_NAME"));
		Assert.Equal ("", Text ("COINS1"));
		Assert.False (Obj ("TEX_LOCKED").activeSelf);
		Assert.Equal (0.04f, Y ("BTN_PLAY"), 3);
		Assert.Equal (-1f, Y ("BTN_BUY"), 3);
		AssertShown (1);
	}

	[Fact]
	public void BuyingSpendsCoinsAndUnlocksOrSendsToStoreWhenShort ()
	{
		Boot ("TotalCoins=100000");
		Garage (2);
		Run ("tap BTN_BUY", "wait 2");
		// 100000 less vehicle 2's 30000 leaves 70000, both in memory and saved.
		Assert.Equal (70000, GameManager.SharedInstance.TotalCoins);
		Assert.Equal (70000, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal (1, PlayerPrefs.GetInt ("Car2"));
		Assert.False (Obj ("TEX_LOCKED").activeSelf);
		Assert.Equal (0.04f, Y ("BTN_PLAY"), 3);

		Run ("tap BTN_RIGHT", "wait 1", "tap BTN_BUY", "wait 0.1");
		// The 70000 left is too little for vehicle 3, so BUY leaves for Store after a delay,
		// spending nothing.
		Assert.Equal ("Upgrade", Application.loadedLevelName);
		Run ("wait 0.4");
		Assert.Equal ("Store", Application.loadedLevelName);
		Assert.Equal (70000, GameManager.SharedInstance.TotalCoins);
		Assert.Equal (0, PlayerPrefs.GetInt ("Car3"));
	}

	[Theory]
	[InlineData (240000, true)]
	[InlineData (239999, false)]
	public void AnExactBalanceBuysButOneCoinShortSpendsNothing (int coins, bool bought)
	{
		Boot ("TotalCoins=" + coins);
		Garage (4);
		Run ("tap BTN_BUY", "wait 0.5");
		// Vehicle 4 costs 240000: that balance ends at 0 and stays on Upgrade, while one coin less
		// keeps every coin and goes to Store.
		Assert.Equal (bought ? 0 : coins, PlayerPrefs.GetInt ("TotalCoins"));
		Assert.Equal (bought ? 0 : coins, GameManager.SharedInstance.TotalCoins);
		Assert.Equal (bought ? 1 : 0, PlayerPrefs.GetInt ("Car4"));
		Assert.Equal (bought, GameManager.SharedInstance.is3rdVehicleUnlock);
		Assert.Equal (bought ? "Upgrade" : "Store", Application.loadedLevelName);
	}

	[Fact]
	public void PlayRacesTheUnlockedVehicleThroughLoading ()
	{
		Boot ("Car3=1");
		Garage (3);
		// Car3=1 makes vehicle 3 playable; PLAY saves its id, passes through Loading and starts
		// InGame with only Truck3 shown and the camera 85 behind it on z.
		Run ("tap BTN_PLAY", "wait 0.5");
		Assert.Equal (3, PlayerPrefs.GetInt ("InGameVehicleId"));
		Assert.Equal ("Loading", Application.loadedLevelName);
		Run ("wait 2.5");
		Assert.Equal ("InGame", Application.loadedLevelName);
		GameObject car = Obj ("Truck3");
		Assert.True (car.activeInHierarchy);
		Assert.Equal (1, Enumerable.Range (1, 5).Count (i => Obj ("Truck" + i).activeSelf));
		Assert.Same (car, Get<CameraMove> ("MainCamera").Target);
		Assert.Equal (car.transform.position.z - 85, Obj ("MainCamera").transform.position.z, 3);
	}

	[Fact]
	public void UnlockAllAsksForTheProductFromButtonAndPrompt ()
	{
		Boot ("VehicleSelectionIndex=2");
		// VehicleSelectionIndex=2 makes this the third visit, so the prompt comes at once; Boot
		// answers billing unpaid, so neither prompt nor button unlocks anything.
		Assert.Contains ("dialog: Unlock All VEHICLES", Garage ());
		Assert.Contains ("billing: purchase unlock_all answered unpaid", Run ("answer YES"));
		string output = Run ("tap UNLOCK_ALL_VEHICLES", "wait 0.5");
		Assert.Contains ("billing: purchase unlock_all answered unpaid", output);
		Assert.Contains ("purchaseFailedEvent", output);
		for (int i = 2; i <= 5; i++)
			Assert.Equal (0, PlayerPrefs.GetInt ("Car" + i));
	}

	[Fact]
	public void UnlockAllPromptComesOnlyEveryThirdVisitAndNoBuysNothing ()
	{
		Boot ();
		// Visits one and two show no prompt, the third does, NO starts no billing, the fourth
		// shows none, and 4 is saved.
		Assert.DoesNotContain ("dialog:", Garage () + Garage ());
		Assert.Contains ("dialog: Unlock All VEHICLES", Garage ());
		Assert.DoesNotContain ("billing:", Run ("answer NO"));
		Assert.DoesNotContain ("dialog:", Garage ());
		Assert.Equal (4, PlayerPrefs.GetInt ("VehicleSelectionIndex"));
	}

	[Fact]
	public void HomeStoreAndMoreGamesLeaveWhileTheShowroomMoves ()
	{
		Boot ();
		Garage ();
		Transform camera = Obj ("UpgradeCamera").transform, target = Obj ("Target").transform;
		foreach (float x in new[] { 120f, -120f, 40f }) {
			target.position = new Vector3 (x, 0, 10);
			Run ("wait 0.1");
			// Target x 120, -120 and 40 give camera x 95, -95 and 40 at fixed z -75.
			Assert.Equal (Mathf.Clamp (x, -95, 95), camera.position.x);
			Assert.Equal (-75f, camera.position.z);
		}
		float turn = Obj ("RotateTruck").transform.eulerAngles.z;
		float[] gun = Enumerable.Range (0, 70).Select (i => {
			Run ("wait 0.05");
			return Obj ("RotateGun").transform.position.x;
		}).ToArray ();
		// 70 waits of 0.05 s make 3.5 s, 210 frames at 1/60 s, for a turn of 0.5 times 210 = 105
		// degrees.
		Assert.Equal (turn + 0.5f * 210, Obj ("RotateTruck").transform.eulerAngles.z, 2);
		Assert.InRange (gun.Min (), -60f, -55f);
		Assert.InRange (gun.Max (), 55f, 60f);

		Assert.Contains ("promotion: more games", Run ("tap BTN_MORE_GAME"));
		Run ("tap BTN_STORE", "wait 0.1");
		Assert.Equal ("Upgrade", Application.loadedLevelName);
		Run ("wait 0.4");
		Assert.Equal ("Store", Application.loadedLevelName);
		Garage ();
		Run ("tap BTN_HOME", "wait 0.5");
		Assert.Equal ("MainMenu", Application.loadedLevelName);
	}
}
