/*
 * Runs the game's session flow as one scene component whose state lives in static fields, so other
 * components read and call it without holding a reference. Awake loads saved counters and settings
 * from PlayerPrefs and must run before static helpers that use tmpCounter; Start then sets up the
 * other controllers. Each frame, Update turns a pending tap into registerTap, which either
 * rebuilds the level after a failure or starts a run and makes the character hop. During a run
 * pipePassed counts score and picks a sound, and playerFailed ends the run, saving bests and
 * reporting scores and analytics.
 */
using UnityEngine;


public class coreController : MonoBehaviour
{
	//gameplay
	public static bool gameplayActive;
	/// <summary>
	/// Copied into Physics.gravity on the y axis in Awake; this class does not reapply it
	/// afterwards.
	/// </summary>
	public static float gravity = -20;
	public static float upwardsVelocity = 7;
	public static Vector2 forwardVelocityRange = new Vector2(8, 24);
	public static float groundOffset = 6;
	
	/// <summary>
	/// Score of the current run; numPassedBest is the saved personal best, read in Awake and raised
	/// only in playerFailed.
	/// </summary>
	public static int numPassed;
	public static int numPassedBest;
	
	/// <summary>
	/// True from the end of a run until the next tap clears it; while true, taps rebuild the level
	/// instead of playing, and playerFailed ignores repeat calls.
	/// </summary>
	public static bool playerDidFail;
	
	//ui
	public TextMesh _tmpCounter;
	/// <summary>
	/// Static copy of the inspector-assigned _tmpCounter, set in Awake, so static methods such as
	/// updateTmpCounter can reach it.
	/// </summary>
	public static TextMesh tmpCounter;
	public static float transitionInDuration = 1.6f;
	public static float transitionOutDuration = 1f;
	/// <summary>
	/// Blend value from 0 (out of gameplay) to 1 (in gameplay), driven by manageGameplayTransition
	/// while gameplayTransitioning is true.
	/// </summary>
	public static float gameplayTransitionTime;
	public static bool gameplayTransitioning;
	public static float gameplayTransitionStartTime;
	public static bool transitioningIntoGameplay;
	
	//settings
	public static int handednessIter;
	public static int handednessMax = 10;
	/// <summary>
	/// Holds the last handednessMax tap sides (0 left half, 1 right half), written by
	/// manageHandedness at index handednessIter.
	/// </summary>
	public static int[] handednessSet = new int[handednessMax];
	public static int handedness;
	public const int LEFT_HANDED = 0;
	public static int numGamesThisSession;
	public static int numTotalGames;
	
	//ads
	public static int numGamesBeforeAd;

	//leaderboard
	public static bool isWorldRecord;
	
	//mute 
	public static int muteState;
	/// <summary>
	/// Only SOUNDS_ON gives full volume in manageMute; any other value mutes.
	/// </summary>
	public const int SOUNDS_ON = 0;
	public const int SOUNDS_OFF = 1;

	/// <summary>
	/// Seconds after level load before Update fades in the GUI, once, guarded by fadedIn.
	/// </summary>
	public static float introTimeout = .25f;
	public static bool fadedIn;

	//pausing
	public static int pauseState;
	
	//iOS	
	public static float gameDuration;
	/// <summary>
	/// Set in startGameplay and subtracted in playerFailed to give gameDuration in seconds.
	/// </summary>
	public static float gameStartTime;
	public static bool isIos;
	
	/// <summary>
	/// Resets the per-launch static state, since static fields keep their values across scene
	/// loads.
	/// </summary>
	void Awake(){
		if(Application.isEditor){
			
		}
		isIos = false;
		
		//start with gameplay inactive
		gameplayActive = false;
		playerDidFail = false;

		//hook up needed UI components
		tmpCounter = _tmpCounter;
		
		//retrieving numbers from PlayerPrefs
		numPassedBest = PlayerPrefs.GetInt("numPassedBest");
		// PlayerPrefs.GetInt returns 0 for a missing key, so a first launch starts with no best,
		// no games and an ad counter of 0.
		numTotalGames = PlayerPrefs.GetInt("numTotalGames");
		
		//ads
		numGamesBeforeAd = PlayerPrefs.GetInt("numGamesBeforeAd");
		
		//intro transition
		fadedIn = false;

		//leaderboard
		isWorldRecord = false;

		//setup physics
		Physics.gravity = new Vector3(0, gravity, 0);
		
		//framerate
		Application.targetFrameRate = 60;

		//start viz transition at 0
		gameplayTransitionTime = 0;
		gameplayTransitioning = false;
		transitioningIntoGameplay = false;
		
		//reset handedness iteration
		handednessIter = 0;
		
		//reset gameplay state
		pauseState = 0;

		//reset session count
		numGamesThisSession = 0;
		
		//retrieve handedness from playerprefs
		handedness =  PlayerPrefs.GetInt("handedness");
		
		//set badge for notifications
		setBadgeForIOS();
	}
	
