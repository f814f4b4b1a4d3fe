using UnityEngine;

public class PSScoreIncrementScript : MonoBehaviour {
	public GameObject gameManager;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Every particle that touches this object sends one AddScore to the game logic.
	/// </summary>
	void OnParticleCollision (GameObject other) {
		gameManager.GetComponent<GameLogicScript> ().SendMessage ("AddScore", 1);
	}
}
