// The scene that the engine would load, built in code: the objects the game's scripts expect, with
// every inspector field they read. Art and sound are blank placeholders.
using UnityEngine;

/// <summary>
/// The GameObject constructor adds every object to Engine.scene, so all of this must be built
/// before Player sends Awake.
/// </summary>
public static class Scene
{
	static GameObject Obj(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		// With worldPositionStays false the new object keeps identity local values, so positions
		// set afterwards are relative to the parent.
		go.transform.SetParent(parent, false);
		return go;
	}

	// A drawn quad; only the objects a script registers with touchTracker get a collider for taps.
	static GameObject Quad(string name, Transform parent, bool tappable = false)
	{
		var go = Obj(name, parent);
		go.AddComponent<Renderer>();
		// The collider is flat (size z 0), so it is hit only from its front, the side its local −z
		// faces.
		if (tappable) go.AddComponent<Collider>().size = new Vector3(1, 1, 0);
		return go;
	}

	/// <summary>
	/// Built on a Quad so that it has a renderer; Screen lists only objects whose renderer is not
	/// fully transparent.
	/// </summary>
	static TextMesh Text(string name, Transform parent, float y = 0)
	{
		var go = Quad(name, parent);
		go.transform.localPosition = new Vector3(0, y, 0);
		return go.AddComponent<TextMesh>();
	}

	static GameObject Box(string name, Transform parent, Vector3 center, Vector3 size)
	{
		// A solid (non-trigger) box, so overlaps with it send OnCollisionEnter rather than
		// OnTriggerEnter.
		var go = Quad(name, parent);
		var collider = go.AddComponent<Collider>();
		collider.center = center;
		collider.size = size;
		return go;
	}

	// A prefab is not in the scene until it is instantiated.
	static T Prefab<T>(T obj) where T : Object
	{
		// Removing the whole tree from Engine.scene keeps the prefab out of every message pass and
		// out of physics. Copies made by Instantiate join the scene through the GameObject
		// constructor.
		foreach (var g in (obj is Component c ? c.gameObject : obj as GameObject).tree()) Engine.scene.Remove(g);
		return obj;
	}

	static GameObject FlipButton(string name, Transform parent, out GameObject a, out GameObject b)
	{
		var button = Obj(name, parent);
		button.AddComponent<flipButtonController>();
		a = Quad(name + "TriggerA", button.transform, true);
		// Turned 180° about y, so A's front faces the way B's back does: a given ray can hit at
		// most one of the pair.
		a.transform.localRotation = Quaternion.Euler(0, 180, 0);
		b = Quad(name + "TriggerB", button.transform, true);
		return button;
	}

