/*
 * Lets any script play the scene's sounds without holding a reference: Awake copies the seven
 * inspector fields into statics, and each static method plays or stops one source or sets the
 * listener's volume. Every instance's Awake overwrites the statics, and a call made before any
 * Awake meets a null source and throws.
 */
using UnityEngine;

public class audioController : MonoBehaviour
{
	public AudioSource _gameMusic;
	public AudioSource _startSound;
	public AudioSource _coinSound;
	public AudioSource _newPersonalBestSound;
	public AudioSource _worldRecordSound;
	public AudioSource _positiveFailSound;
	public AudioSource _failSound;
	
	public static AudioSource gameMusic;
	public static AudioSource startSound;
	public static AudioSource coinSound;
	public static AudioSource newPersonalBestSound;
	public static AudioSource worldRecordSound;
	public static AudioSource positiveFailSound;
	public static AudioSource failSound;
	
	void Awake(){
		gameMusic = _gameMusic;
		startSound = _startSound;
		coinSound = _coinSound;
		newPersonalBestSound = _newPersonalBestSound;
		worldRecordSound = _worldRecordSound;
		positiveFailSound = _positiveFailSound;
		failSound = _failSound;
	}
	
	public static void playGameMusic(){
		gameMusic.Play();
	}
	
	public static void stopGameMusic(){
		gameMusic.Stop();
	}
	
	public static void startGameSound(){
		startSound.Play();
	}
	
	//a new run: the fail sounds stop
	public static void reset(){
		failSound.Stop();
		positiveFailSound.Stop();
	}
	
	public static void coin(){
		coinSound.Play();
	}
	
	public static void newPersonalBest(){
		newPersonalBestSound.Play();
	}
	
	public static void worldRecord(){
		worldRecordSound.Play();
	}
	
	public static void playPositiveFail(){
		positiveFailSound.Play();
	}
	
	public static void playerFailed(){
		failSound.Play();
	}
	
	/// <summary>
	/// AudioListener.volume scales every source at once, music and effects alike.
	/// </summary>
	public static void setVolume(float volume){
		AudioListener.volume = volume;
	}
}
