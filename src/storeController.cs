/*
 * Runs the bird-colour store overlay: two selectable items with frames, a close button and a
 * backing, cross-faded against the scoreboard. Awake copies the inspector references to statics
 * and loads the saved colour, and setup lays the overlay out once and leaves it hidden. show and
 * hide start a 0.35 second animation that Update advances through manageAnimation. That feeds
 * setAnimationState, which sets every alpha, fades the scoreboard the opposite way, and turns the
 * objects on or off. Tapping an item saves its colour index to PlayerPrefs and highlights its
 * frame.
 */
using System;
[Serializable]
public class storeController : global::UnityEngine.MonoBehaviour
{
    public global::UnityEngine.GameObject _storeBacking;
    public global::UnityEngine.GameObject _closeButton;
    public global::UnityEngine.GameObject _closeButtonBacking;
    public global::UnityEngine.GameObject _itemA;
    public global::UnityEngine.GameObject _itemB;
    public global::UnityEngine.Transform _topTransform;
    public global::UnityEngine.GameObject _itemAFrame;
    public global::UnityEngine.GameObject _itemBFrame;
    [NonSerialized]
    public static global::UnityEngine.GameObject storeBacking;
    [NonSerialized]
    public static global::UnityEngine.GameObject closeButton;
    [NonSerialized]
    public static global::UnityEngine.GameObject closeButtonBacking;
    [NonSerialized]
    public static global::UnityEngine.GameObject itemA;
    [NonSerialized]
    public static global::UnityEngine.GameObject itemB;
    [NonSerialized]
    public static global::UnityEngine.Transform topTransform;
    /// <summary>
    /// Tracks whether the store objects are enabled, so setActiveState calls SetActive only on a
    /// change; Awake starts it at true so that setup's initial hide takes effect.
    /// </summary>
    [NonSerialized]
    public static bool itemsActive;
    [NonSerialized]
    public static float guiWidth;
    [NonSerialized]
    public static float guiHeight;
    [NonSerialized]
    public static float guiPadding;
    [NonSerialized]
    public static float guiDepth;
    [NonSerialized]
    public static global::UnityEngine.GameObject itemAFrame;
    [NonSerialized]
    public static global::UnityEngine.GameObject itemBFrame;
    /// <summary>
    /// 0 selects itemA; any other value selects itemB.
    /// </summary>
    [NonSerialized]
    public static int birdColor;
    /// <summary>
    /// Animation state: alpha runs from startAnim to endAnim over animDuration seconds, starting at
    /// animStartTime.
    /// </summary>
    [NonSerialized]
    public static bool isAnimating;
    [NonSerialized]
    public static float startAnim;
    [NonSerialized]
    public static float endAnim;
    [NonSerialized]
    public static float animStartTime;
    [NonSerialized]
    public static float animDuration = 0.35f;
    /// <summary>
    /// Peak frame alpha of the item that is not selected.
    /// </summary>
    [NonSerialized]
    public static float itemOffColor = 0.1f;
    public virtual void  Awake()
    {
        storeBacking = _storeBacking;
        closeButton = _closeButton;
        closeButtonBacking = _closeButtonBacking;
        itemA = _itemA;
        itemB = _itemB;
        topTransform = _topTransform;
        itemAFrame = _itemAFrame;
        itemBFrame = _itemBFrame;
        // PlayerPrefs.GetInt returns 0 when the key is missing, so itemA starts selected.
        birdColor = global::UnityEngine.PlayerPrefs.GetInt("birdColor");
        itemsActive = true;
    }

    public virtual void  Update()
    {
        if (isAnimating)
            manageAnimation();
    }

