using UnityEngine;

/// <summary>
/// Shakes the camera for a short time on a hit, then puts it back where it was.
/// </summary>
public class ShakeCamera : MonoBehaviour {
	public float shakeDuration = 0.3f;
	public float shakeAmount = 0.2f;

	float shakeTimeLeft;
	Vector3 originalPos;

	public void StartShake() {
		// A hit during a shake lengthens it but keeps the first resting place.
		if (shakeTimeLeft <= 0) {
			originalPos = transform.position;
		}
		shakeTimeLeft = shakeDuration;
	}

	void Update () {
		if (shakeTimeLeft > 0) {
			shakeTimeLeft -= Time.deltaTime;
			if (shakeTimeLeft > 0) {
				transform.position = originalPos + Random.insideUnitSphere * shakeAmount;
			} else {
				transform.position = originalPos;
			}
		}
	}
}
