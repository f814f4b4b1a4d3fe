/*
 * Handles the UI buttons for the menu and play scenes. Each button plays a click sound if an
 * AudioSource is present. Pause toggles Time.timeScale between zero and the value saved when
 * pausing. The instructions, ad prompt and rate prompt are timed popups: flags keep more than one
 * from opening at a time, and each hides itself after five seconds or on a second tap. The
 * remaining buttons load scenes or forward to Singleton.Instance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuControllerScript : MonoBehaviour {
	public AudioClip uiSound1;
	AudioSource audiox;

	float timeScale;
	bool paused;
	public GameObject pauseCover;

	public GameObject instructionsText;
	public GameObject levelText;

	bool infoShowing;

	bool unlocksShowing;
	public GameObject unlocksTextTemp;

	public GameObject adText;
	bool adTextShowing;

	bool rateTextShowing;
	public GameObject rateText;

	// Use this for initialization
	void Start () {
		// A scene entered while timeScale is 0 starts in the paused state, so the next pause tap
		// resumes it.
		timeScale = Time.timeScale;
		if (Mathf.Approximately (timeScale, 0.0f)) {
			paused = true;
		} else {
			paused = false;
		}

		audiox = GetComponent<AudioSource> ();

		// The level label is set only after the first play; on a first launch the instructions are
		// shown instead.
		if ((levelText) && PlayerPrefs.GetInt("FirstPlay", 0) != 0) {
			levelText.GetComponent<Text> ().text = "Level " + PlayerPrefs.GetInt ("Level", 1).ToString ();
		}

		// The flag is saved at once, so the instructions open automatically on one launch only.
		if (PlayerPrefs.GetInt ("FirstPlay", 0) == 0) {
			instructionsText.SetActive (true);
			PlayerPrefs.SetInt ("FirstPlay", 1);
			PlayerPrefs.Save ();
		}
	}

	public void LoadPlay() {
		SceneManager.LoadScene ("Play");
	}

	public void LoadStartMenu() {
		SceneManager.LoadScene ("StartMenu");
	}

	public void OnPlayClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		LoadPlay ();
	}

	public void OnPauseClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		// Resuming restores the scale captured at pause time, such as 0.1 if the game was paused
		// on an end screen.
		if (paused) {
			Time.timeScale = timeScale;
			paused = false;
			if (pauseCover != null) {
				pauseCover.SetActive (false);
			}
		} else {
			timeScale = Time.timeScale;
			Time.timeScale = 0.0f;
			paused = true;
			if (pauseCover != null) {
				pauseCover.SetActive (true);
			}
		}
	}

	public void OnStopClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		// timeScale persists across scene loads, so it is reset to 1 before leaving a paused or
		// slowed game.
		Time.timeScale = 1;
		SceneManager.LoadScene ("StartMenu");
	}

	public void OnRestartClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		Time.timeScale = 1;
		SceneManager.LoadScene ("Play");
	}

	public void OnInformationClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		// Opens only when no popup is showing; tapping again while it shows hides it early.
		if ((instructionsText != null) && !infoShowing && !adTextShowing && !rateTextShowing) {
			StartCoroutine (ShowInfo ());
		} else if ((instructionsText != null) && infoShowing) {
			instructionsText.SetActive (false);
			infoShowing = false;
		}
	}

	IEnumerator ShowInfo() {
		infoShowing = true;
		instructionsText.SetActive (true);
		yield return new WaitForSeconds (5.0f);
		instructionsText.SetActive (false);
		infoShowing = false;
	}

	public void OnUnlocksClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		// Unlike the other popups, this one toggles purely on tap, without a timer or any check on
		// the other popups.
		if (!unlocksShowing) {
			unlocksShowing = true;
			unlocksTextTemp.SetActive (true);
		} else if (unlocksShowing) {
			unlocksTextTemp.SetActive (false);
			unlocksShowing = false;
		}
	}

	public void OnAskAdClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		// Same exclusion rule as the instructions popup.
		if ((adText != null) && !adTextShowing && !infoShowing && !rateTextShowing) {
			StartCoroutine (AskAd ());
		} else if ((adText != null) && adTextShowing) {
			adText.SetActive (false);
			adTextShowing = false;
		}
	}

	IEnumerator AskAd() {
		adTextShowing = true;
		adText.SetActive (true);
		yield return new WaitForSeconds (5.0f);
		adText.SetActive (false);
		adTextShowing = false;
	}

	public void OnShowRewardedAdClick() {
		if(audiox != null){
			audiox.PlayOneShot (uiSound1);
		}
		// Every Singleton.Instance action is skipped when no instance exists, so these buttons do
		// nothing in that case.
		if (Singleton.Instance != null) {
			StartCoroutine (Singleton.Instance.ShowRewardedAd());
		}
	}

	public void OnAskRateClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		if ((rateText != null) && !adTextShowing && !infoShowing && !rateTextShowing) {
			StartCoroutine (AskRate ());
		} else if ((rateText != null) && rateTextShowing) {
			rateText.SetActive (false);
			rateTextShowing = false;
		}
	}

	IEnumerator AskRate() {
		rateTextShowing = true;
		rateText.SetActive (true);
		yield return new WaitForSeconds (5.0f);
		rateText.SetActive (false);
		rateTextShowing = false;
	}

	public void OnRateClick() {
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.examplestudio.Cubed");
	}

	public void OnToggleMusicClick () {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		if (Singleton.Instance != null) {
			Singleton.Instance.ToggleMusic ();
		}
	}

	public void OnShopClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		if (Singleton.Instance != null) {
			Singleton.Instance.OpenShop ();
		}
	}

	public void OnLeaderboardsClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		if (Singleton.Instance != null) {
			Singleton.Instance.GetComponent<LeaderboardManager> ().ShowLeaderboard ();
		}
	}

	public void OnAchievementsClick() {
		if (audiox != null) {
			audiox.PlayOneShot (uiSound1);
		}
		if (Singleton.Instance != null) {
			Singleton.Instance.GetComponent<LeaderboardManager> ().ShowAchievements ();
		}
	}
}
