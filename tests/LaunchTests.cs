using System.IO;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchLoadsSavedStateFetchesScoresAndFadesIn()
	{
		var prefs = Game.NewPrefs();
		var player = Game.Start(prefs);
		player.Wait(1.5f);
		var printed = Game.Printed();
		Assert.Contains("[Play Games] attemptSilentAuthentication", printed);
		Assert.Contains("[analytics] game_opened", printed);
		Assert.Contains("Intro fade finished", printed);
		Assert.Contains("[sound] play gameMusic", printed);
		Assert.Equal(61, dataController.highestScore);
		Assert.Equal(1, dataController.lowestLeaderboardScore);
		Assert.Contains("scoreDataSet", File.ReadAllText(prefs));
		Assert.Equal(1f, guiController.tapGraphic.renderer.material.color.a);
		Assert.Equal(0f, scoreboardController.topScoreBacking.renderer.material.color.a);

		player.Run("tap 540 960");
		Assert.False(guiController.guiVisible);

		// a second start reads back what the first saved, before any fetch
		UnityEngine.PlayerPrefs.SetInt("numTotalGames", 4);
		Game.Start(prefs);
		Assert.Equal(4, coreController.numTotalGames);
		Assert.Equal(61, dataController.highScoreValues[0]);

		// a cache of fewer than eleven scores fills the rows it has, and the launch goes on
		File.WriteAllText(prefs, """{"scoreDataSet":"1","scoreData":"{\"data\":[[9,\"A\"],[8,\"B\"],[7,\"C\"],[6,\"D\"],[5,\"E\"],[4,\"F\"]]}"}""");
		Game.Start(prefs);
		Assert.Equal("F", scoreboardController.leaderboardNames[4].text);
		Assert.Contains("[sound] play gameMusic", Game.Printed());
	}
}
