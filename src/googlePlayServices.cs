/*
 * Wraps leaderboard and achievement calls for Google Play Games, mirroring them to Game Center
 * when coreController.isIos is true. setup turns on debug logging, places the toasts and tries a
 * silent sign-in; the other methods are called from game code with a score or an achievement
 * index.
 */
using UnityEngine;

public class googlePlayServices : MonoBehaviour
{
	public static bool isSignedIn;
	
	void Start()
	{
			
	}
	
	void Update()
	{
				
	}
	
	
	public static void setup(){
		Debug.Log ("Setting up play services");
		
		//attempt signing for google play services
		PlayGameServices.enableDebugLog(true);
		PlayGameServices.setWelcomeBackToastSettings(GPGToastPlacement.TOP_CENTER, 50);
		PlayGameServices.setAchievementToastSettings(GPGToastPlacement.BOTTOM_CENTER, 50);

		Debug.Log ("attempting authentication");
		PlayGameServices.attemptSilentAuthentication();
		Debug.Log ("done - authenticating");
	}
	
	public static void setScore(int score){
		// Sent to Play Games on every call; Game Center receives it only when isIos is set.
		PlayGameServices.submitScore("YOUR_LEADERBOARD_ID", score);
		
		if (coreController.isIos) {
			Debug.Log ("Submitting score to the iOS leaderboard");
			KTGameCenter.SharedCenter().SubmitScore(score, "YOUR_LEADERBOARD_ID");
		}
	}
	
	/// <summary>
	/// Type 0 to 4 selects the achievement for 5, 10, 20, 50 and 100 pipes, matching the thresholds
	/// checked in coreController.playerFailed.
	/// </summary>
	public static void unlockPipeAchievement(int type){
		string achievementId = null;
		
		if (type == 0) {
			//5
			achievementId = "YOUR_ACHIEVEMENT_ID_5";
		} else if (type == 1) {
			//10
			achievementId = "YOUR_ACHIEVEMENT_ID_10";
		} else if (type == 2) {
			achievementId = "YOUR_ACHIEVEMENT_ID_20";
		} else if (type == 3) {
			achievementId = "YOUR_ACHIEVEMENT_ID_50";
		} else if (type == 4) {
			achievementId = "YOUR_ACHIEVEMENT_ID_100";
		}
		
		Debug.Log ("Unlocking acheivement!");
		
		PlayGameServices.unlockAchievement(achievementId, true);

		if (coreController.isIos) {
			Debug.Log ("Unlocking achievement for Game Center");
			KTGameCenter.SharedCenter().SubmitAchievement( 100, achievementId);
		}
	}
	

	public static void unlockPremiumAchievement(){
		PlayGameServices.unlockAchievement("YOUR_PREMIUM_ACHIEVEMENT_ID", true);
		print ("Unlocked premium");
		
		if (coreController.isIos) {
			Debug.Log ("Unlocking premium for Game Center");
			KTGameCenter.SharedCenter().SubmitAchievement( 100, "YOUR_PREMIUM_ACHIEVEMENT_ID");
		}
	}
	
	
	//leaderboard
	public static void showLeaderboard(){
		Debug.Log ("Showing leaderboard");
		
		
		//check sign-in status
		if (PlayGameServices.isSignedIn()) {
			Debug.Log ("User is signed in!");
			
			//show all-time leaderboard
			PlayGameServices.showLeaderboard("YOUR_LEADERBOARD_ID", GPGLeaderboardTimeScope.ALL_TIME);
		} else {
			Debug.Log ("User is not signed in - authenticating now");
			
			//authenticate
			PlayGameServices.authenticate();
		}
	}
	
	public static void showGameCenterLeaderboard(){
		Debug.Log ("Showing game center leaderboard");
		KTGameCenter.SharedCenter().ShowLeaderboard();
	}
}
