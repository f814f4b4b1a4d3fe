using UnityEngine;

public class OutOfBoundsScript : MonoBehaviour {
	/// <summary>
	/// maxDistance and origoObject are not read here, only the height is checked.
	/// </summary>
	public float maxDistance;
	public GameObject playerObject;
	public GameObject origoObject;
	public GameObject gameManager;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("CheckOutOfBounds", 0, 0.2f);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void CheckOutOfBounds() {
		if (playerObject.transform.position.y < -2.0f) {
			// Falling below y -2 ends the game; it is checked 5 times a second and resent until
			// GameOver runs.
			gameManager.GetComponent<GameLogicScript>().SendMessage ("OnOutOfBounds", true);
		}
	}
}
