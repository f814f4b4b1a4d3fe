/*
 * Reacts to particle hits on the player. Obstacle particles shake the main camera, play a hit
 * sound through the game manager's AudioSource and push this Rigidbody. Diamond particles add one
 * diamond to GameLogicScript and play a pickup sound.
 */
using UnityEngine;

public class OnCollisionScript : MonoBehaviour {
	public GameObject gameManager;
	AudioSource audiox;
	public AudioClip obstacleHitSound;
	public GameObject obstacleParticleSystem;

	public AudioClip diamondPickupSound;
	public GameObject diamondParticleSystem;

	Rigidbody rb;
	// Use this for initialization
	void Start () {
		rb = GetComponent<Rigidbody> ();

		if (gameManager != null) {
			audiox = gameManager.GetComponent<AudioSource> ();
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnParticleCollision(GameObject other) {
		if (other == obstacleParticleSystem) {

			//Shake
			Camera.main.GetComponent<ShakeCamera>().StartShake();

			//Handle Sound
			audiox.PlayOneShot(obstacleHitSound);

			Vector3 collVelocity = other.GetComponent<ParticleSystem> ().transform.forward;
			// The push follows the emitter's forward direction with strength startSpeed / 5; a
			// start speed of 10 gives a force of 2.
			Vector3 forceToAdd = collVelocity * other.GetComponent<ParticleSystem>().startSpeed/5;
			rb.AddForce (forceToAdd);
		}
		else if (other == diamondParticleSystem) {
			gameManager.GetComponent<GameLogicScript> ().AddDiamond (1);
			audiox.PlayOneShot (diamondPickupSound);
		}
	}
}
