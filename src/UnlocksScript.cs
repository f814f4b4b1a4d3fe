/*
 * On scene start, reads the saved Points total and reports it to the leaderboard through Singleton
 * when one exists. It then enables rewards by thresholds that are checked independently, so 2000
 * points unlocks all three rewards and posts both achievements.
 */
using UnityEngine;

public class UnlocksScript : MonoBehaviour {

	public GameObject timeControlSlider;
	public Material obstacleMaterial;
	public GameObject chicken;
	public GameObject particleDragEffect;

	// Use this for initialization
	void Start () {

		int points = PlayerPrefs.GetInt ("Points", 0);

		// post total points to leaderboard
		if (Singleton.Instance != null) {
			Singleton.Instance.PostGems (points);
		}

		if (points >= 200) { 
			UnlockChickenFriend();

			if (Singleton.Instance != null) {
				Singleton.Instance.PostAchievement ("ACHIEVEMENT_ID_CHICKEN_FRIEND", 100); 
			}
		}
		if (points >= 1000) { 
			UnlockTimeControl();
			if (Singleton.Instance != null) {
				Singleton.Instance.PostAchievement ("ACHIEVEMENT_ID_TIME_CONTROL", 100);
			}
		}
		if (points >= 2000) { UnlockRandomCubeColors(); }

		if (particleDragEffect != null) {

			// Particles scale as points/100, capped at 1000: 250 points gives 2, and anything from
			// 100000 up gives 1000. The max-particles achievement is posted only once points
			// exceed 100000.
			if (Singleton.Instance != null && points > 100000) { 
				Singleton.Instance.PostAchievement ("ACHIEVEMENT_ID_MAX_PARTICLES", 100); 
			}

			particleDragEffect.GetComponent<ParticleSystem> ().maxParticles = Mathf.Min(points/100, 1000);
			var em = particleDragEffect.GetComponent<ParticleSystem> ().emission;
			em.rate = new ParticleSystem.MinMaxCurve(Mathf.Min(points/100, 1000));

		}

	}

	void UnlockChickenFriend() {
		if (chicken != null) {
			chicken.SetActive (true);
		}
	}

	void UnlockTimeControl() {
		if (timeControlSlider != null) {
			timeControlSlider.SetActive (true);
		}
	}

	void UnlockRandomCubeColors() {
		if (obstacleMaterial != null) {
			// Changes the shared material asset, so every object using it shows the new random
			// color.
			obstacleMaterial.color = new Color (Random.value, Random.value, Random.value);
		}
	}


	// Update is called once per frame
	void Update () {
		
	}
}