    /// <summary>
    /// Lays out the store in GUI units at the given depth, registers its touch callbacks, then
    /// hides it; call it after Awake.
    /// </summary>
    public static void  setup(float width, float height, float interstitialDepth)
    {
        guiWidth = width;
        guiHeight = height;
        // Padding is 3% of the width; e.g. width 10 gives 0.3.
        guiPadding = guiWidth * 0.03f;
        guiDepth = interstitialDepth;
        topTransform.transform.localPosition = new global::UnityEngine.Vector3(0, 0, guiDepth);
        storeBacking.transform.localScale = new global::UnityEngine.Vector3(guiWidth * 1.25f, guiHeight * 1.25f, 1);
        storeBacking.transform.localPosition = new global::UnityEngine.Vector3(0, 0, 0.03f);
        float localWidth = guiWidth - guiPadding * 2;
        // The close strip is 21% of the inner width tall and sits one padding above the bottom
        // edge, with a square close icon inset a padding on each side. With width 10 and height
        // 16: the strip is 9.4 by 1.974, the icon is 1.374, and the centre y is -8 + 0.987 + 0.3 =
        // -6.713.
        float buttonSectionHeight = localWidth * 0.21f;
        float localCloseW = buttonSectionHeight - guiPadding * 2;
        float closeYCoord = -(guiHeight * 0.5f) + buttonSectionHeight * 0.5f + guiPadding;
        closeButtonBacking.transform.localScale = new global::UnityEngine.Vector3(localWidth, buttonSectionHeight, 1);
        closeButtonBacking.renderer.material.color = guiController.highlightColor;
        closeButton.transform.localScale = new global::UnityEngine.Vector3(localCloseW, localCloseW, localCloseW);
        closeButtonBacking.transform.localPosition = new global::UnityEngine.Vector3(0, closeYCoord, 0);
        closeButton.transform.localPosition = new global::UnityEngine.Vector3(0, closeYCoord, -0.001f);
        touchTracker.onTouchStart(itemA, selectItemA);
        touchTracker.onTouchStart(itemB, selectItemB);
        touchTracker.onTouchStart(closeButtonBacking, hide);
        // Two square items fill the inner width with one padding between them, one padding below
        // the top edge. With width 10, each is 4.55 wide and centred at x -2.425 and 2.425,
        // leaving a gap of 0.3.
        float sectionSize = localWidth * 0.5f - guiPadding * 0.5f;
        itemA.transform.localScale = new global::UnityEngine.Vector3(sectionSize, sectionSize, 1);
        itemB.transform.localScale = new global::UnityEngine.Vector3(sectionSize, sectionSize, 1);
        itemA.renderer.material.color = new global::UnityEngine.Color(1, 1, 1, 1);
        itemB.renderer.material.color = new global::UnityEngine.Color(1, 1, 1, 1);
        float yCoord = guiHeight * 0.5f - sectionSize * 0.5f - guiPadding;
        itemA.transform.localPosition = new global::UnityEngine.Vector3(-(guiWidth * 0.5f) + sectionSize * 0.5f + guiPadding, yCoord, 0);
        itemB.transform.localPosition = new global::UnityEngine.Vector3(guiWidth * 0.5f - sectionSize * 0.5f - guiPadding, yCoord, 0);
        itemAFrame.renderer.material.color = new global::UnityEngine.Color(1, 1, 1, 1);
        itemBFrame.renderer.material.color = new global::UnityEngine.Color(1, 1, 1, 1);
        float frameDepth = -0.001f;
        itemAFrame.transform.localPosition = new global::UnityEngine.Vector3(0, 0, frameDepth);
        itemBFrame.transform.localPosition = new global::UnityEngine.Vector3(0, 0, frameDepth);
        float storeOpacity = 0.9f;
        global::UnityEngine.Color storeColor = storeBacking.renderer.material.color;
        storeColor.a = storeOpacity;
        storeBacking.renderer.material.color = storeColor;
        // Starts hidden: every alpha is 0 (replacing the 0.9 just set on the backing), the
        // scoreboard is fully faded in, and the store objects are disabled.
        setAnimationState(0);
    }

    /// <summary>
    /// Saves the item's index, lets premiumController apply it, and shows the new frame highlight
    /// at full strength.
    /// </summary>
    public static void  selectItemA()
    {
        saveBirdColor(0);
        premiumController.setBirdColor();
        updateSelectionTmp(1);
    }

    public static void  selectItemB()
    {
        saveBirdColor(1);
        premiumController.setBirdColor();
        updateSelectionTmp(1);
    }

    public static void  saveBirdColor(int color)
    {
        birdColor = color;
        global::UnityEngine.PlayerPrefs.SetInt("birdColor", color);
    }

