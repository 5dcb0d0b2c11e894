/*
 * Wraps Unity's Social API. LoadSocial starts authentication, a successful login loads
 * achievements, and that callback then reports "Achievement01" as complete. ReportScore and
 * ShowLeaderBoard work independently, and every callback only logs its outcome.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;


public sealed class GameCenter {
	private static System.Action<bool> dx;
	
	public static void LoadSocial() {
        Social.localUser.Authenticate( ProcessAuthentication );
	}
	
	static void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			
			// Request loaded achievements, and register a callback for processing them
			Social.LoadAchievements (ProcessLoadedAchievements);
		}
		else
			Debug.Log ("Failed to authenticate");
	}

	
	static void ProcessLoadedAchievements (IAchievement[] achievements) {
	        	if (achievements.Length == 0)
	            		Debug.Log ("Error: no achievements found");
	        	else
	            		Debug.Log ("Got " + achievements.Length + " achievements");
	            	
	            	// This runs after the if/else whatever the achievement count, so the report is
	            	// sent even when no achievements were loaded.
	            	Social.ReportProgress ("Achievement01", 100.0, result => {
			        if (result)
			            Debug.Log ("Successfully reported achievement progress");
			        else
			            Debug.Log ("Failed to report achievement");
	    			});
	}
	
	public static void ShowLeaderBoard() {
		Social.ShowLeaderboardUI();
	}
	
	public static void ReportScore(){
		// BestDistance is cast to int, which drops the fraction, so 123.9 becomes 123 before it is
		// sent to the "longest_walk_id" leaderboard.
		Social.ReportScore((int)DataController.instance.BestDistance,"longest_walk_id",HighScoreCheck);
	}

	static void HighScoreCheck(bool result){
		if(result){
			Debug.Log("score submission successful");
		}
		else{
			Debug.Log("score submission failed");
		}
	}
}
