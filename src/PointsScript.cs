/*
 * Shows the saved point total in every assigned text and scales a particle effect with it. Both
 * the particle cap and the emission rate are points / 100, capped at 1000; 2550 points gives 25.
 * Start resets timeScale, which persists from a slowed scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class PointsScript : MonoBehaviour {
	public GameObject[] texts;
	public GameObject particleDragEffect;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1;
		Invoke ("UpdatePoints", 0);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void UpdatePoints() {
		int points = PlayerPrefs.GetInt ("Points");

		foreach (GameObject go in texts) {
			go.GetComponent<Text> ().text = points.ToString ();
		}
		 
		if (particleDragEffect != null) {
			particleDragEffect.GetComponent<ParticleSystem> ().maxParticles = Mathf.Min (points / 100, 1000);
			ParticleSystem.EmissionModule em = particleDragEffect.GetComponent<ParticleSystem> ().emission;
			em.rate = new ParticleSystem.MinMaxCurve (Mathf.Min (points / 100, 1000));
		}
	}
}
