using UnityEngine;

public class Orbit : MonoBehaviour {

	public float degreesPerSecond = 10;

	// Update is called once per frame
	void Update () {
		// Rotates about the world origin. Scaling by deltaTime makes the speed follow
		// Time.timeScale.
		transform.RotateAround(Vector3.zero, Vector3.up, degreesPerSecond * Time.deltaTime);
	}
}
