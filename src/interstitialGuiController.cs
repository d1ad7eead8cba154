/*
 * Shows a fading overlay on top of the game scene in one of two layouts: a tall ad panel with one
 * action button, or a square-image panel with name and email text fields above its button. setup
 * works out every size once from the GUI's world size and converts the field rectangles to screen
 * pixels. showInterstitial then activates the objects, arranges them for interstitialType and
 * starts a fade that Update drives through manageGuiAnimation. All state is static and is copied
 * from the inspector fields in Awake, so Awake must run before setup or any other static call.
 * Touches on the close button, main button and image go to the callbacks given to
 * showInterstitial, and closeInterstitial runs the same fade in reverse until hideAll deactivates
 * everything.
 */
using System;
using UnityEngine;

[System.Serializable]

public class interstitialGuiController : MonoBehaviour{
	/// <summary>
	/// Inspector references; Awake copies each into the static field of the same name without the
	/// underscore, and every method reads only those static copies.
	/// </summary>
	public GameObject _buttonA;
	public GameObject _buttonClose;
	public TextMesh _buttonText;
	public TextMesh _topText;
	public TextMesh _bottomText;
	public GameObject _inputAreaA;
	public GameObject _inputAreaB;
	public GameObject _topGraphic;
	public Shader _rgbaShader_d1;
	public Shader _rgbaShader_d2;
	public Transform _topTransform;
	public GameObject _guiBacking;
	public Texture2D _tmpAdGraphic;
	public Texture2D _tmpAwardGraphic;

	/// <summary>
	/// Static copies of the inspector fields plus the layout numbers from setupLayout, shared by
	/// all the static methods; being static, they are overwritten by the Awake of any other
	/// instance of this component.
	/// </summary>
	[NonSerialized]
	public static GameObject buttonA;
	[NonSerialized]
	public static GameObject buttonClose;
	[NonSerialized]
	public static TextMesh buttonText;
	[NonSerialized]
	public static TextMesh topText;
	[NonSerialized]
	public static GameObject inputAreaA;
	[NonSerialized]
	public static GameObject inputAreaB;
	[NonSerialized]
	public static GameObject topGraphic;
	[NonSerialized]
	public static Transform topTransform;
	[NonSerialized]
	public static GameObject guiBacking;
	[NonSerialized]
	public static TextMesh bottomText;
	[NonSerialized]
	public static Texture2D tmpAdGraphic;
	[NonSerialized]
	public static Texture2D tmpAwardGraphic;
	[NonSerialized]
	public static float guiWidth;
	[NonSerialized]
	public static float guiHeight;
	[NonSerialized]
	public static float guiPadding;
	[NonSerialized]
	public static float totalHeight;
	[NonSerialized]
	public static float totalWidth;
	[NonSerialized]
	public static float imageHeightTall;
	[NonSerialized]
	public static float imageHeightShort;
	[NonSerialized]
	public static Vector3 imagePosTall;
	[NonSerialized]
	public static Vector3 imagePosShort;
	[NonSerialized]
	public static Shader rgbaShader_d1;
	[NonSerialized]
	public static Shader rgbaShader_d2;
	/// <summary>
	/// Image height as a multiple of totalWidth: 1.0 gives the square short image, 1.35 the tall
	/// one.
	/// </summary>
	[NonSerialized]
	public static float imageAspectShort = 1.0f;
	[NonSerialized]
	public static float imageAspectTall = 1.35f;
	[NonSerialized]
	public static bool buildTall;
	[NonSerialized]
	public static Vector2 buttonASizeTall;
	[NonSerialized]
	public static Vector2 buttonASizeShort;
	[NonSerialized]
	public static Vector3 buttonAPosTall;
	[NonSerialized]
	public static Vector3 buttonAPosShort;
	[NonSerialized]
	public static Vector3 inputApos;
	[NonSerialized]
	public static Vector3 inputBpos;
	/// <summary>
	/// True only from the end of a fade-in for a non-zero type until closeInterstitial; OnGUI draws
	/// the text fields only then.
	/// </summary>
	[NonSerialized]
	public static bool formActive;
	[NonSerialized]
	public static bool guiMathEstablished;
	[NonSerialized]
	public static float inputLeft;
	[NonSerialized]
	public static float inputATop;
	[NonSerialized]
	public static float inputBTop;
	[NonSerialized]
	public static float inputWidth;
	[NonSerialized]
	public static float inputHeight;
	[NonSerialized]
	public static string nameInput = "Name";
	[NonSerialized]
	public static string emailInput = "Email";
	[NonSerialized]
	public static GUIStyle inputGUIStyle = new GUIStyle();
	[NonSerialized]
	public static bool animateGuiActive;
	[NonSerialized]
	public static float animationStartTime;
	[NonSerialized]
	public static float animationDuration = 0.25f;
	/// <summary>
	/// 0 selects the ad layout; any other value selects the layout with text fields.
	/// </summary>
	[NonSerialized]
	public static int interstitialType;
	[NonSerialized]
	public static float animationStartVal;
	[NonSerialized]
	public static float animationEndVal;
	/// <summary>
	/// Seconds after the latest fade start during which taps on the main button and the image are
	/// ignored.
	/// </summary>
	[NonSerialized]
	public static float thinkTime = 0.75f;
	[NonSerialized]
	public static Boo.Lang.ICallable bypassCallback;
	[NonSerialized]
	public static Boo.Lang.ICallable successCallback;
	[NonSerialized]
	public static bool interstitialVisible;
	[NonSerialized]
	public static float closeButtonYTall;
	[NonSerialized]
	public static float closeButtonYShort;
	[NonSerialized]
	public static float closeButtonXPosA;
	[NonSerialized]
	public static float closeButtonXPosB;

