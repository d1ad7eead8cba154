/*
 * Flips an object about its local Y axis between 0 degrees (side 0) and 180 degrees (side 1).
 * showSide snaps to the target, or, when asked to animate and no flip is running, records a start
 * time so Update eases the turn over 0.3 seconds.
 */
using UnityEngine;

public class flipButtonController : MonoBehaviour
{
	int currentSide; //0 = left, 1 = right
	int newSide;
	float animationStartTime;
	bool isAnimating;
	
	float animationDuration = .3f;
	float animationTime;
	
	void Awake(){
		currentSide = 0;
	}
	
	void Update(){

		if (isAnimating) {
			manageAnimation();
		}
	}
	
	public void showSide(int sideToShow, bool animate){
		newSide = sideToShow;
		
		//determine animation state
		if (animate && !isAnimating) {
			animationStartTime = Time.timeSinceLevelLoad;
			isAnimating = true;
		} else {
			setAnimationState(1.0f);
			currentSide = newSide;
		}
	}

	public void setAnimationState(float t){
		//0 = left 180 = right
		float rotationY;
		if (this.newSide == 1) {
			
			rotationY = Mathf.Lerp(0, 180, t);
		} else {
			rotationY = Mathf.Lerp(180, 0, t);
		}

		Quaternion currRot = this.transform.localRotation;
		currRot.eulerAngles = new Vector3(0, rotationY, 0);
		this.transform.localRotation = currRot;
	}
	
	public void manageAnimation(){
		// SmoothStep clamps its input, so animationTime reaches exactly 1 after animationDuration
		// and ends the flip.
		animationTime = Mathf.Clamp01(Mathf.SmoothStep(0, 1, (Time.timeSinceLevelLoad - animationStartTime) / animationDuration));
		
		setAnimationState(animationTime);
		
		//check for completion
		if(animationTime >= 1){
			isAnimating = false;
			currentSide = newSide;
		}
	}
	
}
