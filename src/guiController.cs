/*
 * Lays out and animates the in-game overlay. It sizes full-screen planes and buttons to the camera
 * view at fixed depths, wires touch handlers for the mute, info, pause, item and backing taps, and
 * fades elements in and out. Awake copies the inspector references into static fields so the
 * static methods can be called from anywhere. setup must run after Awake, because it reads those
 * statics and Camera.main. Update then drives three independent timed transitions, each started by
 * a static call that records a start time and raises a flag: the full-screen fade flag, the
 * overlay show/hide, and the handedness swap of the two corner buttons.
 */
using UnityEngine;

public class guiController : MonoBehaviour {

	/// <summary>
	/// Static mirrors of the inspector fields below, filled in Awake. Per the handlers registered
	/// in setupButtons, the A volume trigger unmutes and the B trigger mutes.
	/// </summary>
	[HideInInspector]  public static GameObject buttonTriggerAvol;
	[HideInInspector]  public static GameObject buttonTriggerBvol;
	[HideInInspector]  public static GameObject buttonTriggerAinfoPause;
	[HideInInspector]  public static GameObject buttonTriggerBinfoPause;
	[HideInInspector]  public static GameObject tapGraphic;
	[HideInInspector]  public static GameObject itemButton;
	
	
	/// <summary>
	/// Inspector references, read only in Awake, which copies each into its static counterpart.
	/// </summary>
	public GameObject _pipeCounterGeom;
	
	public GameObject _pauseInfoGui;
	public GameObject _muteGui;
	public GameObject _guiTopLevel;
	public GameObject _fadeFlag;				//uses depth 0.4
	public GameObject _backingFlag;				//depth 0.9
	
	public GameObject _tapGraphic; 
	public GameObject _itemButton; 
	
	public GameObject _buttonTriggerAvol;
	public GameObject _buttonTriggerBvol;
	public GameObject _buttonTriggerAinfoPause;
	public GameObject _buttonTriggerBinfoPause;
		
//Basic Setup
	[HideInInspector]  public static GameObject pipeCounterGeom;
	[HideInInspector]  public static GameObject pauseInfoGui;
	[HideInInspector]  public static GameObject muteGui;
	[HideInInspector]  public static GameObject guiTopLevel;
	[HideInInspector]  public static GameObject fadeFlag;			//uses depth 0.4
	[HideInInspector]  public static GameObject backingFlag;			//depth 0.9
	
	/// <summary>
	/// Visible width and height of the view plane at each depth, computed by setupCameraMath and
	/// zero until it runs.
	/// </summary>
	[HideInInspector]  public static float guiHeight;
	[HideInInspector]  public static float guiWidth;
	[HideInInspector]  public static float fadeFlagHeight;
	[HideInInspector]  public static float fadeFlagWidth;
	[HideInInspector]  public static float backingFlagHeight;
	[HideInInspector]  public static float backingFlagWidth;
	[HideInInspector]  public static float interstitialHeight;
	[HideInInspector]  public static float interstitialWidth;
	
	/// <summary>
	/// Seconds the overlay show/hide transition takes.
	/// </summary>
	public static float guiFadeDuration = .4f;
	
	/// <summary>
	/// Local z depths used both to place each plane and to size it in setupCameraMath. The fade
	/// flag has the smallest depth, so it is sized as the nearest plane, ahead of the interstitial,
	/// the overlay and the backing flag.
	/// </summary>
	public static float vignetteDepth = 1.0f;
	public static float backingFlagDepth = .9f;
	public static float guiDepth = .7f;
	public static float interstitialDepth = .6f;
	public static float fadeFlagDepth = .4f;	
		
	/// <summary>
	/// State of the fade flag tween. fadeLastOpacity is the opacity last applied and becomes the
	/// start of the next fade; fadeTime is eased progress from 0 to 1.
	/// </summary>
	[HideInInspector]  public static float fadeDuration;
	[HideInInspector]  public static float fadeStartTime;
	[HideInInspector]  public static bool fadeActive;
	[HideInInspector]  public static Boo.Lang.ICallable fadeCallback;
	[HideInInspector]  public static float fadeStartOpacity;
	[HideInInspector]  public static float fadeEndOpacity;
	[HideInInspector]  public static float fadeLastOpacity;
	[HideInInspector]  public static float fadeTime;

//Gui Management    
	[HideInInspector]  public static bool guiVisible;
	
	
	/// <summary>
	/// Derived from guiWidth in setupButtons and passed on to the scoreboard in setup.
	/// </summary>
	[HideInInspector]  public static float guiPadding;
	[HideInInspector]  public static float buttonSize;
	[HideInInspector]  public static float pipeCounterSize;
	
