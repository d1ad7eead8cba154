/*
 * Tests how taps, swipes, mouse input, tilt and the UI culture reach the touch tracker, the
 * accelerometer and the localised text. Each test starts the game through Game, sends text
 * commands to the returned player or calls the tracker's input methods directly, and then reads
 * the components' static fields. The culture test puts the previous UI culture back in a finally
 * block, so later tests are not left running under French.
 */
using System.Globalization;
using UnityEngine;
using Xunit;

public class InputTests
{
	[Fact]
	public void UnderFrenchTheOfferIsDrawnInFrenchAndAnUnlistedLanguageGivesEnglish()
	{
		// Kept so the finally block can restore it even when an assertion fails part-way through.
		var culture = CultureInfo.CurrentUICulture;
		try
		{
			CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
			var player = Game.AtMenuAfterRun();
			Game.TapOn(player, guiController.itemButton);
			player.Wait(.5f);
			// Called only to clear earlier output, so the next read holds just what the screen
			// command prints.
			Game.Printed();
			player.Run("screen");
			var screen = Game.Printed();
			Assert.Contains("\"Mise à niveau Premium\"", screen);
			Assert.Contains("\"0,89 €\"", screen);
			// Restarting under a culture with no listed translation must fall back to the English
			// text for key 1.
			CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");
			Game.Start();
			Assert.Equal("Your Name", localize.getText(1));
		}
		finally
		{
			CultureInfo.CurrentUICulture = culture;
		}
	}

	[Fact]
	public void SwipeGivesItsDirectionAndDistanceAndIsNoTapWhileATapIs()
	{
		var player = Game.Start();
		player.Run("swipe 100 900 700 960");
		// A swipe from (100,900) to (700,960) moves 600 on X and 60 on Y; the expected distance is
		// 100·60/1080 ≈ 5.556, checked to three decimals.
		Assert.Equal(new Vector3(-1, -1, 2), touchTracker.emission_gesture_contents);
		Assert.Equal(100 * 60 / 1080f, touchTracker.distanceLastSwipe, 3);
		Assert.False(touchTracker.emission_tap_active);
		player.Run("tap 300 400");
		Assert.True(touchTracker.emission_tap_active);
		Assert.Equal(new Vector2(300, 400), touchTracker.emission_tap_coords);
	}

	[Fact]
	public void InTheOsxEditorTheMouseDrivesTapsWithAFivePixelThreshold()
	{
		var player = Game.Start(setup: () => Application.platform = RuntimePlatform.OSXEditor);
		Assert.Equal(5, touchTracker.tap_threshold);
		player.Run("tap 300 400");
		Assert.True(touchTracker.emission_tap_active);
	}

	[Fact]
	public void TapThresholdHoldsOnEachAxisAndATrackedSwipeNeverTaps()
	{
		Game.Start();
		// Resets the tap flag and then replays one press from (500,500), with an optional move
		// through viaX, so each call reports only its own tap.
		bool tap(float endX, float endY, float viaX = 0)
		{
			touchTracker.emission_tap_active = false;
			touchTracker.input_started(500, 500);
			if (viaX != 0) touchTracker.input_active(viaX, 500);
			touchTracker.input_finished(endX, endY);
			return touchTracker.emission_tap_active;
		}
		// Offsets of 15 and 18 tap but 21 on either axis alone does not, so on this platform the
		// threshold lies between 18 and 21 pixels on each axis separately.
		Assert.True(tap(515, 518));
		Assert.False(tap(521, 500));
		Assert.False(tap(500, 479));
		// Ends exactly where it began, yet the move through 560 already counted as a swipe, so no
		// tap fires.
		Assert.False(tap(500, 500, 560));
	}

	[Fact]
	public void GestureDirectionTieGoesToY()
	{
		Game.Start();
		touchTracker.input_started(500, 500);
		// Equal moves of 30 on both axes; the expected direction 1 is the Y result.
		touchTracker.input_active(530, 530);
		Assert.Equal(1, touchTracker.gesture_direction);
	}

	[Fact]
	public void EveryRegistrationOfATappedNameIsCalled()
	{
		var player = Game.Start();
		int backing = 0, item = 0;
		touchTracker.onTouchStart(guiController.backingFlag, () => backing++);
		touchTracker.onTouchStart(guiController.itemButton, () => item++);
		// A second registration for the same name adds a handler instead of replacing the first,
		// so one tap counts 2.
		touchTracker.onTouchStart(guiController.backingFlag, () => backing++);
		player.Run("tap 540 960");
		Assert.Equal(2, backing);
		Assert.Equal(0, item);
	}

	[Fact]
	public void TiltTurnsIntoADampedAngleAndANormalisedX()
	{
		var player = Game.Start();
		player.Run("tilt 1 0 0");
		player.Wait(.1f);
		// After 0.1s the angle has only moved part of the way towards its target, which shows the
		// damping.
		Assert.InRange(accelerometer.tiltAngle, -10, -5);
		player.Wait(3);
		Assert.Equal(-45, accelerometer.tiltAngle, 0);
		Assert.Equal(1, accelerometer.tiltNormX, 1);
	}
}
