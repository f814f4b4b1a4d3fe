/*
 * Polls every half second until ads are initialized and ready, then shows one ad with roughly an
 * 80% chance.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class ShowAdOnStart : MonoBehaviour {

	public string			gameId;
	public bool				enableTestMode;
	
	IEnumerator				Start () {
	
		while (!Advertisement.isInitialized ||!Advertisement.IsReady()) {
			yield return new WaitForSeconds(0.5f);
		}
		
		if (Random.value > 0.2f) {
			Advertisement.Show();
		}	
	}
}
