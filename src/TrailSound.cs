/*
 * Ties a looping sound to a particle system's emission. When emission turns on, the clip starts
 * looping. When emission turns off, a coroutine waits for the playback to end, stops the source,
 * and picks a new pitch.
 */
using UnityEngine;
using System.Collections;

public class TrailSound : MonoBehaviour {

	AudioSource			source;
	ParticleSystem		activator;
	public AudioClip	sound;
	bool				activated = false;

	void				Start () {
		activator = GetComponent<ParticleSystem>();
		source = GetComponent<AudioSource>();

		source.clip = sound;
		source.loop = true;
	} 

	void				Update () {
		// The activated flag stops Play from restarting on every frame while emission stays on.
		if (activator.emission.enabled && !(activated)) {
			source.loop = true;
			source.Play();
			activated = true;
		} else if (!(activator.emission.enabled) && activated && source.loop) {
			// The sound ends with its current pass, and one wait is started for it.
			source.loop = false;
			StartCoroutine(WaitSoundStopped());
		}
		
	}

	IEnumerator			WaitSoundStopped() {
		while (source.isPlaying) {
			yield return new WaitForSeconds (0.2f);
		}
		source.Stop();
		// The new pitch, between 0.5 and 1.5, applies from the next Play.
		source.pitch = Random.Range (0.5f, 1.5f);
		activated = false;
	}
}