	/// <summary>
	/// Shaders are assigned before colours are set, and every text starts at zero alpha so nothing
	/// shows before the first fade.
	/// </summary>
	public virtual void Awake (){
		buttonA = _buttonA;
		buttonClose = _buttonClose;
		buttonText = _buttonText;
		topText = _topText;
		bottomText = _bottomText;
		inputAreaA = _inputAreaA;
		inputAreaB = _inputAreaB;
		topGraphic = _topGraphic;
		rgbaShader_d1 = _rgbaShader_d1;
		rgbaShader_d2 = _rgbaShader_d2;
		topTransform = _topTransform;
		guiBacking = _guiBacking;
		tmpAdGraphic = _tmpAdGraphic;
		tmpAwardGraphic = _tmpAwardGraphic;
		buildTall = false;
		formActive = false;
		guiMathEstablished = false;
		interstitialVisible = false;
		buttonA.renderer.material.shader = rgbaShader_d1;
		buttonText.renderer.material.shader = rgbaShader_d2;
		buttonText.renderer.material.color = new Color(0, 0, 0, 0);
		topText.renderer.material.shader = rgbaShader_d2;
		topText.renderer.material.color = new Color(1, 1, 1, 0);
		bottomText.renderer.material.shader = rgbaShader_d2;
		bottomText.renderer.material.color = new Color(1, 1, 1, 0);
	}

	public virtual void Update (){
		if (animateGuiActive) {
			manageGuiAnimation();
		}
	}

	/// <summary>
	/// Padding is 3% of the width: width 10 and height 16 give padding 0.3, totalWidth 9.4 and
	/// totalHeight 15.4. The backing is scaled 1.3 times past the GUI so it covers the edges, and
	/// sits at z 0.05 behind the other parts.
	/// </summary>
	public static void setup (float width,float height,float interstitialDepth){
		guiWidth = width;
		guiHeight = height;
		guiPadding = guiWidth * 0.03f;
		totalHeight = guiHeight - guiPadding * 2;
		totalWidth = guiWidth - guiPadding * 2;
		topTransform.localPosition = new Vector3(0,0,interstitialDepth);
		guiBacking.transform.localScale = new Vector3(guiWidth * 1.3f,guiHeight * 1.3f,1);
		guiBacking.transform.localPosition = new Vector3(0,0,0.05f);
		topGraphic.renderer.material.color = new Color(1, 1, 1, 0);
		setupLayout();
	}

