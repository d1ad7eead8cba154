/*
 * Puts a full-view overlay in front of the camera that flashes on a hit and fades. setup sizes it
 * at guiController.vignetteDepth and hides it. set_hit_feedback sets an opacity and starts a timed
 * fade, and Update lowers it linearly to zero over fadeDuration.
 */
using UnityEngine;

public class vignetteController : MonoBehaviour
{
	public GameObject _vignette;
	public static GameObject vignette;
	
	public static float fadeDuration = .5f;
	public static float fadeStartTime;
	public static float fadeStartOpacity;
	public static bool fadeActive;
	
	void Awake(){
		vignette = _vignette;
		fadeActive = false;
	}
	
	void Update(){
		if(fadeActive) manageFade();
	}
	
	//sizes the vignette to fill the view at its depth, as guiController sizes its layers
	public static void setup(){
		// Height of the view at that depth: with fieldOfView 60 it is 2·d·tan 30° ≈ 1.155·d, and
		// the width is that times 1080/1920, ≈ 0.65·d.
		float vignetteHeight = 2*guiController.vignetteDepth*Mathf.Tan(Camera.main.fieldOfView*0.5f*Mathf.Deg2Rad);
		float vignetteWidth = vignetteHeight*Camera.main.aspect;
		
		vignette.transform.localPosition = new Vector3(0, 0, guiController.vignetteDepth);
		vignette.transform.localScale = new Vector3(vignetteWidth, vignetteHeight, 1);
		setOpacity(0);
	}
	
	//flash at this opacity, then fade out
	public static void set_hit_feedback(float opacity){
		fadeStartOpacity = opacity;
		fadeStartTime = Time.timeSinceLevelLoad;
		fadeActive = true;
		setOpacity(opacity);
	}
	
	public static void manageFade(){
		float t = (Time.timeSinceLevelLoad - fadeStartTime) / fadeDuration;
		setOpacity(Mathf.Lerp(fadeStartOpacity, 0, t));
		// Lerp clamps t, so opacity has already reached exactly 0 on the frame the fade switches
		// off.
		if(t >= 1) fadeActive = false;
	}
	
	public static void setOpacity(float opacity){
		Color col = vignette.renderer.material.color;
		col.a = opacity;
		vignette.renderer.material.color = col;
	}
}