	[HideInInspector]  public static flipButtonController muteButtonController;
	[HideInInspector]  public static flipButtonController pauseInfoButtonController;
	
	//GUI Fade Management    
	[HideInInspector]  public static bool guiFadeActive;
	[HideInInspector]  public static float guiFadeStartTime;
	[HideInInspector]  public static float guiFadeStartVal;
	[HideInInspector]  public static float guiFadeEndVal;
	/// <summary>
	/// Holds the last t applied by setGuiFadeTime, so a show or hide started mid-transition
	/// continues from the current level instead of jumping.
	/// </summary>
	[HideInInspector]  public static float guiFadeLastVal;
	/// <summary>
	/// Maximum alpha of the backing flag when the overlay is fully shown.
	/// </summary>
	public static float backingGuiOpacity = .35f;
	

 //Handedness Management    
	[HideInInspector]  public static Vector3 leftButtonPos;
	/// <summary>
	/// Corner positions computed in setupButtons. The handedness transition reads their x values to
	/// slide the two buttons between corners.
	/// </summary>
	[HideInInspector]  public static Vector3 rightButtonPos;
	[HideInInspector]  public static bool handednessUpdating;
	[HideInInspector]  public static float handednessUpdateStartTime;
	/// <summary>
	/// Seconds the corner-button swap takes.
	/// </summary>
	public static float handednessUpdateDuration = 1;

	
	
	/// <summary>
	/// Components are divided by 255 to give the 0 to 1 colour range that Unity uses.
	/// </summary>
	public static Color highlightColor = new Color(96f/255f, 201f/255f, 255f/255f, 1);
	 
	/// <summary>
	/// Must run before setup or any handler, since every static method reads the references copied
	/// here. Opacity 1 makes the fade flag fully opaque at start, so a later fadeIn uncovers the
	/// scene.
	/// </summary>
	public void Awake()
	{
		pipeCounterGeom = _pipeCounterGeom;
		pauseInfoGui = _pauseInfoGui;
		muteGui = _muteGui;

		fadeFlag = _fadeFlag;
		backingFlag = _backingFlag;
		guiTopLevel = _guiTopLevel;
		
		buttonTriggerAvol = _buttonTriggerAvol;
		buttonTriggerBvol = _buttonTriggerBvol;
		buttonTriggerAinfoPause = _buttonTriggerAinfoPause;
		buttonTriggerBinfoPause = _buttonTriggerBinfoPause;

		tapGraphic = _tapGraphic;
		itemButton = _itemButton;
		


		// Cached here because the mute handlers and setGuiFadeTime call into these components
		// repeatedly.
		muteButtonController = muteGui.GetComponent(typeof(flipButtonController)) as flipButtonController;
		pauseInfoButtonController = pauseInfoGui.GetComponent(typeof(flipButtonController)) as flipButtonController;

		fadeActive = false;
		guiFadeActive = false;
		fadeLastOpacity = 1;
		setFlagOpacity(1);
		guiVisible = true;
	}
	
	/// <summary>
	/// Each flag is raised by its starting method and cleared by its manager once eased progress
	/// reaches 1, so the three transitions can run at the same time.
	/// </summary>
	public void Update()
	{
		if(fadeActive) manageFadeFlag();
		if(guiFadeActive) manageGuiTransition();
		if(handednessUpdating) manageHandednessTransition();
	}
	
	/// <summary>
	/// Order matters. The camera math must fill in the sizes before anything is scaled, and
	/// setupButtons must set guiPadding, buttonSize and pipeCounterSize before they are passed to
	/// the scoreboard.
	/// </summary>
	public static void setup()
	{
		setupCameraMath();
		
		backingFlag.transform.localScale = new Vector3(backingFlagWidth, backingFlagHeight, 1);
		fadeFlag.transform.localScale = new Vector3(fadeFlagWidth, fadeFlagHeight, 1);
		
		setupButtons();
		
		scoreboardController.setup(guiWidth, guiHeight, pipeCounterSize, buttonSize, guiPadding);
		interstitialGuiController.setup(interstitialWidth, interstitialHeight, interstitialDepth);
		storeController.setup(interstitialWidth, interstitialHeight, interstitialDepth);
		
		showGui();
		// showGui has already captured its start value. This forced call then makes every overlay
		// element transparent and sets guiFadeLastVal to 0, so the first transition frame fades in
		// from nothing. Forcing takes the full branch even before the first game of the session.
		setGuiFadeTime(0, true);
	}   
	