	/// <summary>
	/// Works in local coordinates centred on the GUI, with y up, and both images sit flush with the
	/// top of the padded area. Continuing the setup example, imageHeightTall is 12.69 and
	/// imagePosTall.y is 7.7 - 6.345 = 1.355.
	/// </summary>
	public static void setupLayout (){
		imageHeightTall = totalWidth * imageAspectTall;
		imageHeightShort = totalWidth;
		imagePosTall = new Vector3(0,totalHeight * 0.5f - imageHeightTall * 0.5f,0);
		imagePosShort = new Vector3(0,totalHeight * 0.5f - imageHeightShort * 0.5f,0);
		buildTall = false;
		float closeButtonDiam = totalWidth * 0.1f;
		buttonClose.transform.localScale = new Vector3(closeButtonDiam,closeButtonDiam,closeButtonDiam);
		closeButtonYTall = totalHeight * 0.5f - closeButtonDiam * 0.5f - guiPadding;
		closeButtonYShort = totalHeight * 0.5f - closeButtonDiam * 0.5f - guiPadding;
		closeButtonXPosA = -(totalWidth * 0.5f - closeButtonDiam * 0.5f - guiPadding);
		closeButtonXPosB = totalWidth * 0.5f - closeButtonDiam * 0.5f - guiPadding;
		// Tall layout: the button gets what is left under the image, and its height over width
		// picks the case below.
		float buttonH = totalHeight - imageHeightTall - guiPadding;
		float buttonAspect = buttonH / totalWidth;
		float idealButtonSizeTall = 0.2f;
		bool repositionTallButton = false;
		float buttonYTall = default(float);
		float centerOffsetTall = default(float);
		// Above 0.2 the button is capped at 20% of the width, and image plus button are centred as
		// one block. Example: 2.41 / 9.4 ≈ 0.256 gives buttonH 1.88, buttonYTall -6.23 and
		// centerOffsetTall (15.4 - 14.87) / 2 = 0.265. Shifting both down by that puts the button
		// bottom at -7.435 and the image top at 7.435.
		if (!(buttonAspect <= idealButtonSizeTall)) {
			buttonH = totalWidth * idealButtonSizeTall;
			repositionTallButton = true;
			buttonYTall = imagePosTall.y - imageHeightTall * 0.5f - buttonH * 0.5f - guiPadding;
			centerOffsetTall = (totalHeight - (imageHeightTall + buttonH + guiPadding)) * 0.5f;
		}
		// Below 0.1 the height is also forced to 20% of the width, but with no repositioning, so
		// the else branch anchors the button to the bottom edge.
		if (!(buttonAspect >= 0.1f)) {
			buttonH = totalWidth * idealButtonSizeTall;
		}
		buttonASizeTall = new Vector2 (totalWidth,buttonH);
		if (repositionTallButton) {
			buttonAPosTall = new Vector3(0,buttonYTall - centerOffsetTall,0);
			imagePosTall.y = imagePosTall.y - centerOffsetTall;
			closeButtonYTall -= centerOffsetTall;
		} else {
			buttonAPosTall = new Vector3(0,-(totalHeight * 0.5f) + buttonASizeTall[1] * 0.5f,0);
		}
		// Short layout: the space under the square image, less three paddings, is split into three
		// equal rows. The button sits at the bottom, input B one row plus padding above it, and
		// input A two rows above it.
		float spaceBelowShortImage = totalHeight - imageHeightShort - guiPadding * 3;
		float buttonHeight = spaceBelowShortImage / 3f;
		buttonASizeShort = new Vector2(totalWidth,buttonHeight);
		buttonAPosShort = new Vector3(0,-(totalHeight * 0.5f) + buttonASizeShort[1] * 0.5f,0);
		inputApos = new Vector3(0,-(totalHeight * 0.5f) + buttonASizeShort[1] * 0.5f + (buttonASizeShort[1] + guiPadding) * 2,0);
		inputBpos = new Vector3(0,-(totalHeight * 0.5f) + buttonASizeShort[1] * 0.5f + (buttonASizeShort[1] + guiPadding) * 1,0);
		// The handlers are static and read the callbacks and type that showInterstitial sets
		// later, so they can be registered before any interstitial is shown.
		touchTracker.onTouchStart(buttonClose,bypassInterstitial);
		touchTracker.onTouchStart(buttonA,acceptInterstitial);
		touchTracker.onTouchStart(topGraphic,topGraphicCB);
		inputAreaA.renderer.material.color = new Color(1, 1, 1, 0);
		inputAreaB.renderer.material.color = new Color(1, 1, 1, 0);
		// Converts world sizes to pixels for OnGUI by taking guiWidth and guiHeight as the full
		// screen. The *100 and *0.01 cancel, so inputLeft is Screen.width * guiPadding / guiWidth.
		inputLeft = Screen.width * (guiPadding * 100 / guiWidth * 0.01f);
		inputWidth = Screen.width * (totalWidth * 100 / guiWidth * 0.01f);
		inputHeight = Screen.height * (buttonASizeShort[1] * 100 / guiHeight * 0.01f);
		// GUI y runs down from the top, so the field's distance from the GUI centre is added below
		// the screen centre, and half the field height is then taken off to get its top edge.
		inputATop = Screen.height * 0.5f + Screen.height * Mathf.Abs(inputApos[1] * 100 / guiHeight * 0.01f) - inputHeight * 0.5f;
		inputBTop = Screen.height * 0.5f + Screen.height * Mathf.Abs(inputBpos[1] * 100 / guiHeight * 0.01f) - inputHeight * 0.5f;
		// The font is 30% of the field's pixel height.
		inputGUIStyle.fontSize = (int) (inputHeight * 0.3f);
		inputGUIStyle.normal.textColor = new Color(0, 0, 0, 1);
		inputGUIStyle.alignment = TextAnchor.MiddleCenter;
		buttonA.renderer.material.color = guiController.highlightColor;
		// OnGUI waits on this flag because the field rectangles are only valid from here on;
		// setActiveState(false) then keeps everything hidden until showInterstitial.
		guiMathEstablished = true;
		setActiveState(false);
	}

