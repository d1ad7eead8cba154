using UnityEngine;
using SimpleJSON;

public class dataController : MonoBehaviour
{
	/// <summary>
	/// Raw JSON of the last good score download, cached in PlayerPrefs and reparsed in Awake when
	/// scoreDataSet is 1.
	/// </summary>
	public static string scoreData;
	public static string apiEndpoint = "http://www.scores.example/f3d?f=getQuickStats";
	
	//Properties
	public static int[] highScoreValues = new int[0];
	public static string[] highScoreNames = new string[0];
	
	public static int highestScore;
	public static int lowestLeaderboardScore;
	
	//Connection
	public static WWW dataConnection;
	public static WWW scoreSubmitConnection;
	
	//Variables
	public static bool checkScoreData;
	public static bool checkSubmissionData;
	public static System.Action<bool, string> scoreSubmitCB;
	
	void Awake(){
		checkScoreData = false;
		// -1 means no scores loaded; coreController skips record checks while either value is -1.
		highestScore = -1;
		lowestLeaderboardScore = -1;
	
		//load in the old score data
		scoreData = PlayerPrefs.GetString("scoreData");

		if (PlayerPrefs.GetInt("scoreDataSet") == 1) {
			processHighScoreData();
		}
	}
	
	void Update()
	{
		//fetching score data
		if(checkScoreData && dataConnection.isDone){
			checkScoreData = false;
			processScoreData();
		}
		
		//submitting score data
		if (checkSubmissionData && scoreSubmitConnection.isDone) {
			checkSubmissionData = false;
			processSubmissionData();
		}
	}
	
	////////////////////
	///FETCH HIGH SCORES
	////////////////////
	public static void fetchHighScores(){
		// A new fetch replaces the connection, so an earlier pending response is never processed.
		dataConnection = new WWW(apiEndpoint);
		checkScoreData = true;
	}
	
	public static void processScoreData(){
		//decode JSON
		var json = JSON.Parse(dataConnection.text);
		if(json == null){
			print("There was a fatal error downloading high scores");
		} else {
			//our score data downloaded
			string response = json["error"].Value;
			// Success is an error field reading "null". Any other value counts as a problem and
			// keeps the old scores.
			if(response != "null"){
				print("There was a problem downloading high scores!");
				print (response);
			} else {
				scoreData = dataConnection.text;
				processHighScoreData();
			}
		}
	}
	
	/// <summary>
	/// Entries are [score, name] pairs taken as sorted high to low: the first gives highestScore,
	/// the last lowestLeaderboardScore. An empty list leaves both unchanged.
	/// </summary>
	public static void processHighScoreData() {
		var json = JSON.Parse(scoreData);
		//get the score data
		var results = json["data"].AsArray;
		int resultCount = 0;
		foreach( var item in results ) {
			resultCount ++;
		}
		
		//make high scores
		highScoreValues = new int[resultCount];
		highScoreNames = new string[resultCount];
		
		var resultIter = 0;
		foreach (JSONNode item in results) {
			var scoreValue = item[0].Value;
			
			highScoreValues[resultIter] = UnityScript.Lang.UnityBuiltins.parseInt(scoreValue);
			highScoreNames[resultIter] = item[1].Value;
			
			//the lowest leaderboard score is the last in the list
			lowestLeaderboardScore = highScoreValues[resultIter];
			resultIter += 1;
		}
		
		//the first one is the highest score
		if (resultCount > 0) {
			highestScore = highScoreValues[0];
		}
		
		//save the score data to player prefs
		PlayerPrefs.SetString("scoreData", scoreData);
		PlayerPrefs.SetInt("scoreDataSet", 1);
	}
	
	////////////////////
	///SUBMIT HIGH SCORE
	////////////////////
	public static void submitHighScore(int pipeNum, string name, string email, string secret, System.Action<bool, string> completionHandler){
		//build out our URL string!
		var urlBase = "https://scores.example/f3d?f=submitHighScore";
		urlBase += "&keySecret=" + secret;
		urlBase += "&pNum=" + pipeNum;
		urlBase += "&name=" + WWW.EscapeURL(name) + "&";
		urlBase += "email=" + WWW.EscapeURL(email);
		
		urlBase += "&gd=" + coreController.gameDuration;
		
		//store the delegate
		scoreSubmitCB = completionHandler;
		scoreSubmitConnection = new WWW(urlBase);
		checkSubmissionData = true;
	}
	
	public static void processSubmissionData(){
		//decode JSON
		var json = JSON.Parse(scoreSubmitConnection.text);
		if(json == null){
			print("There was a fatal error submitting high score");
			scoreSubmitCB(false, scoreSubmitConnection.text);
		} else {
			//this json has a success value or message value
			string error = json["error"].Value;
			string msg = json["msg"].Value;
			
			if(error != "null"){
				
				print("There was an error reported");
				scoreSubmitCB(false, msg);
				
			} else {
				//it was a success
				if (msg == "success") {
					//fire off the delegate
					scoreSubmitCB(true, "success");
					
					//update the current set of highscores
					fetchHighScores();
				} else {
					scoreSubmitCB(false, msg);
				}

			}

		}
	}
}