	public static void setupButtons()
	{
		// Example: with guiWidth 0.45, the padding is about 0.0135, a button about 0.045 and the
		// pipe counter 0.18.
		guiPadding = guiWidth * .03f;
		buttonSize = guiWidth * .1f;
		pipeCounterSize = guiWidth * .4f;
		
		
	    var tapGraphicSize = guiWidth * .29f;   
	
		
	    pauseInfoGui.transform.localScale = new Vector3(buttonSize, buttonSize, 1);
	    muteGui.transform.localScale = new Vector3(buttonSize, buttonSize, 1);
		pipeCounterGeom.transform.localScale = new Vector3(pipeCounterSize, pipeCounterSize, pipeCounterSize);
		

		// Puts the button's bottom edge guiPadding above the bottom of the view plane: half the
		// height down, then back up half a button plus the padding. The same offset from each side
		// edge gives the two corner positions.
		var buttonYpos = -(guiHeight/2) + buttonSize/2 + guiPadding;
		leftButtonPos = new Vector3(-(guiWidth/2) + buttonSize/2 + guiPadding, buttonYpos, 0);
		rightButtonPos = new Vector3( (guiWidth/2) - buttonSize/2 - guiPadding, buttonYpos, 0);
		
	
		// Centres the pipe counter horizontally near the top edge, lowered by 15% of its size plus
		// two paddings.
		pipeCounterGeom.transform.localPosition = new Vector3(0, guiHeight/2 - pipeCounterSize*.15f - guiPadding*2, 0);


		// Handlers fire on touch start, not on release.
		touchTracker.onTouchStart(buttonTriggerAvol, unMuteGame);
		touchTracker.onTouchStart(buttonTriggerBvol, muteGame);
		
		touchTracker.onTouchStart(itemButton, manageItemButtonCB); 		
		touchTracker.onTouchStart(buttonTriggerAinfoPause, managePauseInfoCB);
		touchTracker.onTouchStart(buttonTriggerBinfoPause, managePausePauseCB);
		

	    
		// Tapping the backing flag hides the overlay; see backingFlagCB.
		touchTracker.onTouchStart(backingFlag, backingFlagCB);
		
		
		tapGraphic.transform.localScale = new Vector3(tapGraphicSize, tapGraphicSize, tapGraphicSize);
		tapGraphic.transform.localPosition = new Vector3(0, -guiHeight*.20f, 0);
		
		
		
		
		itemButton.transform.localPosition = new Vector3(0, buttonYpos, 0);
		itemButton.transform.localScale = new Vector3(buttonSize*4, buttonSize, buttonSize);
		// The item button starts fully transparent. setGuiFadeTime raises its alpha along with the
		// rest of the overlay.
		itemButton.renderer.material.color = new Color(1, 1, 1, 0);
		
		




		// Left-handed players get mute in the left corner and pause/info in the right, and the
		// else branch mirrors this. manageHandednessTransition ends at these same positions.
		if(coreController.handedness == coreController.LEFT_HANDED)
		{
	
			pauseInfoGui.transform.localPosition = rightButtonPos;
			muteGui.transform.localPosition = leftButtonPos;
		}
		else
		{
			pauseInfoGui.transform.localPosition = leftButtonPos;
			muteGui.transform.localPosition = rightButtonPos;
		}
		
		// Side 0 is the sounds-on face and side 1 the muted face, matching the animated flips in
		// unMuteGame and muteGame.
		if(coreController.muteState == coreController.SOUNDS_ON)  muteButtonController.showSide(0, false);	//arg2 is isAnimated... default = false
		else  muteButtonController.showSide(1, false);  
	}
	
	
	
