/*
 * Checks the vehicle selection screen, where the row named Bikes moves 30 units per arrow press
 * and the static SelectCar.clickCount tracks the step. Arrows come as scene buttons tapped by name
 * and as OnGUI buttons hit by screen position, and both must move the row alike. It also checks
 * the garage's lock icons.
 */
using UnityEngine;
using Xunit;

public class SelectCarTests : GameTest
{
	// Centres of the OnGUI arrows (GUI rects y top-down, at Screen.height / 2.3), bottom-left origin.
	const string GuiNext = "tapat 1166 399", GuiPrev = "tapat 106 399";

	static void AssertRow (float x, int count)
	{
		Assert.Equal (x, Obj ("Bikes").transform.position.x, 3);
		Assert.Equal (count, SelectCar.clickCount);
	}

	[Fact]
	public void ArrowsStepTheRowAndButtonsLeaveAfterTheBounce ()
	{
		Boot ();
		Run ("load SelectCar", "wait 2");
		Run ("tap nxt", "wait 0.2");
		AssertRow (-30, 1);
		Run ("tap nxt", "wait 0.2");
		AssertRow (-60, 2);
		Run (GuiNext, "wait 0.2");
		AssertRow (-90, 3);
		Run (GuiPrev, "wait 0.2");
		AssertRow (-60, 2);
		Run ("tap prev", "wait 0.2");
		AssertRow (-30, 1);
		Run ("tap prev", "wait 0.2");
		AssertRow (0, 0);

		// Back waits before loading: still SelectCar after 0.1 s, NewMenu after 0.5 s.
		Run ("tap Btn_Back", "wait 0.1");
		Assert.Equal ("SelectCar", Application.loadedLevelName);
		Run ("wait 0.4");
		Assert.Equal ("NewMenu", Application.loadedLevelName);
		Run ("load SelectCar", "wait 2", "tap Store", "wait 0.5");
		Assert.Equal ("Store", Application.loadedLevelName);
	}

	[Fact]
	public void ArrowsStopAtTheEndsAndARevisitCountsFromTheFirstStep ()
	{
		Boot ();
		// Both previous arrows at the first car do nothing, and five next presses stop at the
		// fifth car, -120, count 4.
		Run ("load SelectCar", "wait 2", GuiPrev, "tap prev", "wait 0.2");
		AssertRow (0, 0);
		for (int i = 0; i < 5; i++)
			Run (GuiNext, "wait 0.2");
		AssertRow (-120, 4);

		// A reload puts the row back at 0 but leaves the static count at 4, and the first next
		// press resets it to 1.
		Run ("load SelectCar", "wait 2", GuiPrev, "wait 0.2");
		AssertRow (0, 4);
		Run ("tap nxt", "wait 0.2");
		AssertRow (-30, 1);
	}

	[Fact]
	public void CheckVehicleLockStatusHidesShownLocksAndSizesTheirText ()
	{
		Boot ();
		Run ("load Upgrade", "wait 2");
		for (int i = 2; i <= 5; i++)
			Assert.True (Obj ("lock" + i).activeSelf && Obj ("text" + i).activeSelf);
		// checkVehicleLockStatus hides locks 2 to 5 and their texts, and also sets each text to
		// size 64.
		Run ("send SelectedVehicle checkVehicleLockStatus");
		for (int i = 2; i <= 5; i++) {
			Assert.False (Obj ("lock" + i).activeSelf);
			Assert.False (Obj ("text" + i).activeSelf);
			Assert.Equal (64, Get<GUIText> ("text" + i).fontSize);
		}
	}
}