    /// <summary>
    /// Sets the frame alphas for a 0..1 reveal level: the selected frame goes to 1 and the other to
    /// itemOffColor; e.g. at 0.5 they are 0.5 and 0.05.
    /// </summary>
    public static void  updateSelectionTmp(float state)
    {
        if (birdColor == 0)
        {
            float selectedFade = global::UnityEngine.Mathf.Lerp(0, 1, state);
            global::UnityEngine.Color frameAColor = itemAFrame.renderer.material.color;
            frameAColor.a = selectedFade;
            itemAFrame.renderer.material.color = frameAColor;
            float deSelectedFade = global::UnityEngine.Mathf.Lerp(0, itemOffColor, state);
            global::UnityEngine.Color frameBColor = itemBFrame.renderer.material.color;
            frameBColor.a = deSelectedFade;
            itemBFrame.renderer.material.color = frameBColor;
        }
        else
        {
            float deSelectedFade = global::UnityEngine.Mathf.Lerp(0, itemOffColor, state);
            global::UnityEngine.Color frameAColor = itemAFrame.renderer.material.color;
            frameAColor.a = deSelectedFade;
            itemAFrame.renderer.material.color = frameAColor;
            float selectedFade = global::UnityEngine.Mathf.Lerp(0, 1, state);
            global::UnityEngine.Color frameBColor = itemBFrame.renderer.material.color;
            frameBColor.a = selectedFade;
            itemBFrame.renderer.material.color = frameBColor;
        }
    }

    /// <summary>
    /// Starts a fade in from 0 to 1. It is ignored while any animation is running and does not
    /// check whether the store is already shown.
    /// </summary>
    public static void  show()
    {
        if (isAnimating)
            return ;
        isAnimating = true;
        startAnim = 0;
        endAnim = 1;
        animStartTime = global::UnityEngine.Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// Close-button callback; starts the fade out from 1 to 0 under the same rules as show.
    /// </summary>
    public static void  hide()
    {
        if (isAnimating)
            return ;
        isAnimating = true;
        startAnim = 1;
        endAnim = 0;
        animStartTime = global::UnityEngine.Time.timeSinceLevelLoad;
    }

    public static void  manageAnimation()
    {
        // SmoothStep clamps its progress to 0..1, so once 0.35 s have passed, alpha is exactly
        // endAnim. animDelta tracks the same progress on a 0..1 scale, so the animation ends in
        // either direction.
        float alpha = global::UnityEngine.Mathf.SmoothStep(startAnim, endAnim, (global::UnityEngine.Time.timeSinceLevelLoad - animStartTime) / animDuration);
        float animDelta = global::UnityEngine.Mathf.SmoothStep(0, 1, (global::UnityEngine.Time.timeSinceLevelLoad - animStartTime) / animDuration);
        setAnimationState(alpha);
        if (!(animDelta < 1))
            isAnimating = false;
    }

    /// <summary>
    /// Applies one 0..1 visibility level: the backing alpha goes up to 0.75, the buttons and items
    /// to state itself, and the frames via updateSelectionTmp. The scoreboard goes to 1 - state, so
    /// the two cross-fade.
    /// </summary>
    public static void  setAnimationState(float state)
    {
        float storeAlpha = global::UnityEngine.Mathf.Lerp(0, 0.75f, state);
        global::UnityEngine.Color storeColor = storeBacking.renderer.material.color;
        storeColor.a = storeAlpha;
        storeBacking.renderer.material.color = storeColor;
        global::UnityEngine.Color closeColor = closeButton.renderer.material.color;
        closeColor.a = state;
        closeButton.renderer.material.color = closeColor;
        global::UnityEngine.Color closeBackingColor = closeButtonBacking.renderer.material.color;
        closeBackingColor.a = state;
        closeButtonBacking.renderer.material.color = closeBackingColor;
        global::UnityEngine.Color itemAColor = itemA.renderer.material.color;
        itemAColor.a = state;
        itemA.renderer.material.color = itemAColor;
        global::UnityEngine.Color itemBColor = itemB.renderer.material.color;
        itemBColor.a = state;
        itemB.renderer.material.color = itemBColor;
        updateSelectionTmp(state);
        scoreboardController.setGuiFadeTime(1 - state);
        // Only an exact 0 disables the objects, so they stay enabled for the whole animation and
        // turn off only when a hide completes.
        if (state == 0)
            setActiveState(false);
        else
            setActiveState(true);
    }

    /// <summary>
    /// Returns early when already in the requested state; topTransform's object is toggled along
    /// with the others.
    /// </summary>
    public static void  setActiveState(bool isActive)
    {
        if (isActive == itemsActive)
            return ;
        storeBacking.SetActive(isActive);
        closeButton.SetActive(isActive);
        closeButtonBacking.SetActive(isActive);
        itemA.SetActive(isActive);
        itemB.SetActive(isActive);
        topTransform.gameObject.SetActive(isActive);
        if (isActive)
            itemsActive = true;
        else
            itemsActive = false;
    }
}