	/// <summary>
	/// A player with isPremium equal to 1 gets the store. Everyone else gets interstitial 0 with
	/// adClosed and interstitialController.purchasePremium as its two callbacks. Unlike
	/// interstitialController.showAd, this path does not pause the game.
	/// </summary>
	public static void manageItemButtonCB()
	{
		//This is running on touchStart
		if(premiumController.isPremium == 1)
		{
			storeController.show();
			analytics.trackEvent("store_shown", -1, "");
		}
		else
		{
			interstitialGuiController.showInterstitial(0, .25f, adClosed, interstitialController.purchasePremium); //premiumAd 
			analytics.trackEvent("premium_ad_manually_shown", -1, ""); 
		}
		

	}
	
	public static void adClosed() {print("EXITED");}
	
	/// <summary>
	/// Ignored while an interstitial is up, like the mute and pause handlers. Otherwise it opens
	/// the info page in the browser and logs the click.
	/// </summary>
	public static void managePauseInfoCB()
	{
		if(interstitialGuiController.interstitialVisible) return;  //NOTE - may not have to do this if buttons are behind CLICKBLOCKER
		
		Application.OpenURL("http://www.studio.example/flappy3d");
		analytics.trackEvent("info_button_clicked", -1, "");
		
	}
	
	public static void muteGame()
	{
		if(interstitialGuiController.interstitialVisible) return;  //NOTE - may not have to do this if buttons are behind CLICKBLOCKER
		
		coreController.manageMute(coreController.SOUNDS_OFF, true);
		muteButtonController.showSide(1, true);
		
	}
	
	public static void unMuteGame()
	{
		if(interstitialGuiController.interstitialVisible) return;  //NOTE - may not have to do this if buttons are behind CLICKBLOCKER
		
		coreController.manageMute(coreController.SOUNDS_ON, true);
		muteButtonController.showSide(0, true);
	}
	
	public static void managePausePauseCB()
	{
		if(interstitialGuiController.interstitialVisible) return;  //NOTE - may not have to do this if buttons are behind CLICKBLOCKER
		coreController.togglePause();
	}
	
	/// <summary>
	/// Only hides the overlay; showing it again must come from a showGui call. The guard keeps a
	/// tap during a hide from restarting its timing.
	/// </summary>
	public static void backingFlagCB()
	{
		if(!guiVisible) return;
			
		hideGui();
	}
	
	
	
	
	
	
/* GUI FADE */ 
	
	
	public static void setupCameraMath()
	{
		// The view height at distance d is 2·d·tan(fov/2), and the width is that height times the
		// aspect. Example: fov 60° and guiDepth 0.7 give 2·0.7·0.577 ≈ 0.81 high, and at aspect
		// 0.5625 about 0.45 wide.
		guiHeight = 2*guiDepth*Mathf.Tan(Camera.main.fieldOfView*0.5f*Mathf.Deg2Rad);
		guiWidth = guiHeight*Camera.main.aspect;
		
		backingFlagHeight = 2*backingFlagDepth*Mathf.Tan(Camera.main.fieldOfView*0.5f*Mathf.Deg2Rad);
		backingFlagWidth = backingFlagHeight*Camera.main.aspect;
		
		fadeFlagHeight = 2*fadeFlagDepth*Mathf.Tan(Camera.main.fieldOfView*0.5f*Mathf.Deg2Rad);
		fadeFlagWidth = fadeFlagHeight*Camera.main.aspect;
		
		interstitialHeight = 2*interstitialDepth*Mathf.Tan(Camera.main.fieldOfView*0.5f*Mathf.Deg2Rad);
		interstitialWidth = interstitialHeight*Camera.main.aspect;
		
		
		// Each plane is placed at the same local z its size was computed for, so size and
		// placement agree.
		guiTopLevel.transform.localPosition = new Vector3(0,0,guiDepth);
		backingFlag.transform.localPosition = new Vector3(0,0,backingFlagDepth);
		fadeFlag.transform.localPosition = new Vector3(0,0,fadeFlagDepth);
	}
	
	/// <summary>
	/// Fades the flag to opacity 0, uncovering the scene. The System.Action is wrapped in
	/// touchTracker.ActionCallable to fit the ICallable callback slot.
	/// </summary>
	public static void fadeIn(float duration, System.Action callback)
	{
		setFade(0, duration, new touchTracker.ActionCallable(callback));
	}
	
	/// <summary>
	/// Fades the flag to fully opaque, covering the scene.
	/// </summary>
	public static void fadeOut(float duration, Boo.Lang.ICallable callback)
	{
		setFade(1, duration, callback);
	}
	
