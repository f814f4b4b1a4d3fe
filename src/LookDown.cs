using UnityEngine;

public class LookDown : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Holds the rotation straight down every frame, so parent rotation never tilts it.
		transform.eulerAngles = new Vector3 (90, 0, 0);
	}
}
