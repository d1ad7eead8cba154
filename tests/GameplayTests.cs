/*
 * Plays whole runs through the same taps and frame time a player gives, using the Game helpers to
 * start, fly through gaps, wait and tap on drawn buttons. Runs cover scoring, crashing and the
 * reset that follows, pausing, and the left- or right-handed button layout, which is checked again
 * after a restart that reuses the same prefs file.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayTests
{
	/// <summary>
	/// Looks up a scene object by name; First throws if no object has that name.
	/// </summary>
	static Transform find(string name) => Engine.scene.First(g => g.name == name).transform;

	[Fact]
	public void RunFlapsFallsFliesForwardWithCameraSkySceneryAndPipesFollowing()
	{
		var player = Game.Start();
		player.Run("tap 540 960");
		Assert.True(coreController.gameplayActive);
		player.Wait(.2f);
		var top = characterController.characterPos;
		Assert.True(top.y > 3);
		player.Wait(.6f);
		Assert.True(characterController.characterPos.y < top.y);
		Assert.True(characterController.characterPos.z > top.z);

		Game.Fly(player, 10);
		var bird = characterController.characterPos;
		// After ten pipes the camera trails the bird by about 10 units and the sky stays 150
		// ahead.
		Assert.InRange(Camera.main.transform.position.z, bird.z - 11, bird.z - 9);
		Assert.Equal(bird.z + 150, find("sky").position.z, 1);
		Assert.True(setDressingController.numPartsPlaced > setDressingController.numToBuild);
		// Pipes have moved past the span the first eight covered, so the ring has recycled them.
		Assert.True(layoutEngine.pipeControllers.Max(p => p.transform.position.z) > 8 * layoutEngine.distanceBetweenPipes);
	}

	[Fact]
	public void FlyingThroughGapsScoresWithPersonalBestThenCoinSounds()
	{
		var player = Game.Start();
		player.Run("tap 540 960");
		Game.Printed();
		Game.Fly(player, 2);
		Assert.Equal(2, coreController.numPassed);
		// The counter shows the pipes passed, then the best, which is still 0 during a first run.
		Assert.Equal("2/0", coreController.tmpCounter.text);
		var printed = Game.Printed();
		Assert.True(printed.IndexOf("play newPersonalBestSound") < printed.IndexOf("play coinSound"));
	}

	[Fact]
	public void CrashEndsTheRunOnceSavesAndTheNextTapResets()
	{
		var prefs = Game.NewPrefs();
		var player = Game.Start(prefs);
		player.Run("tap 540 960");
		Game.Until(player, () => coreController.playerDidFail);
		// The vignette is fully shown at the crash and has faded out a second later, while the
		// bird stays still.
		Assert.Equal(1f, vignetteController.vignette.renderer.material.color.a);
		var stopped = characterController.characterPos;
		player.Wait(1);
		Assert.Equal(stopped, characterController.characterPos);
		Assert.Equal(0f, vignetteController.vignette.renderer.material.color.a);
		var printed = Game.Printed();
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "game_ended"));
		Assert.Contains("[Play Games] submitScore YOUR_LEADERBOARD_ID 0", printed);
		Assert.Contains("[sound] play failSound", printed);
		Assert.Contains("[analytics] pipe_count_1_3", printed);
		// The total game count is written to the prefs file when the run ends.
		Assert.Contains("\"numTotalGames\":\"1\"", File.ReadAllText(prefs));

		// The first tap after a crash brings back the menu with the bird and pipes reset; a second
		// tap, a second later, starts a new run.
		player.Run("tap 540 960");
		Assert.True(guiController.guiVisible);
		Assert.Equal(new Vector3(0, 3, 0), characterController.characterPos);
		Assert.Equal(25, layoutEngine.pipeControllers[0].transform.position.z);
		player.Wait(1);
		player.Run("tap 540 960");
		Assert.True(coreController.gameplayActive);
		Assert.Equal(0, coreController.numPassed);
	}

	[Fact]
	public void PauseFreezesTheRunAndResumingIgnoresTheNextPipe()
	{
		var player = Game.Start();
		player.Run("tap 540 960");
		player.Wait(.1f);
		Game.TapOn(player, guiController.buttonTriggerBinfoPause);
		Assert.Equal(1, coreController.pauseState);
		var frozen = characterController.characterPos;
		player.Wait(1);
		Assert.Equal(frozen, characterController.characterPos);

		Game.TapOn(player, guiController.buttonTriggerBinfoPause);
		Assert.Equal(0, coreController.pauseState);
		Game.Fly(player, 1);
		Assert.False(coreController.playerDidFail);
		// Flying past 1.5 pipe spacings without failing shows that the pipe after resuming was
		// opened.
		Assert.True(characterController.characterPos.z > 1.5f * layoutEngine.distanceBetweenPipes);
	}

	[Fact]
	public void TapsMostlyOnTheRightSlideTheButtonsAndAreKept()
	{
		var prefs = Game.NewPrefs();
		var player = Game.Start(prefs);
		Assert.Equal(guiController.rightButtonPos, guiController.pauseInfoGui.transform.localPosition);
		// Seven of ten taps on the right make the player right-handed.
		foreach (var x in new[] { 900, 900, 100, 900, 900, 100, 900, 900, 100, 900 }) player.Run($"tap {x} 960");
		Assert.Equal(1, coreController.handedness);
		player.Wait(1.1f);
		// About a second later the pause and info buttons have slid to the left position and mute
		// to the right.
		Assert.Equal(guiController.leftButtonPos.x, guiController.pauseInfoGui.transform.localPosition.x, 4);
		Assert.Equal(guiController.rightButtonPos.x, guiController.muteGui.transform.localPosition.x, 4);

		// Restarting with the same prefs file restores the handedness and places the buttons at
		// once.
		Game.Start(prefs);
		player = null;
		Assert.Equal(1, coreController.handedness);
		Assert.Equal(guiController.leftButtonPos, guiController.pauseInfoGui.transform.localPosition);
	}
}