	/// <summary>
	/// Starts from fadeLastOpacity rather than from the opposite end, so a fade begun mid-fade
	/// continues smoothly. It also replaces any pending callback, so an interrupted fade's callback
	/// is never called.
	/// </summary>
	public static void setFade(float finalOpacity, float duration, Boo.Lang.ICallable callback)
	{
		fadeStartOpacity = fadeLastOpacity;
		fadeEndOpacity = finalOpacity;
		fadeActive = true;
		fadeStartTime = Time.timeSinceLevelLoad;
		fadeDuration = duration;
		fadeCallback = callback;
	}
	
	public static void manageFadeFlag()
	{
		

		
		// Mathf.SmoothStep clamps its t to 0..1, so opacity holds at the end value once the
		// duration has passed. Example: with duration 0.4 and 0.2 s elapsed, raw t is 0.5, and a
		// fade from 1 to 0 gives opacity 0.5.
		fadeLastOpacity = Mathf.SmoothStep(fadeStartOpacity, fadeEndOpacity, (Time.timeSinceLevelLoad - fadeStartTime)/fadeDuration );
		fadeTime = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - fadeStartTime)/fadeDuration ));
		
		setFlagOpacity(fadeLastOpacity);
		
		// fadeTime eases to exactly 1 only once the full duration has passed, so the flag is held
		// at its end value on the final frame before the fade stops, and fadeCallback is called.
		if(fadeTime >= 1)
		{
			fadeActive = false;
			// fadeActive is cleared before the call, so a callback that starts a new fade keeps it
			// running.
			fadeCallback.Call(new object[0]);
		}
	}
	
	public static void setFlagOpacity(float opacity)
	{
		
		// Color is a value type, so the copy is changed and assigned back. Changing only the alpha
		// keeps the flag's tint.
		Color col = fadeFlag.renderer.material.color;	
		col.a = opacity;
		fadeFlag.renderer.material.color = col;
	
	}





