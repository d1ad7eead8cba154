/*
 * Flies the bird. While characterActive is set, each Update adds gravity to the vertical speed,
 * sets the forward speed from the pipes passed and moves the bird. Dropping to −groundOffset or
 * any collision calls fail, which stops the bird and tells coreController. All state is static, so
 * other scripts drive the bird through tap, reset, initiate and pause calls. characterPos is
 * refreshed every Update, whether the bird moves or not.
 */
using UnityEngine;

public class characterController : MonoBehaviour
{
	public static bool characterActive;
	public static Vector3 characterPos;
	public static Transform character;
	public static Vector3 startPosition;
	public static Vector3 velocity;
	
	void Awake(){
		character = transform;
		startPosition = transform.position;
		characterPos = startPosition;
		characterActive = false;
		velocity = Vector3.zero;
	}
	
	void Update(){
		if(characterActive){
			//fall under gravity, fly forward faster as more pipes are passed
			velocity.y += coreController.gravity * Time.deltaTime;
			// Lerp clamps its t, so numPassed 0 gives range.x, 50 gives halfway and 100 or more
			// gives range.y.
			velocity.z = Mathf.Lerp(coreController.forwardVelocityRange.x, coreController.forwardVelocityRange.y, coreController.numPassed * .01f);
			character.position += velocity * Time.deltaTime;
			
			//hit the ground
			if(character.position.y <= -coreController.groundOffset){
				fail();
			}
		}
		characterPos = character.position;
	}
	
	//touching a pipe
	void OnCollisionEnter(Collision collision){
		fail();
	}
	
	public static void fail(){
		characterActive = false;
		coreController.playerFailed();
	}
	
	public static void resetCharacter(){
		characterActive = false;
		velocity = Vector3.zero;
		character.position = startPosition;
		characterPos = startPosition;
	}
	
	public static void initiateCharacter(){
		velocity = Vector3.zero;
		characterActive = true;
	}
	
	public static void tap(){
		// The vertical speed is set rather than added to, so a flap lifts the bird the same
		// whatever its fall speed was.
		velocity.y = coreController.upwardsVelocity;
	}
	
	public static void pauseCharacter(){
		characterActive = false;
	}
	
	public static void unPauseCharacter(){
		characterActive = true;
	}
}