	/// <summary>
	/// The returned strings are written back each frame so typed text persists; 25 and 254 cap the
	/// name and email lengths.
	/// </summary>
	public virtual void OnGUI (){
		if (guiMathEstablished && formActive) {
			nameInput = GUI.TextField(new Rect(inputLeft,inputATop,inputWidth,inputHeight),nameInput,25,inputGUIStyle);
			emailInput = GUI.TextField(new Rect(inputLeft,inputBTop,inputWidth,inputHeight),emailInput,254,inputGUIStyle);
		}
	}

	/// <summary>
	/// Toggles every part and zeroes each alpha, keeping RGB, so the next fade starts from
	/// invisible.
	/// </summary>
	public static void setActiveState (bool isActive){
		buttonA.SetActive(isActive);
		buttonClose.SetActive(isActive);
		buttonText.gameObject.SetActive(isActive);
		topText.gameObject.SetActive(isActive);
		bottomText.gameObject.SetActive(isActive);
		inputAreaA.SetActive(isActive);
		inputAreaB.SetActive(isActive);
		topGraphic.SetActive(isActive);
		guiBacking.SetActive(isActive);
		Color buttonAColor = buttonA.renderer.material.color;
		buttonAColor.a = 0;
		buttonA.renderer.material.color = buttonAColor;
		Color buttonCloseColor = buttonClose.renderer.material.color;
		buttonCloseColor.a = 0;
		buttonClose.renderer.material.color = buttonCloseColor;
		Color buttonTextColor = buttonText.renderer.material.color;
		buttonTextColor.a = 0;
		buttonText.renderer.material.color = buttonTextColor;
		Color topTextColor = topText.renderer.material.color;
		topTextColor.a = 0;
		topText.renderer.material.color = topTextColor;
		Color bottomTextColor = bottomText.renderer.material.color;
		bottomTextColor.a = 0;
		bottomText.renderer.material.color = bottomTextColor;
		Color inputAreaAColor = inputAreaA.renderer.material.color;
		inputAreaAColor.a = 0;
		inputAreaA.renderer.material.color = inputAreaAColor;
		Color inputAreaBColor = inputAreaB.renderer.material.color;
		inputAreaBColor.a = 0;
		inputAreaB.renderer.material.color = inputAreaBColor;
		Color topGraphicColor = topGraphic.renderer.material.color;
		topGraphicColor.a = 0;
		topGraphic.renderer.material.color = topGraphicColor;
		Color guiBackingColor = guiBacking.renderer.material.color;
		guiBackingColor.a = 0;
		guiBacking.renderer.material.color = guiBackingColor;
	}