	public static void Build()
	{
		// game is the first object made, so its scripts get Awake and every later message first,
		// in the order they are added here.
		var game = Obj("game");
		game.AddComponent<touchTracker>();
		game.AddComponent<accelerometer>();
		var core = game.AddComponent<coreController>();
		game.AddComponent<dataController>();
		game.AddComponent<googlePlayServices>();
		var layout = game.AddComponent<layoutEngine>();
		var dressing = game.AddComponent<setDressingController>();
		game.AddComponent<interstitialController>();
		var premium = game.AddComponent<premiumController>();
		game.AddComponent<localize>();
		var audio = game.AddComponent<audioController>();
		var vignette = game.AddComponent<vignetteController>();
		var gui = game.AddComponent<guiController>();
		var scoreboard = game.AddComponent<scoreboardController>();
		var interstitial = game.AddComponent<interstitialGuiController>();
		var store = game.AddComponent<storeController>();

		// the bird
		var bird = Obj("bird");
		// characterController stores this as startPosition in Awake, and resetCharacter returns
		// the bird to it.
		bird.transform.position = new Vector3(0, 3, 0);
		bird.AddComponent<characterController>();
		// The bird's only collider is a 1×1×1 solid box on a child. Physics messages climb the
		// parent chain, so the bird's characterController gets OnCollisionEnter.
		premium._birdBodyGeom = Box("characterGeometry", bird.transform, Vector3.zero, Vector3.one);
		premium._birdWingsGeomA = Quad("wingA", bird.transform);
		premium._birdWingsGeomB = Quad("wingB", bird.transform);
		// All textures are 1×1 blanks.
		premium._birdTextureNormal = new Texture2D(1, 1);
		premium._birdTexturePremium = new Texture2D(1, 1);
		premium._wingsTextureNormal = new Texture2D(1, 1);
		premium._wingsTexturePremium = new Texture2D(1, 1);
		premium._itemButtonTextureA = new Texture2D(1, 1);
		premium._itemButtonTextureB = new Texture2D(1, 1);

		// the camera and the GUI under it
		var cam = Obj("Main Camera");
		// This is where SmoothFollow places it: 10 behind the bird on z, at the bird's height,
		// since its height offset is 0.
		cam.transform.position = new Vector3(0, 3, -10);
		// Camera.main is a plain static field here, so it is set before any script reads it.
		Camera.main = cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>().target = bird.transform;
		var c = cam.transform;

		// GUI layers are children of the camera, so they move and turn with it.
		gui._guiTopLevel = Obj("gui", c);
		var top = gui._guiTopLevel.transform;
		gui._fadeFlag = Quad("fadeFlag", c);
		gui._backingFlag = Quad("backingFlag", c, true);
		vignette._vignette = Quad("vignette", c);
		gui._pipeCounterGeom = Obj("pipeCounter", top);
		core._tmpCounter = Text("counter", gui._pipeCounterGeom.transform);
		gui._tapGraphic = Quad("tapGraphic", top);
		// One object serves as the item button for both guiController and premiumController.
		gui._itemButton = premium._itemButton = Quad("itemButton", top, true);
		gui._muteGui = FlipButton("mute", top, out gui._buttonTriggerAvol, out gui._buttonTriggerBvol);
		gui._pauseInfoGui = FlipButton("pauseInfo", top, out gui._buttonTriggerAinfoPause, out gui._buttonTriggerBinfoPause);

		scoreboard._leaderboardBacking = Quad("leaderboardBacking", top);
		scoreboard._topScoreBacking = Quad("topScoreBacking", top, true);
		scoreboard._trophyIcon = Quad("trophyIcon", top);
		scoreboard._gamesIconA = Quad("gameCenterIcon", top, true);
		scoreboard._gamesIconB = Quad("playGamesIcon", top, true);
		scoreboard._topScoreTextBundle = Obj("topScoreText", top).transform;
		scoreboard._highScoreTextTop = Text("topScore", scoreboard._topScoreTextBundle, .1f);
		scoreboard._highScoreTextBottom = Text("topName", scoreboard._topScoreTextBundle, -.1f);
		scoreboard._leaderboardParent = Obj("leaderboard", top).transform;
		// Prefabs are built with no parent and then taken out of the scene; scoreboardController
		// instances them under _leaderboardParent as needed.
		scoreboard._leaderboardSepPrefab = Prefab(Quad("leaderboardSep", null));
		scoreboard._leaderboardNamePrefab = Prefab(Text("leaderboardName", null));
		scoreboard._leaderboardScorePrefab = Prefab(Text("leaderboardScore", null));
		// Shader.Find gives a new named shader each call; these are placeholders like the
		// textures.
		scoreboard._textSortShader = Shader.Find("textSort");
		scoreboard._transparentDepthShader = Shader.Find("transparentDepth");

		interstitial._topTransform = Obj("interstitial", c).transform;
		var it = interstitial._topTransform;
		interstitial._guiBacking = Quad("interstitialBacking", it);
		interstitial._topGraphic = Quad("interstitialImage", it, true);
		interstitial._buttonA = Quad("interstitialButton", it, true);
		interstitial._buttonClose = Quad("interstitialClose", it, true);
		interstitial._buttonText = Text("interstitialButtonText", it);
		interstitial._topText = Text("interstitialTopText", it);
		interstitial._bottomText = Text("interstitialBottomText", it);
		interstitial._inputAreaA = Quad("inputAreaA", it);
		interstitial._inputAreaB = Quad("inputAreaB", it);
		interstitial._rgbaShader_d1 = Shader.Find("rgba_d1");
		interstitial._rgbaShader_d2 = Shader.Find("rgba_d2");
		interstitial._tmpAdGraphic = new Texture2D(1, 1);
		interstitial._tmpAwardGraphic = new Texture2D(1, 1);

		store._topTransform = Obj("store", c).transform;
		var st = store._topTransform;
		store._storeBacking = Quad("storeBacking", st);
		store._closeButtonBacking = Quad("storeClose", st, true);
		store._closeButton = Quad("storeCloseIcon", st);
		store._itemA = Quad("storeItemA", st, true);
		store._itemB = Quad("storeItemB", st, true);
		store._itemAFrame = Quad("storeItemAFrame", store._itemA.transform);
		store._itemBFrame = Quad("storeItemBFrame", store._itemB.transform);

		// the pipe prefab: upper and lower pipes about the gap, a trigger across it, the bridge below
		var pipe = Obj("pipe");
		var pc = pipe.AddComponent<pipeController>();
		pc.pipeSet = Obj("pipeSet", pipe.transform);
		// The upper box spans local y 0 to 50 and the lower −50 to 0, each about its own object's
		// origin. The gap's edges are therefore where the two objects sit, the heights Screen
		// prints.
		pc.pipeUpper = Box("pipeUpper", pc.pipeSet.transform, new Vector3(0, 25, 0), new Vector3(3, 50, 3));
		pc.pipeLower = Box("pipeLower", pc.pipeSet.transform, new Vector3(0, -25, 0), new Vector3(3, 50, 3));
		var trigger = Obj("pipeTrigger", pc.pipeSet.transform);
		var tc = trigger.AddComponent<Collider>();
		tc.isTrigger = true;
		// A thin slab 10 wide, 100 tall and 0.2 deep across the gap: a solid box passing through
		// it on z makes Simulate send OnTriggerEnter up both objects' parent chains.
		tc.size = new Vector3(10, 100, .2f);
		// This points into the prefab's own tree, so Instantiate remaps it to each copy's root.
		trigger.AddComponent<pipeTriggerController>().parentObject = pipe;
		pc.pipeBridget = Obj("pipeBridge", pipe.transform);
		var br = pc.pipeBridget.transform;
		// The chained assignments set each named field and the array in one step; Instantiate
		// remaps both the fields and the array entries to the copy's objects.
		pc.fadeObjects = new[] { pc.pipeUpper, pc.pipeLower, pc.bridgeDeck = Quad("bridgeDeck", br), pc.pipeBase = Quad("pipeBase", br),
			pc.railingLeft = Quad("railingLeft", br), pc.railingRight = Quad("railingRight", br), pc.pipePlatform = Quad("pipePlatform", br), pc.groundPlane = Quad("groundPlane", br) };
		pc.transparentShaderSort = Shader.Find("transparentSort");
		pc.transparentShaderSolid = Shader.Find("transparentSolid");
		// Prefab runs after every child is attached, so the whole pipe tree leaves the scene
		// together.
		layout._pipePrefab = Prefab(pipe);
		layout._pipesParent = Obj("pipes");

		dressing._setDressingPrefab = Prefab(Quad("scenery", null));
		dressing._setDressingParent = Obj("setDressing");

		// The sky is a root object with its own script, outside the camera's GUI.
		Quad("sky", null).AddComponent<skyController>();

		var sounds = Obj("audio").transform;
		// Each source is named for its sound, and the name appears in the printed sound lines.
		audio._gameMusic = Obj("gameMusic", sounds).AddComponent<AudioSource>();
		audio._startSound = Obj("startSound", sounds).AddComponent<AudioSource>();
		audio._coinSound = Obj("coinSound", sounds).AddComponent<AudioSource>();
		audio._newPersonalBestSound = Obj("newPersonalBestSound", sounds).AddComponent<AudioSource>();
		audio._worldRecordSound = Obj("worldRecordSound", sounds).AddComponent<AudioSource>();
		audio._positiveFailSound = Obj("positiveFailSound", sounds).AddComponent<AudioSource>();
		audio._failSound = Obj("failSound", sounds).AddComponent<AudioSource>();
	}
}
