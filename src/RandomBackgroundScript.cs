/*
 * At start, picks a random material from possibleBackgrounds as the scene skybox.
 */
using UnityEngine;

public class RandomBackgroundScript : MonoBehaviour
{
	public Material[] possibleBackgrounds;
	
	
	void Start()
	{
		// With a single material the skybox is left unchanged.
		if (possibleBackgrounds.Length > 1)
			RenderSettings.skybox = possibleBackgrounds[Random.Range(0, possibleBackgrounds.Length)];
	}

	void Update()
	{
	
	}
}