	/// <summary>
	/// Relies on the numbers from setupLayout, so setup must have run. Text is scaled to 6% of the
	/// button height and placed at z -0.001, and the close button at -0.002, so both render in
	/// front of their backgrounds.
	/// </summary>
	public static void setupGuiForType (){
		float xPos = closeButtonXPosB;
		float buttonGraphicScale = 0.06f;
		float textScale;
		string topString = null;
		string buttonString = string.Empty;
		// Ad layout: tall image and no text fields.
		if (interstitialType == 0) {
			Func<string>[] textArray = new Func<string>[]{localize.getAdButtonText_1, localize.getAdButtonText_2};
			int arrayIndex = UnityEngine.Random.Range(0,textArray.Length);
			buttonString = textArray[arrayIndex]();
			topString = localize.getAdCopy();
			// Range(0,100) returns 0 to 99, so 51 to 99 puts the close button at position A: 49
			// draws in 100.
			if (UnityEngine.Random.Range(0,100) > 50) {
				xPos = closeButtonXPosA;
			} else {
				xPos = closeButtonXPosB;
			}
			topGraphic.transform.localScale = new Vector3(totalWidth,imageHeightTall,totalWidth);
			topGraphic.transform.localPosition = imagePosTall;
			buttonA.transform.localScale = new Vector3(buttonASizeTall[0],buttonASizeTall[1],1);
			buttonA.transform.localPosition = buttonAPosTall;
			inputAreaA.SetActive(false);
			inputAreaB.SetActive(false);
			textScale = buttonASizeTall[1] * buttonGraphicScale;
			buttonText.transform.localScale = new Vector3(textScale,textScale,textScale);
			buttonText.transform.localPosition = new Vector3(buttonAPosTall.x,buttonAPosTall.y,-0.001f);
			topText.transform.localScale = new Vector3(textScale,textScale,textScale);
			topText.transform.localPosition = new Vector3(0,closeButtonYTall,-0.001f);
			float adBottomTextScale = 1.5f;
			bottomText.transform.localScale = new Vector3(textScale * adBottomTextScale,textScale * adBottomTextScale,textScale * adBottomTextScale);
			// The price text sits two paddings above the button's top edge, at 1.5 times the
			// button text size.
			bottomText.transform.localPosition = new Vector3(0,buttonAPosTall.y + buttonASizeTall[1] * 0.5f + guiPadding * 2,-0.001f);
			inputAreaA.SetActive(false);
			inputAreaB.SetActive(false);
			topGraphic.renderer.material.mainTexture = tmpAdGraphic;
			buttonClose.transform.localPosition = new Vector3(xPos,closeButtonYTall,-0.002f);
			buttonText.text = buttonString;
			topText.text = topString;
			bottomText.text = localize.getPremiumPrice();
		} else {
			// Any other type: square image, with the button and both input areas in the rows from
			// setupLayout; the close button keeps position B.
			topGraphic.transform.localScale = new Vector3(totalWidth,imageHeightShort,totalWidth);
			topGraphic.transform.localPosition = imagePosShort;
			buttonA.transform.localScale = new Vector3(buttonASizeShort[0],buttonASizeShort[1],1);
			inputAreaA.transform.localScale = new Vector3(buttonASizeShort[0],buttonASizeShort[1],1);
			inputAreaB.transform.localScale = new Vector3(buttonASizeShort[0],buttonASizeShort[1],1);
			buttonA.transform.localPosition = buttonAPosShort;
			inputAreaA.transform.localPosition = inputApos;
			inputAreaB.transform.localPosition = inputBpos;
			textScale = buttonASizeShort[1] * buttonGraphicScale;
			buttonText.transform.localScale = new Vector3(textScale,textScale,textScale);
			buttonText.transform.localPosition = new Vector3(buttonAPosShort.x,buttonAPosShort.y,-0.001f);
			topText.transform.localScale = new Vector3(textScale,textScale,textScale);
			topText.transform.localPosition = new Vector3(0,closeButtonYShort,-0.001f);
			inputAreaA.SetActive(true);
			inputAreaB.SetActive(true);
			topGraphic.renderer.material.mainTexture = tmpAwardGraphic;
			buttonClose.transform.localPosition = new Vector3(xPos,closeButtonYShort,-0.002f);
			// The heading shows the current count after either a world-record or a leaderboard
			// label.
			if (coreController.isWorldRecord) {
				topString = localize.getWorldRecord() + ": " + coreController.numPassed;
			} else {
				topString = localize.getLeaderboardTitle() + ": " + coreController.numPassed;
			}
			buttonText.text = localize.getLeaderboardButtonText();
			topText.text = topString;
			bottomText.text = string.Empty;
		}
	}

