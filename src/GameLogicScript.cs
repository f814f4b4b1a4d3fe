/*
 * Runs one level of play. Awake reads the saved level and reseeds both particle emitters with it,
 * so a given level always starts from the same seed. Start resets state and schedules three
 * repeating timers: Beat ticks the countdown, SpeedingUp raises difficulty every five seconds, and
 * UpdateScore recomputes score and progress five times a second. Update calls GameWon once the
 * level time runs out, while other objects call OnOutOfBounds, AddDiamond and AddScore. Either
 * ending slows time, stores the highscore and accumulated points in PlayerPrefs, reports to
 * Singleton.Instance and counts the points display up in real time.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

[RequireComponent (typeof (AudioSource))]
public class GameLogicScript : MonoBehaviour {
	public GameObject cam;
	VignetteAndChromaticAberration vaca;

	public int score;
	public SaveData saveData;

	public GameObject[] scoreTexts;
	public GameObject[] gameOverScoreTexts;
	public int currLevel;
	float timePlayed;
	float timeWin;

	public GameObject progressSlider;
	Slider progSlider;

	public GameObject levelText;
	bool playing;
	bool starting;
	bool countingDown;

	float origStartSpeed;
	float speedUp;

	public GameObject obstacleEmitter;
	public GameObject diamondEmitter;

	public GameObject playPanel;
	public GameObject gameOverPanel;
	public GameObject gameOverText;
	bool notGameOver;
	bool notGameWon;
	bool doIncrementPoints;
	int oldsavedPoints;
	int currPoints;
	int newPoints;
	public GameObject[] pointsTexts;

	int diamondsPicked;
	int bonusScore;
	float diamondEmissionRate;
	float totalScore;
	float scoreMultiplier;

	AudioSource audiox;
	public AudioClip startCountSound;
	public AudioClip pointSound;
	public AudioClip gameoverSound;
	public AudioClip gameWonSound;
	public AudioClip diamondSound;
	public AudioClip highscoreSound;


	void Awake () {
		// Defaults to level 1 when nothing is saved; only GameWon writes a higher value back.
		currLevel = PlayerPrefs.GetInt ("Level", 1);

		obstacleEmitter.GetComponent<ParticleSystem> ().Stop ();
		// The emitter is stopped first because Unity does not allow changing the random seed of a
		// playing particle system.
		obstacleEmitter.GetComponent<ParticleSystem> ().randomSeed = (uint)currLevel;
		// Simulating zero time with restart resets the system, so the new seed applies from the
		// first particle once Play runs.
		obstacleEmitter.GetComponent<ParticleSystem> ().Simulate (0, true, true);
		obstacleEmitter.GetComponent<ParticleSystem> ().Play ();

		diamondEmitter.GetComponent<ParticleSystem> ().Stop ();
		diamondEmitter.GetComponent<ParticleSystem> ().randomSeed = (uint)currLevel;
		diamondEmitter.GetComponent<ParticleSystem> ().Simulate (0, true, true);
		diamondEmitter.GetComponent<ParticleSystem> ().Play ();
	}
	void Start () {
		vaca = cam.GetComponent<VignetteAndChromaticAberration> ();
		vaca.intensity = 1;

		progSlider = progressSlider.GetComponent<Slider> ();
		timePlayed = 0;

		// Level length in seconds, counted from Start and including the 3 s countdown: level 1
		// lasts 20 s and level 3 lasts 30 s.
		timeWin = 15 + (currLevel*5);

		// Time.timeScale persists across scene loads, and both end screens leave it at 0.1, so it
		// must be restored here.
		Time.timeScale = 1;
		playing = true;
		score = 0;

		// Base speed that SpeedingUp adds to, so increases are additive rather than compounding on
		// the current speed.
		origStartSpeed = obstacleEmitter.GetComponent<ParticleSystem> ().startSpeed;
		speedUp = 0;

		levelText.GetComponent<Text> ().text = "LEVEL " + currLevel;

		audiox = GetComponent<AudioSource> ();

		totalScore = 0;
		diamondEmissionRate = 2;
		scoreMultiplier = 1;

		starting = true;
		countingDown = true;

		notGameOver = true;
		notGameWon = true;

		// Ticks once a second for the countdown sound; Beat cancels it when the countdown ends.
		InvokeRepeating ("Beat", 1, 1);

		// First call at 5 s, then every 5 s for as long as the component runs.
		InvokeRepeating ("SpeedingUp", 5, 5);

		InvokeRepeating ("UpdateScore", 0.2f, 0.2f);
	}

	void Beat() {
		if (audiox != null) {
			audiox.PlayOneShot (startCountSound);
		}
		// Beat first fires at 1 s, so it plays ticks at about 1, 2 and 3 s before cancelling
		// itself.
		if (Time.timeSinceLevelLoad >= 3) {
			countingDown = false;
			CancelInvoke ("Beat");
		}
	}

	void SpeedingUp() {
		if (audiox != null) {
			audiox.PlayOneShot (pointSound);
		}
		// After n calls speed is the base plus 0.2n, diamond rate is 2 + 0.5n and the multiplier
		// is 1 + 0.05n; at 20 s (four calls) that is +0.8, 4 per second and 1.2.
		speedUp += 0.20f;
		diamondEmissionRate += 0.5f;
		scoreMultiplier += 0.05f;

		obstacleEmitter.GetComponent<ParticleSystem> ().startSpeed = origStartSpeed + speedUp;

		ParticleSystem ps = diamondEmitter.GetComponent<ParticleSystem> ();
		// Diamonds use the obstacle emitter's base speed, so both streams move at the same pace.
		ps.startSpeed = origStartSpeed + speedUp;
		ParticleSystem.EmissionModule emission = ps.emission;
		emission.rate = new ParticleSystem.MinMaxCurve(diamondEmissionRate);
	}

	void UpdateScore() {
		if (playing) {
			// Score stays at 0 during the 3 s countdown.
			if (Time.timeSinceLevelLoad < 3) {
				score = 0;
			} else {
				// Fraction from 0 at the end of the countdown to 1 at timeWin; on level 1 (timeWin
				// 20), 11.5 s gives (8.5 / 17) = 0.5.
				progSlider.value = ((Time.timeSinceLevelLoad-3) / (timeWin-3));
				// Seconds survived plus 2 per diamond, times the multiplier, plus what AddScore
				// gave; 10 s and 3 diamonds at 1.1 gives 17.
				score = (int)(scoreMultiplier * ((Time.timeSinceLevelLoad-3)+(diamondsPicked*2))) + bonusScore;
			}

			if (scoreTexts.Length > 0) {
				UpdateScoreUI ();
			}
		}
	}

	void Update() {
		if (playing) {
			// Accumulates scaled time, so the 0.1 timeScale of an end screen would slow it, but
			// playing is already false by then.
			timePlayed+=(Time.deltaTime);

			if (starting) {
				// Fades the vignette from 1 to 0 at 1 unit per second, so the intro effect lasts
				// about one second.
				vaca.intensity = Mathf.MoveTowards (vaca.intensity, 0, (1.0f*Time.deltaTime));
				if (Mathf.Approximately (vaca.intensity, 0)) {
					vaca.enabled = false;
					starting = false;
				}
			}

			// The notGameOver check keeps a player who has already fallen out from also winning.
			if (timePlayed > timeWin) {
				if (notGameOver) {
					GameWon ();
				}
			}
		}
	}

	void UpdateScoreUI() {
		foreach (GameObject go in scoreTexts) {
			go.GetComponent<Text> ().text = score.ToString();
		}
	}

	void OnOutOfBounds() {
		// Falling out after the level is won does not also trigger a loss.
		if (notGameWon) {
			GameOver ();
		}
	}

	void GameWon() {
		if (notGameWon) {
			if (audiox != null) {
				audiox.PlayOneShot (gameWonSound);
			}
			playing = false;
			// Slows the game to a tenth of normal speed instead of pausing it; the points count-up
			// uses real time, so it is not slowed.
			Time.timeScale = 0.1f;

			playPanel.SetActive (false);
			gameOverPanel.SetActive (true);
			gameOverText.GetComponent<Text> ().text = "LEVEL " + currLevel + " COMPLETE";
			notGameWon = false;
			vaca.enabled = true;
			vaca.intensity = 0.2f;

			bool bNewHighScore = false;
			oldsavedPoints = PlayerPrefs.GetInt ("Points");
			int newHighScore = PlayerPrefs.GetInt ("Highscore", 0);
			// The highscore changes only when it is strictly beaten; a tie keeps the old value and
			// no "NEW!" label.
			if (newHighScore < score) {
				bNewHighScore = true;
				PlayerPrefs.SetInt ("Highscore", score);
				newHighScore = score;

				if (audiox != null) {
					audiox.PlayOneShot (highscoreSound);
				}
			}
			// Points accumulate across every run, won or lost, under the key that PointsScript
			// displays.
			newPoints = oldsavedPoints + score;
			PlayerPrefs.SetInt ("Points", newPoints);
			if (Singleton.Instance != null) {
				Singleton.Instance.PostScore (score);
			}
			if (Singleton.Instance != null) {
				if (score > 100) {
					Singleton.Instance.PostAchievement ("ACHIEVEMENT_ID_PLACEHOLDER", 100);
				}
			}
			// Only a win advances the saved level; GameOver leaves it unchanged, so the same level
			// is replayed.
			currLevel++;
			PlayerPrefs.SetInt ("Level", currLevel);
			PlayerPrefs.Save ();

			// Element 0 shows this run's score and element 1 the highscore, so the array needs at
			// least two entries.
			gameOverScoreTexts [0].GetComponent<Text> ().text = score.ToString ();
			if (bNewHighScore) {
				gameOverScoreTexts [1].GetComponent<Text> ().text = newHighScore.ToString () + " NEW!";
			} else {
				gameOverScoreTexts [1].GetComponent<Text> ().text = newHighScore.ToString ();
			}

			foreach (GameObject go in pointsTexts) {
				go.GetComponent<Text> ().text = oldsavedPoints.ToString ();
			}
			// The display starts at the old total and DoIncrementPoints counts it up to newPoints.
			currPoints = oldsavedPoints;
			StartCoroutine ("DoIncrementPoints");

			if (Singleton.Instance != null) {
				StartCoroutine (Singleton.Instance.ShowAd ());
			}
		}
	}

	/// <summary>
	/// Mirrors GameWon except that it keeps the level number and leaves the game-over text
	/// unchanged.
	/// </summary>
	void GameOver() {
		if (notGameOver) {
			if (audiox != null) {
				audiox.PlayOneShot (gameoverSound);
			}
			playing = false;
			Time.timeScale = 0.1f;

			playPanel.SetActive (false);
			gameOverPanel.SetActive (true);

			vaca.enabled = true;
			vaca.intensity = 0.2f;

			notGameOver = false;

			bool bNewHighScore = false;
			oldsavedPoints = PlayerPrefs.GetInt ("Points");
			int newHighScore = PlayerPrefs.GetInt ("Highscore", 0);
			if (newHighScore < score) {
				bNewHighScore = true;
				PlayerPrefs.SetInt ("Highscore", score);
				newHighScore = score;

				if (audiox != null) {
					audiox.PlayOneShot (highscoreSound);
				}
			}
			newPoints = oldsavedPoints + score;
			PlayerPrefs.SetInt ("Points", newPoints);
			PlayerPrefs.Save ();
			if (Singleton.Instance != null) {
				Singleton.Instance.PostScore (score);
			}
			if (Singleton.Instance != null) {
				if (score > 100) {
					Singleton.Instance.PostAchievement ("ACHIEVEMENT_ID_PLACEHOLDER", 100);
				}
			}

			gameOverScoreTexts [0].GetComponent<Text> ().text = score.ToString ();
			if (bNewHighScore) {
				gameOverScoreTexts [1].GetComponent<Text> ().text = newHighScore.ToString () + " NEW!";
			} else {
				gameOverScoreTexts [1].GetComponent<Text> ().text = newHighScore.ToString ();
			}

			foreach (GameObject go in pointsTexts) {
				go.GetComponent<Text> ().text = oldsavedPoints.ToString ();
			}
			currPoints = oldsavedPoints;
			StartCoroutine ("DoIncrementPoints");

			if (Singleton.Instance != null) {
				StartCoroutine (Singleton.Instance.ShowAd ());
			}
		}
	}

	void FinishGame() {
	}

	/// <summary>
	/// Waits one real second, then shows one extra point per step, spread over two seconds in
	/// total: 40 points gives 40 steps of 0.05 s each. With a score of 0 the loop does not run.
	/// </summary>
	IEnumerator DoIncrementPoints() {
		yield return StartCoroutine (WaitForRealTime (1.0f));

		float scoreDiff = newPoints - oldsavedPoints;

		for (int i = 0; i < scoreDiff; i++) {
			foreach (GameObject go in pointsTexts) {
				go.GetComponent<Text> ().text = (currPoints + 1).ToString();
			}

			if (audiox != null) {
				audiox.PlayOneShot (diamondSound);
			}

			yield return StartCoroutine (WaitForRealTime (2.0f/scoreDiff));
			currPoints++;
		}
	}

	/// <summary>
	/// Measures real time since startup, so the delay is unaffected by Time.timeScale; yielding 0
	/// resumes next frame, and the outer loop exits after one pass.
	/// </summary>
	IEnumerator WaitForRealTime(float delay) {
		while (true) {
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < pauseEndTime)
			{
				yield return 0;
			}
			break;
		}
	}

	/// <summary>
	/// Called by OnCollisionScript for each diamond particle hit; the diamond counts toward the
	/// score on the next UpdateScore tick.
	/// </summary>
	public void AddDiamond(int amount) {
		this.diamondsPicked += amount;
	}

	/// <summary>
	/// Reached by name through SendMessage. Adding to bonusScore as well as score keeps these
	/// points when UpdateScore next recomputes the score from scratch.
	/// </summary>
	void AddScore(int points) {
		bonusScore += points;
		score += points;
	}
}