/* GUI TRANSITIONS */	
	
	
	
	public static void showGui()
	{
		// Reactivates the backing flag and volume triggers at once, before they fade in.
		guiFadeActive = true;
		guiFadeStartTime = Time.timeSinceLevelLoad;
		guiFadeStartVal = guiFadeLastVal;
		guiFadeEndVal = 1;
		guiVisible = true;
		guiPrepForShow();
	}
	
	
	/// <summary>
	/// Objects stay active until the transition ends, when manageGuiTransition deactivates them.
	/// </summary>
	public static void hideGui()
	{
		guiFadeActive = true;
		guiFadeStartTime = Time.timeSinceLevelLoad;
		guiFadeStartVal = guiFadeLastVal;
		guiFadeEndVal = 0;
		guiVisible = false;
	}
	
		
	
	public static void manageGuiTransition()
	{
		// t is the eased level between the start and end values; guiFadeTime is plain eased
		// progress, used only to detect the end. Example: hiding from 1 with 0.2 s of 0.4 s gone
		// gives t 0.5.
		var t = Mathf.Clamp01(Mathf.SmoothStep(guiFadeStartVal, guiFadeEndVal, 
		(Time.timeSinceLevelLoad - guiFadeStartTime)/ guiFadeDuration )); 
		
		var guiFadeTime = Mathf.Clamp01(Mathf.SmoothStep(0, 1, 
		(Time.timeSinceLevelLoad - guiFadeStartTime)/ guiFadeDuration)); 

		
		setGuiFadeTime(t, false);
		


		
		if(guiFadeTime >= 1)
		{
			// When the transition ends, t equals its end value, so only a hide ending at 0 passes
			// the 0.2 test and deactivates the objects.
			if(t <= 0.2f) guiHidden();
			guiFadeActive = false;
		} 
		
	}
	

	
	public static void guiHidden()
	{
		setActiveState(false);
		scoreboardController.guiHidden();
	}
	
	public static void guiPrepForShow()
	{
		setActiveState(true);
		scoreboardController.guiPrepForShow();
	}
	
	/// <summary>
	/// Only the backing flag and the two volume triggers are toggled; other elements are only faded
	/// to alpha 0 when hidden.
	/// </summary>
	public static void setActiveState(bool isActive)
	{
		backingFlag.SetActive(isActive);
		
		buttonTriggerAvol.SetActive(isActive);
		buttonTriggerBvol.SetActive(isActive);
	}
	
	
	public static void setGuiFadeTime(float t, bool forceDisplay)
	{
		// Before the first game of this session, and unless forced, only the tap prompt is
		// animated. It fades with t for players with fewer than 20 total games and is kept hidden
		// otherwise, while other elements keep whatever alpha they had.
		if(coreController.numGamesThisSession < 1 && !forceDisplay)
		{
			if(coreController.numTotalGames < 20)
			{
				var tapGraphicOpacity = Mathf.Lerp(0, 1, t);
				Color col = tapGraphic.renderer.material.color;
				col.a = tapGraphicOpacity;
				tapGraphic.renderer.material.color = col;
			}
			else
			{
				Color col = tapGraphic.renderer.material.color; 
				col.a = 0;
				tapGraphic.renderer.material.color = col;	
			}
		
			guiFadeLastVal = t;
		}
		else
		{
				// Full branch: every overlay element fades with t. The backing flag is capped at
				// backingGuiOpacity (t 1 gives alpha 0.35), and the tap prompt is held at 0.
				Color backingColor = backingFlag.renderer.material.color;	
				backingColor.a = Mathf.Lerp(0, backingGuiOpacity, t);
				backingFlag.renderer.material.color = backingColor;
			
					
				Color unmuteColor = buttonTriggerAvol.renderer.material.color;	
				unmuteColor.a = Mathf.Lerp(0, 1, t);
				buttonTriggerAvol.renderer.material.color = unmuteColor;
				
				Color muteColor = buttonTriggerBvol.renderer.material.color;	
				muteColor.a = Mathf.Lerp(0, 1, t);
				buttonTriggerBvol.renderer.material.color = muteColor;
			
			
				
				Color tapGraphicColor = tapGraphic.renderer.material.color;					 
				tapGraphicColor.a = 0;																	
				tapGraphic.renderer.material.color = tapGraphicColor;
			
			scoreboardController.setGuiFadeTime(t); 
			
			// Driven inversely: t 1 (shown) sets state 0, and t 0 sets state 1.
			pauseInfoButtonController.setAnimationState(1-t); 
			

			
			Color itemButtonColor = itemButton.renderer.material.color;	
			itemButtonColor.a = Mathf.Lerp(0, 1, t);
			itemButton.renderer.material.color = itemButtonColor;
		
			guiFadeLastVal = t;
		}

	}
	
	
	/// <summary>
	/// A call while a swap is running is ignored rather than restarting it. Start this after
	/// coreController.handedness has changed, since the transition animates toward the layout for
	/// the current value.
	/// </summary>
	public static void updateHandednessButtons()
	{
		if(handednessUpdating) return;
		handednessUpdating = true;
		handednessUpdateStartTime = Time.timeSinceLevelLoad;
	}
	
	public static void manageHandednessTransition()
	{
		var t = Mathf.Clamp01(Mathf.SmoothStep(0, 1, 
		(Time.timeSinceLevelLoad - handednessUpdateStartTime)/ handednessUpdateDuration )); 
		
		float leftButtonXtoUse;
		float rightButtonXtoUse;
		if(coreController.handedness == coreController.LEFT_HANDED)
		{
			// Each button slides from the opposite corner to its corner for this handedness. In
			// this branch mute ends at leftButtonPos and pause/info at rightButtonPos, matching
			// setupButtons.
			leftButtonXtoUse = Mathf.Lerp(rightButtonPos.x, leftButtonPos.x, t);
			rightButtonXtoUse = Mathf.Lerp(leftButtonPos.x, rightButtonPos.x, t);
		}
		else
		{
			rightButtonXtoUse = Mathf.Lerp(rightButtonPos.x, leftButtonPos.x, t);
			leftButtonXtoUse = Mathf.Lerp(leftButtonPos.x, rightButtonPos.x, t);
		}
		
		// Only x is animated; y and z come from the corner positions, which share the same y.
		pauseInfoGui.transform.localPosition = new Vector3(rightButtonXtoUse, rightButtonPos.y, rightButtonPos.z);
		muteGui.transform.localPosition = new Vector3(leftButtonXtoUse, leftButtonPos.y, leftButtonPos.z);
		
		if(t >= 1) handednessUpdating = false;
	}

}
