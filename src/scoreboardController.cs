/*
 * Builds and drives the in-game score panel: a top bar showing the best score with tappable icons,
 * above a table of numLeaderRows name and score rows split by separators. Awake copies the
 * inspector references into static fields, and every other method is static and works on those, so
 * Awake must run before setup. setup computes a shared vertical layout and then builds the bar and
 * the table. After that, setGuiFadeTime sets every element's alpha from one 0 to 1 progress value,
 * setActiveState shows or hides them, and setScoreData copies values and names from dataController
 * into the text.
 */
using System;
[Serializable]
public class scoreboardController : global::UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Peak alpha of both backings; setGuiFadeTime fades them from 0 up to this value.
    /// </summary>
    [NonSerialized]
    public static float backingFinalOpacity = 0.75f;
    /// <summary>
    /// Peak alpha of the row separators, reached in setScoreTextFadeTime at t = 1.
    /// </summary>
    [NonSerialized]
    public static float backingSepFinalOpacity = 0.3f;
    [NonSerialized]
    public static global::UnityEngine.Color leaderboardBackingColor = new global::UnityEngine.Color(0, 0, 0, backingFinalOpacity);
    [NonSerialized]
    public static global::UnityEngine.Color leaderboardSepColor = new global::UnityEngine.Color(1, 1, 1, backingSepFinalOpacity);
    [NonSerialized]
    public static int numLeaderRows = 10;
    /// <summary>
    /// Inspector-assigned references; Awake copies each into the static field of the same name
    /// without the underscore, so the static methods can reach them.
    /// </summary>
    public global::UnityEngine.GameObject _leaderboardBacking;
    public global::UnityEngine.GameObject _topScoreBacking;
    public global::UnityEngine.GameObject _trophyIcon;
    public global::UnityEngine.Transform _topScoreTextBundle;
    public global::UnityEngine.Shader _textSortShader;
    public global::UnityEngine.Shader _transparentDepthShader;
    public global::UnityEngine.TextMesh _highScoreTextTop;
    public global::UnityEngine.TextMesh _highScoreTextBottom;
    public global::UnityEngine.GameObject _gamesIconA;
    public global::UnityEngine.GameObject _gamesIconB;
    [NonSerialized]
    public static global::UnityEngine.GameObject gamesIconA;
    [NonSerialized]
    public static global::UnityEngine.GameObject gamesIconB;
    public global::UnityEngine.GameObject _leaderboardSepPrefab;
    public global::UnityEngine.TextMesh _leaderboardNamePrefab;
    public global::UnityEngine.TextMesh _leaderboardScorePrefab;
    public global::UnityEngine.Transform _leaderboardParent;
    [NonSerialized]
    public static global::UnityEngine.GameObject leaderboardBacking;
    [NonSerialized]
    public static global::UnityEngine.GameObject topScoreBacking;
    [NonSerialized]
    public static global::UnityEngine.GameObject trophyIcon;
    [NonSerialized]
    public static global::UnityEngine.Transform topScoreTextBundle;
    [NonSerialized]
    public static global::UnityEngine.Shader textSortShader;
    [NonSerialized]
    public static global::UnityEngine.TextMesh highScoreTextTop;
    [NonSerialized]
    public static global::UnityEngine.TextMesh highScoreTextBottom;
    [NonSerialized]
    public static global::UnityEngine.Shader transparentDepthShader;
    [NonSerialized]
    public static global::UnityEngine.GameObject leaderboardSepPrefab;
    [NonSerialized]
    public static global::UnityEngine.TextMesh leaderboardNamePrefab;
    [NonSerialized]
    public static global::UnityEngine.TextMesh leaderboardScorePrefab;
    [NonSerialized]
    public static global::UnityEngine.Transform leaderboardParent;
    /// <summary>
    /// Layout values: the first five are setup's inputs, and the rest are derived from them in
    /// setup and read by both builders.
    /// </summary>
    [NonSerialized]
    public static float guiWidth;
    [NonSerialized]
    public static float guiHeight;
    [NonSerialized]
    public static float headerHeight;
    [NonSerialized]
    public static float footerHeight;
    [NonSerialized]
    public static float guiPadding;
    [NonSerialized]
    public static float totalHeight;
    [NonSerialized]
    public static float totalWidth;
    [NonSerialized]
    public static float centerOffset;
    [NonSerialized]
    public static float topScoreCenterPoint;
    [NonSerialized]
    public static float leaderboardCenterPoint;
    [NonSerialized]
    public static float topScoreHeight;
    [NonSerialized]
    public static float leaderboardHeight;
    /// <summary>
    /// Created by setupLeaderboard; until then they are null, and the methods that loop over them
    /// (fades, active state, score text) throw if called.
    /// </summary>
    [NonSerialized]
    public static global::UnityEngine.TextMesh[] leaderboardNames;
    [NonSerialized]
    public static global::UnityEngine.TextMesh[] leaderboardScores;
    [NonSerialized]
    public static global::UnityEngine.GameObject[] leaderboardSeps;
    /// <summary>
    /// Publishes the inspector references to the statics; this has to happen before setup or any
    /// other static method runs.
    /// </summary>
    public virtual void  Awake()
    {
        leaderboardBacking = _leaderboardBacking;
        topScoreBacking = _topScoreBacking;
        trophyIcon = _trophyIcon;
        topScoreTextBundle = _topScoreTextBundle;
        textSortShader = _textSortShader;
        highScoreTextTop = _highScoreTextTop;
        highScoreTextBottom = _highScoreTextBottom;
        leaderboardSepPrefab = _leaderboardSepPrefab;
        leaderboardNamePrefab = _leaderboardNamePrefab;
        leaderboardScorePrefab = _leaderboardScorePrefab;
        leaderboardParent = _leaderboardParent;
        transparentDepthShader = _transparentDepthShader;
        gamesIconA = _gamesIconA;
        gamesIconB = _gamesIconB;
    }

    public virtual void  Update()
    {
    }

    /// <summary>
    /// Takes the GUI size plus header, footer and padding in the same local units, derives the
    /// heights and centres of the top bar and the table, then builds both. Call it after Awake and
    /// only once, because setupLeaderboard destroys the prefabs it clones.
    /// </summary>
    public static void  setup(float width, float height, float header, float footer, float padding)
    {
        guiWidth = width;
        guiHeight = height;
        headerHeight = header;
        footerHeight = footer;
        guiPadding = padding;
        // Usable height is the GUI height less four paddings, the footer and 38% of the header;
        // e.g. height 104, padding 1, header and footer 0 gives 100.
        totalHeight = guiHeight - guiPadding * 4 - footerHeight - headerHeight * 0.38f;
        totalWidth = guiWidth - guiPadding * 2;
        // The top bar takes 12% of the usable height, and the table takes the rest less one
        // padding gap; with 100 that is 12 and 87.
        topScoreHeight = totalHeight * 0.12f;
        leaderboardHeight = totalHeight - topScoreHeight - guiPadding;
        // centerOffset is the midpoint of the whole bar-plus-table stack, pulled down by 1.1
        // paddings.
        centerOffset = -guiPadding * 1.1f;
        // The centres put the bar directly above the table with exactly one padding between them,
        // and centre the stack on centerOffset. With the numbers above: bar centre -1.1 + 43.5 +
        // 0.5 = 42.9 and table centre -1.1 - 6 - 0.5 = -7.6. The table top is then 35.9 and the
        // bar bottom 36.9.
        topScoreCenterPoint = centerOffset + leaderboardHeight * 0.5f + guiPadding * 0.5f;
        leaderboardCenterPoint = centerOffset - topScoreHeight * 0.5f - guiPadding * 0.5f;
        setupTopScoreBar();
        setupLeaderboard();
    }

    /// <summary>
    /// Sizes and places the top bar, its icons and its score text, tints the bar and registers its
    /// touch callbacks; it relies on setup having filled the layout fields first.
    /// </summary>
    public static void  setupTopScoreBar()
    {
        // Icon side length is the bar height less a padding above and below, so the square icons
        // fit inside the bar.
        float secHeight = topScoreHeight - guiPadding * 2;
        topScoreBacking.transform.localScale = new global::UnityEngine.Vector3(totalWidth, topScoreHeight, 1);
        // The backing and icons use different small z offsets (backing -0.001, trophy 0,
        // game-services icons -0.005) so they never share a depth.
        topScoreBacking.transform.localPosition = new global::UnityEngine.Vector3(0, topScoreCenterPoint, -0.001f);
        trophyIcon.transform.localScale = new global::UnityEngine.Vector3(secHeight, secHeight, secHeight);
        gamesIconA.transform.localScale = new global::UnityEngine.Vector3(secHeight, secHeight, secHeight);
        gamesIconB.transform.localScale = new global::UnityEngine.Vector3(secHeight, secHeight, secHeight);
        // The trophy and gamesIconA share the same left slot, inset one padding from the bar edge,
        // and setActiveState enables only one of them per platform; gamesIconB mirrors that slot
        // on the right.
        trophyIcon.transform.localPosition = new global::UnityEngine.Vector3(-totalWidth * 0.5f + secHeight * 0.5f + guiPadding, topScoreCenterPoint, 0);
        gamesIconA.transform.localPosition = new global::UnityEngine.Vector3(-totalWidth * 0.5f + secHeight * 0.5f + guiPadding, topScoreCenterPoint, -0.005f);
        gamesIconB.transform.localPosition = new global::UnityEngine.Vector3(totalWidth * 0.5f - (secHeight * 0.5f) - guiPadding, topScoreCenterPoint, -0.005f);
        // Score text is scaled from the bar height (1.5 times it), not from the width.
        float textBundleHeight = topScoreHeight * 1.5f;
        topScoreTextBundle.transform.localPosition = new global::UnityEngine.Vector3(0, topScoreCenterPoint, 0);
        topScoreTextBundle.transform.localScale = new global::UnityEngine.Vector3(textBundleHeight, textBundleHeight, textBundleHeight);
        // The bar text and the table text all use textSortShader, swapped in on their materials at
        // runtime.
        highScoreTextTop.renderer.material.shader = textSortShader;
        highScoreTextBottom.renderer.material.shader = textSortShader;
        // Sets the bar's RGB from the shared highlight colour; setGuiFadeTime later changes only
        // the alpha, so this tint is kept.
        topScoreBacking.renderer.material.color = guiController.highlightColor;
        // Tapping the bar calls showLeaderboard, and each side icon calls its own leaderboard
        // callback.
        touchTracker.onTouchStart(topScoreBacking, showLeaderboard);
        touchTracker.onTouchStart(gamesIconA, manageGameCenterCB);
        touchTracker.onTouchStart(gamesIconB, manageGPServicesCB);
    }

    /// <summary>
    /// Touch callback for gamesIconA: logs, asks googlePlayServices to show the game-center
    /// leaderboard, and records an analytics event.
    /// </summary>
    public static void  manageGameCenterCB()
    {
        global::UnityEngine.MonoBehaviour.print("SHOW GAME CENTER");
        googlePlayServices.showGameCenterLeaderboard();
        analytics.trackEvent("game_center_shown", -1, string.Empty);
    }

    /// <summary>
    /// Touch callback for gamesIconB: same pattern, using the showLeaderboard call and its own
    /// event name.
    /// </summary>
    public static void  manageGPServicesCB()
    {
        global::UnityEngine.MonoBehaviour.print("Show google play leaderboard");
        googlePlayServices.showLeaderboard();
        analytics.trackEvent("google_leaderboard_shown", -1, string.Empty);
    }

    /// <summary>
    /// Touch callback for the top bar: opens an external web page with Application.OpenURL, then
    /// records the event.
    /// </summary>
    public static void  showLeaderboard()
    {
        global::UnityEngine.Application.OpenURL("http://www.game-studio.example/flappy-bird-3d-leaderboard");
        analytics.trackEvent("external_leaderboard_clicked", -1, string.Empty);
    }

    /// <summary>
    /// Builds the table once: sizes and tints the backing, then clones numLeaderRows name and score
    /// texts under leaderboardParent, plus a separator under every row but the last.
    /// </summary>
    public static void  setupLeaderboard()
    {
        // guiWidth minus two paddings equals totalWidth, so the table backing matches the top
        // bar's width.
        leaderboardBacking.transform.localScale = new global::UnityEngine.Vector3(guiWidth - guiPadding * 2, leaderboardHeight, 1);
        leaderboardBacking.transform.localPosition = new global::UnityEngine.Vector3(0, leaderboardCenterPoint, -0.001f);
        leaderboardBacking.renderer.material.color = leaderboardBackingColor;
        // Each row gets an equal slice of the table height, and the text scale is 15% of that
        // slice; with height 87 and 10 rows, rows are 8.7 tall and the text scale is 1.305.
        float scoreHeight = leaderboardHeight / numLeaderRows;
        float txtScale = scoreHeight * 0.15f;
        leaderboardNames = new global::UnityEngine.TextMesh[numLeaderRows];
        leaderboardScores = new global::UnityEngine.TextMesh[numLeaderRows];
        leaderboardSeps = new global::UnityEngine.GameObject[numLeaderRows - 1];
        for (int i = 0;i < numLeaderRows;i++)
        {
            // Clones are created at the world origin and only then parented, so it is the local
            // positions set below that place them.
            global::UnityEngine.TextMesh nameText = (global::UnityEngine.TextMesh) global::UnityEngine.MonoBehaviour.Instantiate(leaderboardNamePrefab, new global::UnityEngine.Vector3(0, 0, 0), global::UnityEngine.Quaternion.identity);
            global::UnityEngine.TextMesh scoreText = (global::UnityEngine.TextMesh) global::UnityEngine.MonoBehaviour.Instantiate(leaderboardScorePrefab, new global::UnityEngine.Vector3(0, 0, 0), global::UnityEngine.Quaternion.identity);
            leaderboardNames[i] = nameText;
            leaderboardScores[i] = scoreText;
            // Row 0 is centred in the top slice and each later row one slice lower. With centre
            // -7.6, height 87 and slice 8.7: row 0 is at -7.6 + 43.5 - 4.35 = 31.55, and row 9 is
            // at 31.55 - 78.3 = -46.75, the centre of the bottom slice.
            float yPos = leaderboardCenterPoint - i * scoreHeight + leaderboardHeight * 0.5f - scoreHeight * 0.5f;
            // Placeholder text that stays until setScoreData writes an entry for the row.
            nameText.text = "--";
            scoreText.text = "--";
            nameText.transform.parent = leaderboardParent;
            scoreText.transform.parent = leaderboardParent;
            // Names start one padding in from the left edge and scores one padding in from the
            // right edge, on the same y.
            nameText.transform.localPosition = new global::UnityEngine.Vector3(-totalWidth * 0.5f + guiPadding, yPos, 0);
            scoreText.transform.localPosition = new global::UnityEngine.Vector3(totalWidth * 0.5f - guiPadding, yPos, 0);
            nameText.transform.localScale = new global::UnityEngine.Vector3(txtScale, txtScale, txtScale);
            scoreText.transform.localScale = new global::UnityEngine.Vector3(txtScale, txtScale, txtScale);
            nameText.renderer.material.shader = textSortShader;
            scoreText.renderer.material.shader = textSortShader;
            // The last row gets no separator, so separator index i is the line under row i.
            if (i != numLeaderRows - 1)
            {
                global::UnityEngine.GameObject separator = (global::UnityEngine.GameObject) global::UnityEngine.MonoBehaviour.Instantiate(leaderboardSepPrefab, new global::UnityEngine.Vector3(0, 0, 0), global::UnityEngine.Quaternion.identity);
                separator.transform.parent = leaderboardParent;
                // The separator lies on the boundary between row i and row i+1, half a slice below
                // the row centre; its thickness is 0.5% of totalWidth.
                separator.transform.localPosition = new global::UnityEngine.Vector3(0, yPos - scoreHeight * 0.5f, 0);
                separator.transform.localScale = new global::UnityEngine.Vector3(totalWidth - guiPadding * 2, totalWidth * 0.005f, 1);
                // Separators use transparentDepthShader and the faint white leaderboardSepColor
                // instead of the text shader.
                separator.renderer.material.shader = transparentDepthShader;
                separator.renderer.material.color = leaderboardSepColor;
                leaderboardSeps[i] = separator;
            }
        }
        // The prefabs are destroyed once cloned, so the table cannot be built again from them.
        global::UnityEngine.MonoBehaviour.Destroy(leaderboardSepPrefab);
        global::UnityEngine.MonoBehaviour.Destroy(leaderboardNamePrefab);
        global::UnityEngine.MonoBehaviour.Destroy(leaderboardScorePrefab);
    }

    /// <summary>
    /// Sets every scoreboard element's alpha from progress t and keeps each material's RGB: t = 0
    /// is fully transparent and t = 1 fully faded in. Mathf.Lerp clamps t to 0..1, so out-of-range
    /// values give the end alphas.
    /// </summary>
    public static void  setGuiFadeTime(float t)
    {
        setScoreTextFadeTime(t);
        // Backings peak at backingFinalOpacity (0.75) rather than 1; e.g. t = 0.5 gives 0.375.
        float backingFade = global::UnityEngine.Mathf.Lerp(0, backingFinalOpacity, t);
        global::UnityEngine.Color leaderColor = leaderboardBacking.renderer.material.color;
        leaderColor.a = backingFade;
        leaderboardBacking.renderer.material.color = leaderColor;
        float topFade = global::UnityEngine.Mathf.Lerp(0, backingFinalOpacity, t);
        global::UnityEngine.Color topColor = topScoreBacking.renderer.material.color;
        topColor.a = topFade;
        topScoreBacking.renderer.material.color = topColor;
        float highScoreFadeTop = global::UnityEngine.Mathf.Lerp(0, 1, t);
        global::UnityEngine.Color highTopColor = highScoreTextTop.renderer.material.color;
        highTopColor.a = highScoreFadeTop;
        highScoreTextTop.renderer.material.color = highTopColor;
        float highScoreFadeBottom = global::UnityEngine.Mathf.Lerp(0, 1, t);
        global::UnityEngine.Color highBottomColor = highScoreTextBottom.renderer.material.color;
        highBottomColor.a = highScoreFadeBottom;
        highScoreTextBottom.renderer.material.color = highBottomColor;
        // On iOS gamesIconB fades fully in. Elsewhere it reaches at most 0.01 alpha while staying
        // enabled, since setActiveState enables it on every platform.
        if (coreController.isIos)
        {
            float gkFadeB = global::UnityEngine.Mathf.Lerp(0, 1, t);
            global::UnityEngine.Color gamesBColor = gamesIconB.renderer.material.color;
            gamesBColor.a = gkFadeB;
            gamesIconB.renderer.material.color = gamesBColor;
        }
        else
        {
            float gamesIconBFade = global::UnityEngine.Mathf.Lerp(0, 0.01f, t);
            global::UnityEngine.Color gamesBColor = gamesIconB.renderer.material.color;
            gamesBColor.a = gamesIconBFade;
            gamesIconB.renderer.material.color = gamesBColor;
        }
        // iOS shows gamesIconA and keeps the trophy at alpha 0; other platforms do the reverse,
        // matching the icon setActiveState enables there.
        if (coreController.isIos)
        {
            int trophyFade = 0;
            global::UnityEngine.Color trophyColor = trophyIcon.renderer.material.color;
            trophyColor.a = trophyFade;
            trophyIcon.renderer.material.color = trophyColor;
            float gamesIconAFade = global::UnityEngine.Mathf.Lerp(0, 1, t);
            global::UnityEngine.Color gamesAColor = gamesIconA.renderer.material.color;
            gamesAColor.a = gamesIconAFade;
            gamesIconA.renderer.material.color = gamesAColor;
        }
        else
        {
            int gamesIconAFade = 0;
            global::UnityEngine.Color gamesAColor = gamesIconA.renderer.material.color;
            gamesAColor.a = gamesIconAFade;
            gamesIconA.renderer.material.color = gamesAColor;
            float trophyFade = global::UnityEngine.Mathf.Lerp(0, 1, t);
            global::UnityEngine.Color trophyColor = trophyIcon.renderer.material.color;
            trophyColor.a = trophyFade;
            trophyIcon.renderer.material.color = trophyColor;
        }
    }

    /// <summary>
    /// Fades the table text to full alpha and the separators to backingSepFinalOpacity from the
    /// same t; setupLeaderboard must have filled the arrays first.
    /// </summary>
    public static void  setScoreTextFadeTime(float t)
    {
        foreach (global::UnityEngine.TextMesh nameText in leaderboardNames)
        {
            float nameAlpha = global::UnityEngine.Mathf.Lerp(0, 1, t);
            global::UnityEngine.Color nameFade = nameText.renderer.material.color;
            nameFade.a = nameAlpha;
            nameText.renderer.material.color = nameFade;
        }
        foreach (global::UnityEngine.TextMesh scoreText in leaderboardScores)
        {
            float scoreAlpha = global::UnityEngine.Mathf.Lerp(0, 1, t);
            global::UnityEngine.Color scoreFade = scoreText.renderer.material.color;
            scoreFade.a = scoreAlpha;
            scoreText.renderer.material.color = scoreFade;
        }
        foreach (global::UnityEngine.GameObject sep in leaderboardSeps)
        {
            float sepFade = global::UnityEngine.Mathf.Lerp(0, backingSepFinalOpacity, t);
            global::UnityEngine.Color sepColor = sep.renderer.material.color;
            sepColor.a = sepFade;
            sep.renderer.material.color = sepColor;
        }
    }

    /// <summary>
    /// Enables or disables every scoreboard element together. Of the two left-slot icons, only the
    /// platform's one (gamesIconA on iOS, the trophy elsewhere) follows isActive, and the other is
    /// always disabled.
    /// </summary>
    public static void  setActiveState(bool isActive)
    {
        foreach (global::UnityEngine.TextMesh nameText in leaderboardNames)
        {
            nameText.gameObject.SetActive(isActive);
        }
        foreach (global::UnityEngine.TextMesh scoreText in leaderboardScores)
        {
            scoreText.gameObject.SetActive(isActive);
        }
        foreach (global::UnityEngine.GameObject sep in leaderboardSeps)
        {
            sep.gameObject.SetActive(isActive);
        }
        gamesIconB.SetActive(isActive);
        topScoreBacking.SetActive(isActive);
        if (coreController.isIos)
        {
            trophyIcon.SetActive(false);
            gamesIconA.SetActive(isActive);
        }
        else
        {
            gamesIconA.SetActive(false);
            trophyIcon.SetActive(isActive);
        }
        highScoreTextTop.gameObject.SetActive(isActive);
        highScoreTextBottom.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Disables all elements; their alpha values are left as they were.
    /// </summary>
    public static void  guiHidden()
    {
        setActiveState(false);
    }

    /// <summary>
    /// Enables the elements and refreshes their text from dataController before they are shown.
    /// </summary>
    public static void  guiPrepForShow()
    {
        setActiveState(true);
        setScoreData();
    }

    /// <summary>
    /// Index 0 feeds the top-score bar, and entries 1 to numLeaderRows feed the rows. With at least
    /// 5 entries, only the rows that have an entry are filled.
    /// </summary>
    public static void  setScoreData()
    {
        // With fewer than 5 values nothing is written, so the bar text is unchanged and the rows
        // keep their earlier text, initially "--".
        if (dataController.highScoreValues.Length < 5)
            return ;
        highScoreTextTop.text = dataController.highScoreValues[0].ToString();
        highScoreTextBottom.text = dataController.highScoreNames[0];
        // Example: with 7 values, rows 0 to 5 get entries 1 to 6, and rows 6 to 9 keep their old
        // text.
        for (int row = 0;row < numLeaderRows && row + 1 < dataController.highScoreValues.Length;++row)
        {
            leaderboardNames[row].text = dataController.highScoreNames[row + 1];
            leaderboardScores[row].text = dataController.highScoreValues[row + 1].ToString();
        }
    }

    /// <summary>
    /// Forwarding entry point that drives the same alpha fade as setGuiFadeTime from the
    /// interstitial's fade progress.
    /// </summary>
    public static void  setInterstitialFadeProgress(float t)
    {
        setGuiFadeTime(t);
    }
}
