using GooglePlayGames;
using UnityEngine;


public class GPGS : MonoBehaviour {
	public string honorId;
	public string arenaWinsId;
	public string storyWinsId;
	public string OnedayTournamentId;
	public string WeeklyTournamentId;
	void Start() {
		// The instance is set in Start, so getInstance returns null until this component's Start
		// has run.
		_instance = this;
            LogIn ();
	}
	//singleton pattern for Google play game services
	static GPGS _instance;
	public static GPGS getInstance() {
		return _instance;
	}

	//function checks the log-in status of the player
	public void LogIn()
	{

		PlayGamesPlatform.DebugLogEnabled = true;
		// Activate makes PlayGamesPlatform the Social.Active, which the casts in OnShowLeaderBoard
		// and OnLogOut depend on.
		PlayGamesPlatform.Activate();
		Social.localUser.Authenticate((bool success) => {
			if (success)
			{
				Debug.Log ("Login Sucess");
			}
			else
			{
				Debug.Log ("Login failed");
			}
		});
	}

	//Show Leader borad
	public void OnShowLeaderBoard(){
		UnityEngine.Debug.Log ("I am in leader board");
		((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(); ;
	}
	//update the leader board
	public void OnAddScoreToLeaderBorad(int honor , string id)
	{
		// Scores reported while signed out are dropped without any log.
		if (Social.localUser.authenticated) {
			Social.ReportScore (honor, id, (bool success) => {

				if (success) {
					Debug.Log ("Update Score Success");

				}
				else {
					Debug.Log ("Update Score Fail");

				}
			});

		}
	}

	//logout the user
	public void OnLogOut()
	{
		((PlayGamesPlatform)Social.Active).SignOut();

	}

}
