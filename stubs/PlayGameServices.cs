// Stand-in for the Play Games plug-in (PlayGameServices and its enums) and the Game Center plug-in
// (KTGameCenter): sign-in and leaderboard services, not rebuilt. Each call is logged; nobody is
// signed in.
using System;

public enum GPGToastPlacement { TOP_CENTER, BOTTOM_CENTER }

public enum GPGLeaderboardTimeScope { ALL_TIME }

public static class PlayGameServices
{
	static void log(string call) => Console.WriteLine("[Play Games] " + call);
	public static void enableDebugLog(bool enabled) => log("enableDebugLog " + enabled);
	/// <summary>
	/// The offset is ignored and only the placement is logged; the plug-in uses the offset to place
	/// the toast.
	/// </summary>
	public static void setWelcomeBackToastSettings(GPGToastPlacement placement, int offset) => log("setWelcomeBackToastSettings " + placement);
	public static void setAchievementToastSettings(GPGToastPlacement placement, int offset) => log("setAchievementToastSettings " + placement);
	public static void attemptSilentAuthentication() => log("attemptSilentAuthentication: not signed in");
	public static void authenticate() => log("authenticate: sign-in is not available here");
	/// <summary>
	/// Always false here, whatever authenticate did; the plug-in reports whether a player really is
	/// signed in.
	/// </summary>
	public static bool isSignedIn() => false;
	public static void submitScore(string leaderboardId, long score) => log("submitScore " + leaderboardId + " " + score);
	public static void unlockAchievement(string achievementId, bool showsCompletionNotification) => log("unlockAchievement " + achievementId);
	public static void showLeaderboard(string leaderboardId, GPGLeaderboardTimeScope scope) => log("showLeaderboard " + leaderboardId);
}

public class KTGameCenter
{
	static readonly KTGameCenter center = new KTGameCenter();
	public static KTGameCenter SharedCenter() => center;
	static void log(string call) => Console.WriteLine("[Game Center] " + call);
	public void SubmitScore(int score, string leaderboardId) => log("SubmitScore " + leaderboardId + " " + score);
	public void SubmitAchievement(int percent, string achievementId) => log("SubmitAchievement " + achievementId);
	public void ShowLeaderboard() => log("ShowLeaderboard: not signed in");
}
