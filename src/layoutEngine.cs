/*
 * Keeps a fixed ring of pipe objects spaced along x and recycles them as play moves on.
 * randomizeLayout builds the pool on first use through setupPipes, then lays out every pipe in
 * order from x = 25. replaceFirstPipe moves the oldest pipe to the far end of the row, and
 * ignoreNextPipe adjusts the upcoming pair. lastPipe indexes the oldest pipe in the ring and
 * lastPipeDepth holds the x of the furthest one; all these calls share both.
 */
using System;
using UnityEngine;

[System.Serializable]

public class layoutEngine : MonoBehaviour{
	public GameObject _pipePrefab;
	public GameObject _pipesParent;

	[NonSerialized]
	public static int numPipesToBuild = 8;
	[NonSerialized]
	public static float distanceBetweenPipes = 25;
	/// <summary>
	/// Gap ranges as (min, max); the starter range uses larger values for early play.
	/// </summary>
	[NonSerialized]
	public static Vector2 pipeGapVarianceNormal = new Vector2(2,7);
	[NonSerialized]
	public static Vector2 pipeGapVarianceStarter = new Vector2(3.5f,10);
	[NonSerialized]
	public static GameObject pipePrefab;
	[NonSerialized]
	public static Vector2 pipeHeightVariance = new Vector2(0,10);
	[NonSerialized]
	public static pipeController[] pipeControllers = new pipeController[0];
	[NonSerialized]
	public static bool setup;
	[NonSerialized]
	public static GameObject pipesParent;
	[NonSerialized]
	public static int lastPipe;
	[NonSerialized]
	public static float lastPipeDepth;
	[NonSerialized]
	public static bool firstPipePassed;

	public virtual void Awake (){
		pipePrefab = _pipePrefab;
		pipesParent = _pipesParent;
		setup = false;
		pipeControllers = new pipeController[0];
		lastPipe = 0;
	}

	public virtual void Update (){
	}

	/// <summary>
	/// Creates the pipe objects only once, guarded by setup, which Awake clears along with the
	/// array. Calling it again would grow the array with more pipes.
	/// </summary>
	public static void setupPipes (){
		for(int index = 0; index < numPipesToBuild; ++index)
		{
			GameObject pipeObject = (GameObject) UnityEngine.Object.Instantiate(pipePrefab, new Vector3(0,0,0), Quaternion.identity);
			pipeController controller = (pipeController) pipeObject.GetComponent(typeof(pipeController));
			pipeObject.gameObject.name = "pipe_" + index;
			Array.Resize<pipeController>(ref pipeControllers, pipeControllers.Length + 1);
			pipeControllers[pipeControllers.Length - 1] = controller;
			pipeObject.transform.parent = pipesParent.transform;
		}
		setup = true;
	}

	public static void randomizeLayout (){
		if (!setup) {
			setupPipes();
		}
		// Resetting lastPipeDepth first places the default 8 pipes at 25, 50 … 200.
		lastPipe = 0;
		lastPipeDepth = 0;
		firstPipePassed = false;
		foreach (pipeController controller in pipeControllers)
		{
			randomizePlacement(controller,false);
		}
	}

	public static void randomizePlacement (pipeController controller,bool fadeIn){
		// Each pipe goes one spacing past the furthest one, so recycling extends the row without
		// overlap.
		float xLoc = lastPipeDepth + distanceBetweenPipes;
		float randomGap;
		// The starter gap applies only while the best is under 10 and the current run is at 10 or
		// fewer; otherwise the normal range is used. Scaling the bounds by 100 and the result by
		// 0.01 leaves the float range unchanged.
		if (coreController.numPassedBest >= 10) {
			randomGap = UnityEngine.Random.Range(pipeGapVarianceNormal[0] * 100,pipeGapVarianceNormal[1] * 100) * 0.01f;
		} else if (coreController.numPassed <= 10) {
			randomGap = UnityEngine.Random.Range(pipeGapVarianceStarter[0] * 100,pipeGapVarianceStarter[1] * 100) * 0.01f;
		} else {
			randomGap = UnityEngine.Random.Range(pipeGapVarianceNormal[0] * 100,pipeGapVarianceNormal[1] * 100) * 0.01f;
		}
		float randomHeight = UnityEngine.Random.Range(pipeHeightVariance[0] * 100,pipeHeightVariance[1] * 100) * 0.01f;
		controller.placePipe(xLoc,randomHeight,randomGap,fadeIn,controller.gameObject.name);
		lastPipeDepth = xLoc;
	}

	public static void replaceFirstPipe (){
		// The first call only sets the flag. Each later call recycles the pipe at lastPipe with a
		// fade-in and advances the index, wrapping from the last pipe back to 0.
		if (!firstPipePassed) {
			firstPipePassed = true;
		} else {
			pipeController controller = pipeControllers[lastPipe];
			randomizePlacement(controller,true);
			lastPipe++;
			if (lastPipe > pipeControllers.Length - 1) {
				lastPipe = 0;
			}
		}
	}

	public static void ignoreNextPipe (){
		pipeController controller1 = null;
		pipeController controller2 = null;
		// Once the first pipe is passed, the pair starts one after lastPipe and wraps: with 8
		// pipes, lastPipe 7 gives indexes 0 and 1, and lastPipe 6 gives 7 and 0. The first pipe of
		// the pair is ignored and its geometry sets the size of the second.
		if (firstPipePassed) {
			if (lastPipe + 1 > pipeControllers.Length - 1) {
				controller1 = pipeControllers[0];
			} else {
				controller1 = pipeControllers[lastPipe + 1];
			}
			if (lastPipe + 2 > pipeControllers.Length - 1) {
				controller2 = pipeControllers[lastPipe + 2 - pipeControllers.Length];
			} else {
				controller2 = pipeControllers[lastPipe + 2];
			}
		} else {
			controller1 = pipeControllers[lastPipe];
			controller2 = pipeControllers[lastPipe + 1];
		}
		controller1.ignore();
		Vector3 pipeMath = controller1.getPipeMath();
		controller2.adjustPipeSize(pipeMath);
	}
}