	/// <summary>
	/// Order matters: setActiveState(true) reactivates every part, the input areas included, and
	/// setupGuiForType then turns them off again for type 0. The fields are refilled from localize
	/// on each call, so earlier input is dropped. animationSpeed is the fade length in seconds and
	/// is kept for the close fade as well. The Actions are wrapped so the static touch handlers can
	/// call them as Boo callables.
	/// </summary>
	public static void showInterstitial (int type,float animationSpeed,Action _bypassCallback,Action _successCallback){
		interstitialType = type;
		nameInput = localize.getText(1);
		emailInput = localize.getText(0);
		setActiveState(true);
		setupGuiForType();
		animateGuiActive = true;
		interstitialVisible = true;
		animationStartTime = Time.timeSinceLevelLoad;
		animationStartVal = 0;
		animationEndVal = 1;
		animationDuration = animationSpeed;
		bypassCallback = new touchTracker.ActionCallable(_bypassCallback);
		successCallback = new touchTracker.ActionCallable(_successCallback);
	}

	/// <summary>
	/// Progress is elapsed time since animationStartTime over animationDuration. SmoothStep clamps,
	/// so once t reaches 1, currentState equals animationEndVal exactly.
	/// </summary>
	public static void manageGuiAnimation (){
		float t = Mathf.SmoothStep(0,1,(Time.timeSinceLevelLoad - animationStartTime) / animationDuration);
		float currentState = Mathf.SmoothStep(animationStartVal,animationEndVal,(Time.timeSinceLevelLoad - animationStartTime) / animationDuration);
		setAnimationState(currentState);
		if (!(t < 1)) {
			// A finished fade ending at 0 (a close) deactivates everything, and one ending at 1 (a
			// show) enables the form. Clearing animateGuiActive afterwards stops Update and lets
			// closeInterstitial run again.
			if (!(currentState >= 0.25f)) {
				hideAll();
			}
			if (!(currentState < 1)) {
				transitionInFinished();
			}
			animateGuiActive = false;
		}
	}

	/// <summary>
	/// The text fields are enabled only for non-zero types, and only once the panel is fully
	/// visible.
	/// </summary>
	public static void transitionInFinished (){
		if (interstitialType == 0) {
			formActive = false;
		} else {
			formActive = true;
		}
	}

