using UnityEngine;

/// <summary>
/// Sits on the Singleton object and passes scores, gems and achievements to the game service.
/// </summary>
public class LeaderboardManager : MonoBehaviour {

	public void PostScore(long score) {
		Social.ReportScore (score, GPGSIds.leaderboard_top_scores, (bool success) => {
			Debug.Log ("Score posted: " + success);
		});
	}

	public void PostGems(int gems) {
		Social.ReportScore (gems, GPGSIds.leaderboard_most_gems, (bool success) => {
			Debug.Log ("Gems posted: " + success);
		});
	}

	public void PostAchievement(string id, double progress) {
		Social.ReportProgress (id, progress, (bool success) => {
			Debug.Log ("Achievement " + id + " posted: " + success);
		});
	}

	public void ShowLeaderboard() {
		Social.ShowLeaderboardUI ();
	}

	public void ShowAchievements() {
		Social.ShowAchievementsUI ();
	}
}