	public static void setBadgeForIOS(){

	}

	void Start(){
		//makes everything happen
		setupGame();
	}
	
	/// <summary>
	/// Called from Start; sets up the other controllers, applies the stored mute setting, starts
	/// music, logs the open event and fills the counter.
	/// </summary>
	public static void setupGame()
	{
		IAPController.setup();
		googlePlayServices.setup();
		dataController.fetchHighScores();
		localize.setup();
		
		//mute
		muteState = PlayerPrefs.GetInt("muteState");

		layoutEngine.randomizeLayout();
		setDressingController.setupSetDressing();
		vignetteController.setup();
		premiumController.setTextures();
		guiController.setup();

		// storePref is false because muteState was just read from PlayerPrefs.
		manageMute(muteState, false);
		audioController.playGameMusic();
		
		//Analytics
		analytics.trackEvent("game_opened", -1, string.Empty);
		
		//update total tmp counter
		updateTmpCounter();

		string apiSecret = scoreHash.getApiSecret(40);
	}

	public static void introFadeFinished(){
		print("Intro fade finished");
	}
	
	/// <summary>
	/// Starts a fade toward gameplay (true) or away from it (false); whatever value is set here is
	/// replaced on the next frame, because manageGameplayTransition recomputes it from
	/// gameplayTransitionStartTime.
	/// </summary>
	public static void transitionGameplay(bool transitioningDirection)
	{
		if(transitioningIntoGameplay){
			gameplayTransitionTime = 0;
		} else {
			gameplayTransitionTime = 1;
		}

		gameplayTransitioning = true;
		gameplayTransitionStartTime = Time.timeSinceLevelLoad;
		transitioningIntoGameplay = transitioningDirection;
	}
	
	public static void gameplayTransitionFinished(){
		gameplayTransitioning = false;
	}
	