	/// <summary>
	/// Every part fades with alpha equal to state except the backing, which peaks at 0.7 so the
	/// scene stays partly visible. While guiController reports its GUI visible, the scoreboard gets
	/// the opposite progress: state 0.25 gives it 0.75.
	/// </summary>
	public static void setAnimationState (float state){
		float imageAnimState = Mathf.Lerp(0,1,state);
		float closeButtonAnimState = Mathf.Lerp(0,1,state);
		float buttonTextAnimState = Mathf.Lerp(0,1,state);
		float topTextAnimState = Mathf.Lerp(0,1,state);
		float bottomTextAnimState = Mathf.Lerp(0,1,state);
		float buttonAAnimState = Mathf.Lerp(0,1,state);
		float inputAreaAAnimState = Mathf.Lerp(0,1,state);
		float inputAreaBAnimState = Mathf.Lerp(0,1,state);
		float backingAnimState = Mathf.Lerp(0,0.7f,state);
		Color topGraphicColor = topGraphic.renderer.material.color;
		topGraphicColor.a = imageAnimState;
		topGraphic.renderer.material.color = topGraphicColor;
		Color buttonCloseColor = buttonClose.renderer.material.color;
		buttonCloseColor.a = closeButtonAnimState;
		buttonClose.renderer.material.color = buttonCloseColor;
		Color buttonTextColor = buttonText.renderer.material.color;
		buttonTextColor.a = buttonTextAnimState;
		buttonText.renderer.material.color = buttonTextColor;
		Color topTextColor = topText.renderer.material.color;
		topTextColor.a = topTextAnimState;
		topText.renderer.material.color = topTextColor;
		Color bottomTextColor = bottomText.renderer.material.color;
		bottomTextColor.a = bottomTextAnimState;
		bottomText.renderer.material.color = bottomTextColor;
		Color buttonAColor = buttonA.renderer.material.color;
		buttonAColor.a = buttonAAnimState;
		buttonA.renderer.material.color = buttonAColor;
		Color inputAreaAColor = inputAreaA.renderer.material.color;
		inputAreaAColor.a = inputAreaAAnimState;
		inputAreaA.renderer.material.color = inputAreaAColor;
		Color inputAreaBColor = inputAreaB.renderer.material.color;
		inputAreaBColor.a = inputAreaBAnimState;
		inputAreaB.renderer.material.color = inputAreaBColor;
		Color guiBackingColor = guiBacking.renderer.material.color;
		guiBackingColor.a = backingAnimState;
		guiBacking.renderer.material.color = guiBackingColor;
		if (guiController.guiVisible) {
			scoreboardController.setInterstitialFadeProgress(1 - state);
		}
	}

	/// <summary>
	/// Ignored while hidden or mid-animation, so a close can neither cut into a fade-in nor start
	/// twice. The reverse fade reuses the duration from the last showInterstitial, and the form is
	/// hidden at once so the text fields vanish before the fade.
	/// </summary>
	public static void closeInterstitial (){
		if (!interstitialVisible) return ;
		if (animateGuiActive) return ;
		animateGuiActive = true;
		animationStartTime = Time.timeSinceLevelLoad;
		animationStartVal = 1;
		animationEndVal = 0;
		formActive = false;
	}

	/// <summary>
	/// Ignored while an animation is running, as closeInterstitial is, so the callback runs once.
	/// </summary>
	public static void bypassInterstitial (){
		if (animateGuiActive) return ;
		bypassCallback.Call(new object[0]);
		closeInterstitial();
	}

	/// <summary>
	/// Called by manageGuiAnimation at the end of a close fade; clearing interstitialVisible turns
	/// later closeInterstitial calls into no-ops.
	/// </summary>
	public static void hideAll (){
		interstitialVisible = false;
		setActiveState(false);
	}

	/// <summary>
	/// Taps within thinkTime of the latest fade start are ignored, which covers a close too because
	/// closing resets animationStartTime. This method only invokes the success callback and does
	/// not close the interstitial itself.
	/// </summary>
	public static void acceptInterstitial (){
		if (!(Time.timeSinceLevelLoad >= animationStartTime + thinkTime)) return ;
		successCallback.Call(new object[0]);
	}

	/// <summary>
	/// Tapping the image counts as accepting only in the ad layout, behind the same thinkTime
	/// guard.
	/// </summary>
	public static void topGraphicCB (){
		if (!(Time.timeSinceLevelLoad >= animationStartTime + thinkTime)) return ;
		if (interstitialType == 0) acceptInterstitial();
	}
}
