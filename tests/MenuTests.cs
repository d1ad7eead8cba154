/*
 * Tests the menu and the interstitial flows: the world leaderboard, the score form and its server
 * replies, mute and info buttons, the premium offer and the store. tapField turns a GUI field's
 * rectangle into a tap command. Canned server replies are written into a WWW object's text field
 * through reflection and then passed to the data controller's processing methods. Game.Printed is
 * often called first just to clear the log, so a later Contains only sees output from the step
 * under test.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// GUI rectangles count y from the top, while tap commands count it from the bottom. With a
	/// screen 1920 high and a field at y=100 and height 40, the tap lands at y = 1920 − 100 − 20 =
	/// 1800, the field's centre.
	/// </summary>
	static void tapField(Player player, int index)
	{
		var rect = GUI.fields[index].rect;
		player.Run($"tap {rect.x + rect.width / 2} {UnityEngine.Screen.height - rect.y - rect.height / 2}");
	}

	[Fact]
	public void MenuAfterARunShowsTheWorldScoresAndItsIconsOpenLeaderboards()
	{
		var player = Game.AtMenuAfterRun();
		Assert.Equal("61", scoreboardController.highScoreTextTop.text);
		Assert.Equal("Ada", scoreboardController.highScoreTextBottom.text);
		Assert.Equal("Kit", scoreboardController.leaderboardNames[9].text);
		Assert.Equal("1", scoreboardController.leaderboardScores[9].text);
		// Only the second games icon is active on this menu, so that is the one tapped further
		// down.
		Assert.False(scoreboardController.gamesIconA.activeInHierarchy);
		Game.Printed();
		Game.TapOn(player, scoreboardController.topScoreBacking);
		Assert.Contains("OpenURL: http://www.game-studio.example/", Game.Printed());
		Game.TapOn(player, scoreboardController.gamesIconB);
		Assert.Contains("[Play Games] authenticate", Game.Printed());
		// Opening a link and asking for sign-in leave the menu GUI up.
		Assert.True(guiController.guiVisible);
	}

	[Fact]
	public void RunPastTheLowestScoreOpensTheFormWhoseFieldsTakeTypingAndWantAnEmail()
	{
		var player = Game.Start();
		player.Run("tap 540 960");
		// Two points beat the lowest cached leaderboard score of 1, which is what opens the form.
		Game.Fly(player, 2);
		Game.Until(player, () => coreController.playerDidFail);
		Assert.Contains("THIS PLAYER MADE IT TO THE LEADERBOARD", Game.Printed());
		player.Wait(1);
		Assert.Equal("HIGH SCORE: 2", interstitialGuiController.topText.text);
		Assert.Equal(2, GUI.fields.Count);
		tapField(player, 0);
		player.Run("type Bob");
		tapField(player, 1);
		// Typing nothing into the second field leaves the name typed into the first one unchanged.
		player.Run("type");
		Assert.Equal("Bob", interstitialGuiController.nameInput);
		Game.TapOn(player, interstitialGuiController.buttonA);
		// The first accept puts the email prompt text into the empty email input.
		Assert.Equal("Email address", interstitialGuiController.emailInput);
		Game.TapOn(player, interstitialGuiController.buttonA);
		// The prompt text is not taken as an address, so the second accept never gets as far as
		// asking for the secret.
		Assert.DoesNotContain("getApiSecret", Game.Printed());
		Game.TapOn(player, interstitialGuiController.buttonClose);
		player.Wait(.5f);
		Assert.Contains("Leaderboard rejected", Game.Printed());
		Assert.False(interstitialGuiController.interstitialVisible);
	}

	[Fact]
	public void LeaderboardCheckSkipsThePromptNameAndFillsAnEmptyNameWithItsError()
	{
		Game.Start();
		interstitialController.showLeaderboardAccept();
		interstitialGuiController.emailInput = "";
		interstitialController.processLeaderboard();
		// With an empty email the check stops before touching the email input, so it stays empty.
		Assert.Equal("", interstitialGuiController.emailInput);
		interstitialGuiController.nameInput = "";
		interstitialGuiController.emailInput = "bob@mail.example";
		interstitialController.processLeaderboard();
		// An empty name is filled with the same text that key 1 gives in English.
		Assert.Equal("Your Name", interstitialGuiController.nameInput);
	}

	[Fact]
	public void SubmittedScoreClosesTheFormAndFetchesAgainWhileARefusalIsLogged()
	{
		var player = Game.Start();
		interstitialController.showLeaderboardAccept();
		player.Wait(.5f);
		dataController.submitHighScore(3, "Bob", "bob@mail.example", "secret", interstitialController.leaderboardSubmissionResults);
		player.Wait(.5f);
		Assert.False(interstitialGuiController.interstitialVisible);
		// A successful submission closes the form and fetches the scores again, so the new name
		// shows up in the list.
		Assert.Contains("Bob", dataController.highScoreNames);
		dataController.submitHighScore(3, "", "bob@mail.example", "secret", interstitialController.leaderboardSubmissionResults);
		player.Frame();
		var printed = Game.Printed();
		Assert.Contains("leaderboard_success", printed);
		Assert.Contains("THERE WAS AN ERROR\nno name", printed);
		// Both a reply cut off mid-JSON and a null error that carries no data must end in the
		// error message.
		foreach (var reply in new[] { "{\"error\": nul", "{\"error\":null,\"msg\":\"busy\"}" })
		{
			// Writes the reply straight into the connection's text field, so processSubmissionData
			// parses it without any request being made.
			typeof(WWW).GetField("text").SetValue(dataController.scoreSubmitConnection, reply);
			dataController.processSubmissionData();
			Assert.Contains("THERE WAS AN ERROR", Game.Printed());
		}
	}

	[Fact]
	public void AcceptWaitsOutTheThinkTimeAndCloseIsIgnoredWhileHiddenOrFading()
	{
		var player = Game.Start();
		int accepted = 0, bypassed = 0;
		interstitialGuiController.closeInterstitial();
		// Closing a form that is not shown starts no animation.
		Assert.False(interstitialGuiController.animateGuiActive);
		interstitialGuiController.showInterstitial(0, .25f, () => bypassed++, () => accepted++);
		// Accept and bypass are ignored until the 0.25s think time and the fade-in (end value 1)
		// are over.
		interstitialGuiController.acceptInterstitial();
		interstitialGuiController.bypassInterstitial();
		Assert.Equal(0, accepted);
		Assert.Equal(0, bypassed);
		Assert.Equal(1, interstitialGuiController.animationEndVal);
		player.Wait(.8f);
		interstitialGuiController.acceptInterstitial();
		Assert.Equal(1, accepted);
		// Closing now fades out; after 0.3s the form is hidden.
		interstitialGuiController.closeInterstitial();
		player.Wait(.3f);
		Assert.False(interstitialGuiController.interstitialVisible);
	}

	[Fact]
	public void ScoreAnswersAreKeptWhenGoodAndReportedWhenAnErrorOrBroken()
	{
		Game.Start();
		Game.Printed();
		dataController.dataConnection = new WWW("http://www.scores.example/f3d?f=nothing");
		dataController.processScoreData();
		var broken = new WWW(dataController.apiEndpoint);
		typeof(WWW).GetField("text").SetValue(broken, "{\"error\": nul");
		dataController.dataConnection = broken;
		dataController.processScoreData();
		// Neither the unknown-function reply nor the broken JSON replaces the scores already held.
		Assert.Equal(61, dataController.highestScore);
		var printed = Game.Printed();
		Assert.Contains("There was a problem downloading high scores!\nunknown function", printed);
		Assert.Contains("There was a fatal error downloading high scores", printed);
		// The first score arrives as the string "9" and is still read as 9; the lowest score is
		// taken from the last row, 4. The raw text is cached unchanged in the prefs.
		dataController.scoreData = "{\"error\":null,\"data\":[[\"9\",\"Al\"],[4,\"Bo\"]]}";
		dataController.processHighScoreData();
		Assert.Equal(new[] { 9, 4 }, dataController.highScoreValues);
		Assert.Equal(4, dataController.lowestLeaderboardScore);
		Assert.Equal(dataController.scoreData, PlayerPrefs.GetString("scoreData"));
	}

	[Fact]
	public void MuteButtonMutesThenItsOtherSideUnmutesAndTheChoiceIsKept()
	{
		var prefs = Game.NewPrefs();
		var player = Game.AtMenuAfterRun(prefs);
		Game.Printed();
		Game.TapOn(player, guiController.buttonTriggerBvol);
		Assert.Contains("[sound] volume 0", Game.Printed());
		// Restarting on the same prefs file reapplies the mute and turns the mute button 180° so
		// that its unmute side faces the player.
		player = Game.Start(prefs);
		Assert.Contains("[sound] volume 0", Game.Printed());
		Assert.Equal(180, guiController.muteGui.transform.localRotation.eulerAngles.y, 2);
		Game.TapOn(player, guiController.buttonTriggerAvol);
		Assert.Contains("[sound] volume 1", Game.Printed());
		Assert.Equal(0, PlayerPrefs.GetInt("muteState"));
	}

	[Fact]
	public void InfoButtonOnTheMenuOpensTheStudioPage()
	{
		var player = Game.AtMenuAfterRun();
		Game.Printed();
		Game.TapOn(player, guiController.buttonTriggerAinfoPause);
		Assert.Contains("OpenURL: http://www.studio.example/", Game.Printed());
	}

	[Fact]
	public void ItemButtonOpensTheOfferWhoseAcceptAsksBillingAndStaysUnpaid()
	{
		var player = Game.AtMenuAfterRun();
		Game.TapOn(player, guiController.itemButton);
		player.Wait(.8f);
		Assert.Contains(interstitialGuiController.buttonText.text, new[] { "Unlock the Blue Bird!", "Remove ads and upgrade!" });
		Assert.Equal("PREMIUM UPGRADE", interstitialGuiController.topText.text);
		// Under the default culture the price reads in dollars, while the French test expects
		// euros.
		Assert.Equal("$0.99", interstitialGuiController.bottomText.text);
		Game.Printed();
		Game.TapOn(player, interstitialGuiController.buttonA);
		// The billing call reports no payment, so premium stays 0 and the offer stays open.
		Assert.Contains("[billing] purchase asked: not paid", Game.Printed());
		Assert.Equal(0, premiumController.isPremium);
		Assert.True(interstitialGuiController.interstitialVisible);
		Game.TapOn(player, interstitialGuiController.buttonClose);
		player.Wait(.5f);
		Assert.False(interstitialGuiController.interstitialVisible);
		Assert.Contains("EXITED", Game.Printed());
	}

	[Fact]
	public void WithABestOfSevenTheOfferOpensAsAnAdAtRunStartAndPausesUntilClosed()
	{
		var prefs = Game.NewPrefs();
		// A saved best of 7 is what makes the offer open as an ad when the next run starts.
		File.WriteAllText(prefs, "{\"numPassedBest\":\"7\"}");
		var player = Game.Start(prefs);
		player.Run("tap 540 960");
		player.Wait(.5f);
		Assert.True(interstitialGuiController.interstitialVisible);
		Assert.Equal(1, coreController.pauseState);
		Assert.False(characterController.characterActive);
		Game.TapOn(player, interstitialGuiController.buttonClose);
		// Closing the ad unpauses the game and hands control back to the bird.
		Assert.Equal(0, coreController.pauseState);
		Assert.True(characterController.characterActive);
		Assert.Contains("premium_ad_rejected", Game.Printed());
	}

	[Fact]
	public void PremiumPlayersItemButtonOpensTheStoreWhoseItemsSetTheBirdColour()
	{
		var player = Game.AtMenuAfterRun();
		// Marks the player as premium, so the item button opens the store instead of the offer.
		premiumController.wasSuccessfullyPurchased();
		Game.TapOn(player, guiController.itemButton);
		player.Wait(.5f);
		Game.TapOn(player, storeController.itemA);
		Assert.Equal(0, PlayerPrefs.GetInt("birdColor"));
		Assert.Same(premiumController.birdTextureNormal, premiumController.birdBodyGeom.renderer.material.mainTexture);
		Game.TapOn(player, storeController.itemB);
		Assert.Equal(1, PlayerPrefs.GetInt("birdColor"));
		Assert.Same(premiumController.wingsTexturePremium, premiumController.birdWingsGeomB.renderer.material.mainTexture);
		// The selected item's frame is fully opaque while the other frame uses the off alpha.
		Assert.Equal(1, storeController.itemBFrame.renderer.material.color.a);
		Assert.Equal(storeController.itemOffColor, storeController.itemAFrame.renderer.material.color.a);
		Game.TapOn(player, storeController.closeButtonBacking);
		// Calling show right after the close button does not bring the items back.
		storeController.show();
		player.Wait(.5f);
		Assert.False(storeController.itemA.activeInHierarchy);
	}
}
