/*
 * Keeps one object alive across scene loads that schedules and shows Unity Ads, rewards finished
 * rewarded videos with points, and forwards leaderboard calls to a LeaderboardManager on the same
 * object. Awake claims the static instance and initializes ads. Start begins a repeating timer
 * that only raises timeToShowAd, and ShowAd consumes that flag, so interstitials appear at most
 * once per interval. A finished rewarded video updates the saved Points, then DoIncrementPoints
 * animates the on-screen counter using the oldPoints and newPoints fields set just before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Singleton : MonoBehaviour {

	static Singleton _instance;

    public static Singleton Instance {
        get {
            return _instance;
        }
    }

    public float minTimeBetweenAds;
    public bool timeToShowAd = false;
    public string gameId = "YOUR_UNITY_ADS_GAME_ID";
    int oldPoints = 0;
    int newPoints = 0;

	float soundVolume = .2f, musicVolume = .2f;

    AudioSource audiox;

    public AudioClip pointsIncSound;
    public GameObject pointsText;

    /// <summary>
    /// A second copy, such as one in a reloaded scene, destroys itself so the first instance and
    /// its audio keep running.
    /// </summary>
    void Awake() {
        if (_instance != null && _instance != this) {
			Destroy (gameObject);
		} else {
			_instance = this;
            DontDestroyOnLoad(gameObject);
		}
	

        if (Advertisement.isSupported) {
            Advertisement.Initialize(gameId, false);
        }
	}


	void Start() {

        audiox = GetComponent<AudioSource>();

        // Runs NewAd at once and then every minTimeBetweenAds seconds, so the first interstitial
        // is allowed right away.
        InvokeRepeating("NewAd", 0, minTimeBetweenAds);
	}

	public void ToggleMusic() {
		print (musicVolume);
		if (audiox.isPlaying) {
			audiox.Stop ();
		} else {
			audiox.Play ();
		}

    }

	public void OpenShop() {
		SceneManager.LoadScene ("Shop");
	}


    void Update() {
    

    }

    void NewAd() {
        timeToShowAd = true;
    }


	public IEnumerator ShowAd() {

        yield return new WaitForSeconds(0);

        // Showing clears the flag, so later calls do nothing until the next NewAd tick.
        if (Advertisement.isInitialized && Advertisement.IsReady() && timeToShowAd) {
            Advertisement.Show();
            timeToShowAd = false;
        }

	}

	public IEnumerator ShowRewardedAd() {

        yield return new WaitForSeconds(0);

		string zone = "rewardedVideo";
		ShowOptions options = new ShowOptions();
		options.resultCallback = RewardedAdCallback;

        if (Advertisement.isInitialized && Advertisement.IsReady(zone)) {
			Debug.Log ("Showing rewarded ad");
            Advertisement.Show(zone, options);
            timeToShowAd = false;
        }
    }

	void RewardedAdCallback(ShowResult result) {
		
		switch (result) {
		case ShowResult.Finished:
			Debug.Log ("Ad Finished. Rewarding player...");

			// Reads the saved total fresh and keeps both totals in fields, which DoIncrementPoints
			// reads when it starts.
			oldPoints = PlayerPrefs.GetInt ("Points", 0);
			newPoints = oldPoints + 40;
			PlayerPrefs.SetInt ("Points", newPoints);
			PlayerPrefs.Save ();

			StartCoroutine ("DoIncrementPoints");
			break;
		case ShowResult.Skipped:
			Debug.Log ("Ad Skipped");
			break;
		case ShowResult.Failed:
			Debug.Log ("Ad failed");
			break;
		}

	}

	IEnumerator DoIncrementPoints() {
		pointsText = GameObject.Find ("PointsText");
		int currPoints = oldPoints;

		float scoreDiff = (newPoints - oldPoints);

		GameObject pointsAddedText = GameObject.Find ("AddPointsText");

		if (pointsAddedText != null) {
			pointsAddedText.GetComponent<Text> ().text = "+" + scoreDiff;
		}

		if (pointsAddedText != null) {
			pointsAddedText.GetComponent<Text> ().enabled = true;
		}

		// Counts up one per step with a pause of 1/scoreDiff seconds; for the 40-point reward that
		// is 40 steps of 0.025 s, about one second in all.
		for (int i = 0; i < scoreDiff; i++) {
			
			if (pointsText != null) {
				pointsText.GetComponent<Text> ().text = (currPoints + 1) + "";
			}

			if (audiox != null) {
				audiox.PlayOneShot (pointsIncSound);
			}

			yield return StartCoroutine(WaitForRealTime(1f / scoreDiff));
			currPoints++;
		}
			if (pointsAddedText != null) {
				pointsAddedText.GetComponent<Text> ().enabled = false;
			}

	}

	/// <summary>
	/// Measures realtimeSinceStartup rather than scaled time, so the count-up keeps its pace when
	/// Time.timeScale is changed or zero.
	/// </summary>
	IEnumerator WaitForRealTime(float delay)
	{
		while (true)
		{
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}

	public void PostScore(long score) {
		GetComponent<LeaderboardManager>().PostScore(score);

	}

	public void PostGems(int points) {
		GetComponent<LeaderboardManager>().PostGems(points);

	}

	public void ShowLeaderboard() {
		GetComponent<LeaderboardManager>().ShowLeaderboard();
	}

	public void PostAchievement(string id, double progress) {
		GetComponent<LeaderboardManager>().PostAchievement(id, progress);
	}

	public void ShowTopScores() {
		ShowLeaderboard ();
	}

}
