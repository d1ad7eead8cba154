/*
 * Checks single rules of the game by calling its static methods directly on a freshly started
 * game. Each test sets counters and flags by hand, then reads pipe and scenery positions, material
 * shaders and alphas, ad pacing, and sound and achievement lines from the console. Game.Printed is
 * called before the action under test so that only the lines printed by that action are read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameplayRuleTests
{
	[Fact]
	public void PipeRingSkipsTheFirstPassThenMovesTheOldestPipeAheadAndWraps()
	{
		Game.Start();
		var pipes = layoutEngine.pipeControllers;
		// The eight pipes start 25 apart, at 25, 50 and so on up to 200.
		Assert.Equal(Enumerable.Range(1, 8).Select(i => 25f * i), pipes.Select(p => p.transform.position.z));
		// The first call only marks the first pass, so pipe 0 stays at 25.
		layoutEngine.replaceFirstPipe();
		Assert.Equal(25, pipes[0].transform.position.z);
		layoutEngine.replaceFirstPipe();
		// The second call moves the oldest pipe one spacing past the farthest: 200 + 25 = 225.
		Assert.Equal(225, pipes[0].transform.position.z);
		// Seven more calls move pipes 1 to 7 in turn, so pipe 7 lands at 225 + 7 × 25 = 400 and
		// the ring index wraps back to 0.
		for (int i = 0; i < 7; i++) layoutEngine.replaceFirstPipe();
		Assert.Equal(0, layoutEngine.lastPipe);
		Assert.Equal(400, pipes[7].transform.position.z);
	}

	[Fact]
	public void GapsAreWideUntilTenPipesForBeginnersAndNarrowFromABestOfTen()
	{
		Game.Start();
		var pipe = layoutEngine.pipeControllers[0];
		// Places the pipe 200 times with the given best and passed counts and collects the z part
		// of getPipeMath, which the assertions treat as the gap size.
		float[] gaps(int best, int passed)
		{
			coreController.numPassedBest = best;
			coreController.numPassed = passed;
			return Enumerable.Range(0, 200).Select(_ => { layoutEngine.randomizePlacement(pipe, false); return pipe.getPipeMath().z; }).ToArray();
		}
		// A best of 9 with 10 passed still gets the wide range: from 3.5 up to just under 10.
		var starter = gaps(9, 10);
		Assert.True(starter.Min() >= 3.5f && starter.Max() < 10 && starter.Max() > 7);
		// One more pipe passed, or a best of 10, both switch to the narrow range of 2 to just
		// under 7.
		foreach (var normal in new[] { gaps(9, 11), gaps(10, 0) })
			Assert.True(normal.Min() >= 2 && normal.Max() < 7 && normal.Min() < 3.5f);
	}

	[Fact]
	public void IgnoringOpensTheNextPipeAndFitsTheOneAfterToItAcrossTheWrap()
	{
		var player = Game.Start();
		var pipes = layoutEngine.pipeControllers;
		layoutEngine.firstPipePassed = true;
		// With lastPipe at 6 the next pipe is 7 and the one after it is pipe 0, across the wrap.
		layoutEngine.lastPipe = 6;
		layoutEngine.ignoreNextPipe();
		player.Wait(.6f);
		Assert.Equal(pipes[7].getPipeMath().y, pipes[0].getPipeMath().y);
		Assert.Equal(pipes[7].getPipeMath().z, pipes[0].getPipeMath().z);
		pipes[7].inTriggered();
		// Passing the ignored pipe adds nothing to the score.
		Assert.Equal(0, coreController.numPassed);
	}

	[Fact]
	public void PlacedPipeFadesInThenTurnsSolidAndDropsAResizeAskedDuringAnother()
	{
		var player = Game.Start();
		var pipe = layoutEngine.pipeControllers[0];
		pipe.placePipe(300, 2, 5, true, pipe.name);
		Assert.Equal("transparentSort", pipe.pipeUpper.renderer.material.shader.name);
		// A placed pipe starts on the fading shader with its ground plane fully transparent.
		Assert.Equal(0, pipe.groundPlane.renderer.material.color.a);
		player.Wait(1);
		Assert.InRange(pipe.groundPlane.renderer.material.color.a, .45f, .55f);
		player.Wait(1.1f);
		Assert.Equal("transparentSolid", pipe.pipeUpper.renderer.material.shader.name);
		Assert.Equal(1, pipe.groundPlane.renderer.material.color.a);

		pipe.adjustPipeSize(new Vector3(300, 4, 8));
		// This resize arrives while the first is still running, so it is dropped and the first
		// one's values remain.
		pipe.adjustPipeSize(new Vector3(300, 0, 3));
		player.Wait(.6f);
		Assert.Equal(new Vector3(300, 4, 8), pipe.getPipeMath());
		Assert.Equal(4, pipe.pipeUpper.transform.localPosition.y);
	}

	[Fact]
	public void SceneryTileBehindTheBirdMovesToTheFrontInBuildOrder()
	{
		var player = Game.Start();
		coreController.gameplayActive = true;
		var tiles = setDressingController.setDressingParts;
		// At z 124 four tiles have been placed; at z 500 all eight have, and the build index wraps
		// to 0.
		characterController.character.position = new Vector3(0, 200, 124);
		player.Wait(.1f);
		Assert.Equal(4, setDressingController.numPartsPlaced);
		characterController.character.position = new Vector3(0, 200, 500);
		player.Wait(.1f);
		Assert.Equal(8, setDressingController.numPartsPlaced);
		Assert.Equal(0, setDressingController.currentPart);
		// The front tiles now sit 125 apart, starting at the bird's z of 500.
		Assert.Equal(new[] { 500f, 625, 750, 875 }, tiles.Select(t => t.transform.localPosition.z));
	}

	[Fact]
	public void TenTapsSplitEvenlyCountAsRightHandedAndMostlyLeftAsLeft()
	{
		Game.Start();
		// An even five and five split over ten taps counts as right-handed and resets the tap
		// count.
		foreach (var x in new[] { 100, 100, 100, 100, 100, 900, 900, 900, 900, 900 }) coreController.manageHandedness(x);
		Assert.Equal(1, coreController.handedness);
		Assert.Equal(0, coreController.handednessIter);
		// Six left taps out of ten switch to left-handed.
		foreach (var x in new[] { 100, 100, 100, 100, 100, 100, 900, 900, 900, 900 }) coreController.manageHandedness(x);
		Assert.Equal(0, coreController.handedness);
	}

	[Fact]
	public void AdsComeMoreOftenAsTheBestGrowsAndNeverForPremiumPlayers()
	{
		Game.Start();
		int pace(int best, int before)
		{
			coreController.numPassedBest = best;
			coreController.numGamesBeforeAd = before;
			coreController.managePremiumInterstitial();
			return coreController.numGamesBeforeAd;
		}
		// A best of 6 leaves the count at 0; a best of 7 with 5 games left only counts down one,
		// to 4, and sets no ad trigger.
		Assert.Equal(0, pace(6, 0));
		Assert.Equal(4, pace(7, 5));
		Assert.False(interstitialController.adTriggerActive);
		// When the count is down to 2, the best sets a new pace: 7 gives 8, and each higher step
		// gives one less, down to 3 for a best of 41.
		Assert.Equal(new[] { 8, 7, 6, 5, 4, 3 }, new[] { 7, 16, 21, 26, 36, 41 }.Select(best => pace(best, 2)));
		Assert.True(interstitialController.adTriggerActive);
		premiumController.isPremium = 1;
		Assert.Equal(2, pace(41, 2));
	}

	[Fact]
	public void PipeSoundIsPersonalBestBeforeWorldRecordBeforeCoin()
	{
		Game.Start();
		// With a top score of 1, the first pass is a personal best, the second beats the top
		// score, and the third is an ordinary coin.
		dataController.highestScore = 1;
		Game.Printed();
		coreController.pipePassed();
		coreController.pipePassed();
		coreController.pipePassed();
		var sounds = Game.Printed().Split('\n').Where(l => l.StartsWith("[sound]"));
		Assert.Equal(new[] { "[sound] play newPersonalBestSound", "[sound] play worldRecordSound", "[sound] play coinSound" }, sounds);
	}

	[Fact]
	public void FailPastTheTopScoreIsAWorldRecordWithAchievementsAndHappensOnce()
	{
		var player = Game.Start();
		coreController.gameplayActive = true;
		coreController.numPassed = 62;
		Game.Printed();
		// Failing twice checks that the second call does no second ending.
		coreController.playerFailed();
		coreController.playerFailed();
		player.Wait(.5f);
		var printed = Game.Printed();
		Assert.Equal("WORLD RECORD: 62", interstitialGuiController.topText.text);
		Assert.Equal(4, printed.Split('\n').Count(l => l.StartsWith("[Play Games] unlockAchievement")));
		// 62 passed earns four achievements, but not the one with 100 in its ID.
		Assert.DoesNotContain("YOUR_ACHIEVEMENT_ID_100", printed);
		Assert.Contains("play positiveFailSound", printed);
		Assert.DoesNotContain("play failSound", printed);
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(printed, "game_ended"));
	}
}
