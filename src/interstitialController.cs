/*
 * Schedules and handles the premium-upgrade interstitial and the leaderboard entry interstitial.
 * triggerAd arms a timer that Update checks each frame; when it expires, showAd pauses the game
 * and shows the premium interstitial. Either adBypass or purchasePremium follows, the latter
 * ending in purchaseComplete. The leaderboard interstitial validates its fields in
 * processLeaderboard, submits through dataController and closes only once submission succeeds.
 */
using UnityEngine;

public class interstitialController : MonoBehaviour {
	
	/// <summary>
	/// Range, in hundredths of a second, that triggerAd draws the delay from. At (0, 0) the ad
	/// shows on the next frame.
	/// </summary>
	public static Vector2 adTriggerDelayTimeVariance = new Vector2(0, 0);
	
 public static float adTriggerDelayTime;
 public static float adTriggerStartTime;
 public static bool adTriggerActive;
 public static float premiumTimeoutStartTime;
 public static float premiumTimeoutDuration = 1;
 public static bool purchaseTriggered;
	
	
	
	
	public void Awake()
	{
		adTriggerActive = false;
		purchaseTriggered = false;
	}
	
	public void Update()
	{
		// Fires once the delay has passed. Clearing the flag first stops the ad from showing again
		// on later frames.
		if(adTriggerActive && (adTriggerStartTime + adTriggerDelayTime) - Time.timeSinceLevelLoad <= 0)
		{
			adTriggerActive = false;
			showAd();
		}
	}
	
	
	public static void triggerAd()
	{
		// Example: a variance of (100, 300) gives a delay of 1 to 3 s.
		adTriggerDelayTime = Random.Range(adTriggerDelayTimeVariance[0], adTriggerDelayTimeVariance[1]) * 0.01f;	//returns value in sec
		adTriggerStartTime = Time.timeSinceLevelLoad;
		adTriggerActive = true;
	}
	
	public static void showAd()
	{
		//pause game
		coreController.togglePause();
		
		// adBypass runs on dismissal and undoes this pause by toggling again.
		interstitialGuiController.showInterstitial(0, .25f, adBypass, purchasePremium); //premiumAd 
		
		analytics.trackEvent("premium_ad_shown", adTriggerDelayTime, "");
	}
	
	public static void adBypass()
	{
		//adNotPurchased
		coreController.togglePause();
		
		analytics.trackEvent("premium_ad_rejected", -1, "");
	}
	
	public static void purchasePremium()
	{
		//onDone in PURCHASE button is calling this
		if(purchaseTriggered) return;
		
		
		analytics.trackEvent("premium_ad_click", -1, "");
		// In the editor no store is reached, and the purchase completes at once.
		if(Application.isEditor) purchaseComplete();
		else IAPController.purchasePremium(purchaseComplete);
		
		
		
	}
	
	
	
	public static void purchaseComplete()
	{
		premiumController.wasSuccessfullyPurchased();
		interstitialGuiController.closeInterstitial();
		purchaseTriggered = false;

		analytics.trackEvent("premium_ad_success", -1, "");
		analytics.trackEvent("iap:success", -1, "");
		
		// togglePause flips the paused state, so it is called only while gameplay is active,
		// undoing the pause that showAd set.
		if(coreController.gameplayActive) coreController.togglePause();
		
		
	}
	
	
	
	
	
	
	public static void showWorldRecord()
	{
		// The world-record and accept paths both show interstitial 1 with the same two handlers.
		interstitialGuiController.showInterstitial(1, .4f, ignoreLeaderboard, processLeaderboard);
	}
	
	
	
	public static void showLeaderboardAccept()
	{
		interstitialGuiController.showInterstitial(1, .4f, ignoreLeaderboard, processLeaderboard);
	}
	
	
	public static void ignoreLeaderboard()
	{
		
		print("Leaderboard rejected");
		analytics.trackEvent("leaderboard_rejected", -1, "");
		
    }
    
    public static void processLeaderboard()
    {
    	// If the name field holds this localized text, the submission is ignored.
    	if(interstitialGuiController.nameInput == localize.getText(1)) return;
    	
    	// A missing field, or one still holding its error message, is replaced with the error
    	// message in that same field. The email is checked before the name.
    	if(interstitialGuiController.emailInput == "" || interstitialGuiController.emailInput == localize.getText(0))
    	{
    		interstitialGuiController.emailInput = localize.getEmailPrompt();                             //You MUST enter an Email Address
    		return;
    	}
    	
    	if(interstitialGuiController.nameInput == "")
    	{
    		interstitialGuiController.nameInput = localize.getNamePrompt();                      //You MUST enter a Nickname
    		return;
    	}
    	
    	// The secret is derived from the score being submitted, and the next line reads that same
    	// score.
    	var apiSecret = scoreHash.getApiSecret(coreController.numPassed);
		
		dataController.submitHighScore(coreController.numPassed, interstitialGuiController.nameInput, interstitialGuiController.emailInput, apiSecret, leaderboardSubmissionResults);
		analytics.trackEvent("leaderboard_submitted", -1, interstitialGuiController.nameInput);
    }
    
    
    public static void leaderboardSubmissionResults(bool wasSuccessful, string msg)
	{
		
		// On failure the interstitial stays open with its inputs, so the player can submit again;
		// the message is logged and sent to analytics.
		if(wasSuccessful)
		{
			interstitialGuiController.closeInterstitial();
			analytics.trackEvent("leaderboard_success", -1, "");
		}
		else
		{
			print("THERE WAS AN ERROR");
			print(msg);
			analytics.trackEvent("leaderboard_error", -1, msg);
		}
	}
	

}