	public static void manageGameplayTransition(){
		if(transitioningIntoGameplay){
			// SmoothStep clamps its input, so the value eases from 0 to 1 over
			// transitionInDuration and then holds; 0.8 s into the 1.6 s fade the input is 0.5 and
			// the result is 0.5.
			gameplayTransitionTime = Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - gameplayTransitionStartTime) / transitionInDuration);
			if(gameplayTransitionTime >= 1){
				gameplayTransitionTime = 1;
				gameplayTransitionFinished();
			}
		} else {
			gameplayTransitionTime = Mathf.SmoothStep(1, 0, (Time.timeSinceLevelLoad - gameplayTransitionStartTime) / transitionOutDuration);
			if(gameplayTransitionTime <= 0){
				gameplayTransitionTime = 0;
				gameplayTransitionFinished();
			}
		}
	}
	
	void Update()
	{
		//fade in game elements
		if(!fadedIn && (Time.timeSinceLevelLoad >= introTimeout)){
			fadedIn = true;
			
			// introFadeFinished is passed as the callback for the 0.75 s fade.
			guiController.fadeIn(.75f, introFadeFinished);
		}
		
		// A tap registers only when neither coordinate is -1 and the game is not paused
		// (pauseState 1).
		if(touchTracker.emission_tap_start_cords.x != -1 && touchTracker.emission_tap_start_cords.y != -1 && pauseState != 1)
		{
			registerTap();
		}
		
		//manage gameplay transitions (viz fading)
		if(gameplayTransitioning){
			manageGameplayTransition();
		}
	}
	
	/// <summary>
	/// Taps are dropped while the main GUI or an interstitial is visible. After a failure, the
	/// first tap only rebuilds the level and shows the GUI; a later tap starts gameplay if needed
	/// before the hop, so the character is initiated before it taps.
	/// </summary>
	public static void registerTap()
	{
		if(guiController.guiVisible){
			return;
		}
		if(interstitialGuiController.interstitialVisible){
			return;
		}
		
		//restart the game or start a new one
		if(playerDidFail){
			//reset the little dude
			characterController.resetCharacter();
			
			//generate a new layout
			layoutEngine.randomizeLayout();
			setDressingController.resetAllParts();
			
			//start all gameplay and reset gameplay score
			playerDidFail = false;

			numPassed = 0;
			

			//show game again
			guiController.showGui();

			//reset audio tracks
			audioController.reset();
		} else {
			if(!gameplayActive){
				startGameplay();
			}
			
			//manage handedness
			manageHandedness(touchTracker.emission_tap_start_cords.x);
			
			//tap!
			characterController.tap();
			
		}
		

	}
	
	/// <summary>
	/// Records which half of the screen a tap hit and, every handednessMax taps, switches
	/// handedness to the majority side. A tap at exactly half the width counts as right, and ties
	/// go right: with 5 and 5, numLeft is not greater, so handedness becomes 1; 6 left and 4 right
	/// sets LEFT_HANDED.
	/// </summary>
	public static void manageHandedness(float xPos){
		//handedness set
		if (xPos >= Screen.width * .5f) {
			handednessSet[handednessIter] = 1;
		} else {
			handednessSet[handednessIter] = 0;
		}
		
		//increment handedness iter
		handednessIter += 1;
		
		if (handednessIter >= handednessMax) {
			int numLeft = 0;
			int numRight = 0;
			foreach (int hItem in handednessSet){
				if (hItem == 0) {
					numLeft += 1;
				} else {
					numRight += 1;
				}
			}
			
			if (numLeft > numRight) {
				if (handedness != LEFT_HANDED) {
					setHandedness(LEFT_HANDED);
				}
			} else {
				if (handedness != 1) {
					setHandedness(1);
				}
			}
			
			//reset count
			handednessIter = 0;
		}
	}
	
	/// <summary>
	/// Saved at once, so this is the value Awake reads on the next launch.
	/// </summary>
	public static void setHandedness(int handednessVal) {
		handedness = handednessVal;
		PlayerPrefs.SetInt("handedness", handedness);
		
		//update UI
		guiController.updateHandednessButtons();
	}
	
	public static void updateTmpCounter()
	{
		// Shows run score over personal best, for example 3/12.
		tmpCounter.text = numPassed.ToString() + "/" + numPassedBest.ToString();
	}
	
	/// <summary>
	/// Does nothing if a run is already active. gameStartTime is recorded first so playerFailed can
	/// compute gameDuration; each start also refetches leaderboard scores and steps the ad counter.
	/// </summary>
	public static void startGameplay()
	{
		//it's already going, quit
		if(gameplayActive){
			return;
		}
		
		//game start time
		gameStartTime = Time.timeSinceLevelLoad;
		
		//start new gameplay
		gameplayActive = true;
		
		//reset # passed
		numPassed = 0;
		
		//reset UI
		updateTmpCounter();
		
		//initial character gameplay
		characterController.initiateCharacter();
		
		//start visualization fading
		transitionGameplay(true);

		//reset handedness iteration
		handednessIter = 0;
		
		//refresh high scores
		dataController.fetchHighScores();

		//manage ads
		managePremiumInterstitial();
		
		
		//sound
		audioController.startGameSound();
		audioController.playGameMusic();
		
		updateTmpCounter();
		
		
		analytics.trackEvent("game_started", -1, string.Empty);
	}
	
	/// <summary>
	/// Only non-premium players whose best is at least 7 take part; higher bests choose shorter
	/// gaps between ads.
	/// </summary>
	public static void managePremiumInterstitial(){
		if (Application.isEditor) {
		}
		
		if (premiumController.isPremium == 1) {
			
			//player is premium, don't manage
			return;
			
		}
		
		int showInitialAdAfter = 7;
		
		//if we haven't passed this person's initial start, exit
		if (numPassedBest < showInitialAdAfter) {
			return;
		}
		
		//show each ad that frequently
		int showNextAd;
		
		if (numPassedBest > 40) {
			showNextAd = 3;
		} else if (numPassedBest > 35) {
			showNextAd = 4;
		} else if (numPassedBest > 25) {
			showNextAd = 5;
		} else if (numPassedBest > 20) {
			showNextAd = 6;
		} else if (numPassedBest > 15) {
			showNextAd = 7;
		} else {
			showNextAd = 8;
		}
		
		
		//manage ads
		--numGamesBeforeAd;
		print("Num games before next ad: " + numGamesBeforeAd);
		
		// Trace with best 30: showNextAd is 5; on a first launch the counter drops from 0 to -1,
		// an ad shows and it becomes 5; later starts give 4, 3, 2, 1, so the next ad shows four
		// games later. The counter is saved every call so the cycle carries across launches.
		if(numGamesBeforeAd <= 1){
			print("Showing ad and resetting count");
			interstitialController.triggerAd();
			numGamesBeforeAd = showNextAd;
		}
		PlayerPrefs.SetInt("numGamesBeforeAd", numGamesBeforeAd);
	}
	
	/// <summary>
	/// The personal best is saved before the leaderboard checks, which compare the score with
	/// dataController values where -1 means no data loaded. A world record takes priority over a
	/// leaderboard place; either plays the positive sound and clears doPositiveFail so the normal
	/// failure sound is skipped.
	/// </summary>
	public static void playerFailed(){
		if(playerDidFail){
			return;
		}
		
		//increment game count
		numGamesThisSession += 1;
		numTotalGames += 1;

		PlayerPrefs.SetInt ("numTotalGames", numTotalGames);
		
		//game duration
		gameDuration = Time.timeSinceLevelLoad - gameStartTime;
		
		
		//feedback
		vignetteController.set_hit_feedback(1);
		
		//gameplay not active anymore
		gameplayActive = false;
		playerDidFail = true;
		
		//gameplay viz transition
		transitionGameplay(false);
		
		//reset world record status
		isWorldRecord = false;
		
		bool doPositiveFail = true;
		
		//manage the # of pipes passed
		if (numPassed > numPassedBest) {
			numPassedBest = numPassed;
			
			//Analytics
			analytics.trackEvent("personal_best", -1, string.Empty);
			
			//player prefs
			PlayerPrefs.SetInt("numPassedBest", numPassedBest);
		}
		
		//see if this person is a world record holder
		if(numPassed > dataController.highestScore && dataController.highestScore != -1){
			print("THIS PLAYER JUST HIT A NEW WORLD RECORD");
			
			//Analytics
			analytics.trackEvent("world_record", -1, string.Empty);
			
			//don't re-do positive-fail sounds
			doPositiveFail = false;
			
			//make them world recordholders
			isWorldRecord = true;
			
			//sound
			audioController.playPositiveFail();
			
			//gui
			interstitialController.showWorldRecord();

		} else if (numPassed > dataController.lowestLeaderboardScore && dataController.lowestLeaderboardScore != -1) {
			print ("THIS PLAYER MADE IT TO THE LEADERBOARD");
			
			//Analytics
			analytics.trackEvent("leaderboard_achievement", -1, string.Empty);
			
			//show leaderboard acceptance
			interstitialController.showLeaderboardAccept();
			
			doPositiveFail = false;
			audioController.playPositiveFail();
		}
		

		//sound
		audioController.stopGameMusic();
		
		//google play
		googlePlayServices.setScore(numPassed);
		// Thresholds are checked separately, so a score of 60 unlocks achievements 0 through 3 in
		// one call.
		if (numPassed >= 5) {
			googlePlayServices.unlockPipeAchievement(0);
		}
		
		if (numPassed >= 10) {
			googlePlayServices.unlockPipeAchievement(1);
		}
		
		if (numPassed >= 20) {
			googlePlayServices.unlockPipeAchievement(2);
		}
		
		if (numPassed >= 50) {
			googlePlayServices.unlockPipeAchievement(3);
		}
		
		if (numPassed >= 100) {
			googlePlayServices.unlockPipeAchievement(4);
		}

		//soundeffect
		if (doPositiveFail) {
			audioController.playerFailed();
		}
		
		if (Application.isEditor) {
		}
		//Analytics
		analytics.trackEvent("game_ended", numPassed, string.Empty);
		
		//engagement checkpoints
		if (numTotalGames == 3) {
			// Checkpoints fire only on exact lifetime counts, since numTotalGames rises by one per
			// failed run.
			analytics.trackEvent("engagement_checkpoint_3", -1, string.Empty);
		} else if (numTotalGames == 5) {
			analytics.trackEvent("engagement_checkpoint_5", -1, string.Empty);
		} else if (numTotalGames == 10) {
			analytics.trackEvent("engagement_checkpoint_10", -1, string.Empty);
		} else if (numTotalGames == 15) {
			analytics.trackEvent("engagement_checkpoint_15", -1, string.Empty);
		} else if (numTotalGames == 20) {
			analytics.trackEvent("engagement_checkpoint_20", -1, string.Empty);
		} else if (numTotalGames == 30) {
			analytics.trackEvent("engagement_checkpoint_30", -1, string.Empty);
		} else if (numTotalGames == 40) {
			analytics.trackEvent("engagement_checkpoint_40", -1, string.Empty);
		} else if (numTotalGames == 50) {
			analytics.trackEvent("engagement_checkpoint_50", -1, string.Empty);
		} else if (numTotalGames == 60) {
			analytics.trackEvent("engagement_checkpoint_60", -1, string.Empty);
		} else if (numTotalGames == 80) {
			analytics.trackEvent("engagement_checkpoint_80", -1, string.Empty);
		} else if (numTotalGames == 100) {
			analytics.trackEvent("engagement_checkpoint_100", -1, string.Empty);
		} else if (numTotalGames == 150) {
			analytics.trackEvent("engagement_checkpoint_150", -1, string.Empty);
		} else if (numTotalGames == 200) {
			analytics.trackEvent("engagement_checkpoint_200", -1, string.Empty);
		}
		
		//steps
		if (numPassed < 3) {
			// Buckets test upper bounds only, so scores 0, 1 and 2 all log the first bucket.
			analytics.trackEvent("pipe_count_1_3", -1, string.Empty);
		} else if (numPassed < 5) {
			analytics.trackEvent("pipe_count_3_5", -1, string.Empty);
		} else if (numPassed < 10) {
			analytics.trackEvent("pipe_count_5_10", -1, string.Empty);
		} else if (numPassed < 20) {
			analytics.trackEvent("pipe_count_10_20", -1, string.Empty);
		} else if (numPassed < 30) {
			analytics.trackEvent("pipe_count_20_30", -1, string.Empty);
		} else if (numPassed < 50) {
			analytics.trackEvent("pipe_count_30_50", -1, string.Empty);
		} else if (numPassed < 70) {
			analytics.trackEvent("pipe_count_50_70", -1, string.Empty);
		} else if (numPassed < 100) {
			analytics.trackEvent("pipe_count_70_100", -1, string.Empty);
		} else {
			analytics.trackEvent("pipe_count_100+", -1, string.Empty);
		}
	}
	
	/// <summary>
	/// The personal best sound plays only on the pipe that first passes the saved best (best 12,
	/// pipe 13), since numPassedBest changes only in playerFailed, and it wins over the world
	/// record sound, which plays at one more than the top leaderboard score. A top score of 0 or -1
	/// counts as no world record.
	/// </summary>
	public static void pipePassed()
	{
		numPassed += 1;
		
		//determine whether to play a special sound
		int expectedWorldRecordPipeNum = -1;
		bool hasWorldRecord = false;
		
		if(dataController.highestScore != 0 && dataController.highestScore != -1){
			hasWorldRecord = true;
			expectedWorldRecordPipeNum = dataController.highestScore + 1;
		}
		
		if (numPassed == numPassedBest+1) {
			audioController.newPersonalBest();
		} else if(hasWorldRecord && numPassed == expectedWorldRecordPipeNum){
			audioController.worldRecord();
		} else {
			audioController.coin();
		}
		
		//reference the TMP
		updateTmpCounter();
	}
	
	/////////
	///MUTE /  
	/////////
	public static void manageMute(int mute, bool storePref){
		// Volume follows the argument on every call; muteState and PlayerPrefs change only when
		// storePref is true.
		if (mute == SOUNDS_ON) {
			audioController.setVolume(1.0f);
		} else {
			audioController.setVolume(0.0f);
		}
		
		if (storePref) {
			//set player prefs
			PlayerPrefs.SetInt("muteState", mute);
			muteState = mute;
		}
	}
	
	/////////
	///PAUSE
	////////
	public static void togglePause(){
		// Pausing applies only during an active run; pauseState 1 also blocks taps in Update.
		if (!gameplayActive) { return; }
		
		if (pauseState == 0) {
			//pause the game
			pauseState = 1;
			
			characterController.pauseCharacter();
		} else {
			//unpause the game
			pauseState = 0;
			
			characterController.unPauseCharacter();
			
			//ignore the next pipe
			layoutEngine.ignoreNextPipe();
		}
	}
}
