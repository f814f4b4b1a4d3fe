using UnityEngine;

public class CompanionCollisionScript : MonoBehaviour {

	public GameObject obstacleParticleSystem;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Pushes this body away from obstacle particles, the way the emitter faces and its particles
	/// fly.
	/// </summary>
	void OnParticleCollision(GameObject other) {
		if (other == obstacleParticleSystem) {
			Vector3 collVelocity = other.GetComponent<ParticleSystem> ().transform.forward;
			// Force scales with the emitter's current start speed, so it grows as the level speeds
			// up.
			Vector3 forceToAdd = collVelocity * other.GetComponent<ParticleSystem>().startSpeed/5;
			GetComponent<Rigidbody> ().AddForce (forceToAdd);
		}
	}
}
