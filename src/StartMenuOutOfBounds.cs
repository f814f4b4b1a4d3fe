/*
 * Records each object's starting position and rotation. Then, once a second and starting
 * immediately, it puts back any object whose renderer is not visible. The arrays are filled in the
 * same order as gameObjects, so index i pairs each object with its own saved pose.
 */
using UnityEngine;

public class StartMenuOutOfBounds : MonoBehaviour
{
	public GameObject[]		gameObjects;
	private Vector3[]		startPositions;
	private Quaternion[]	startRotations;
	
	
	void Start ()
	{
		startPositions = new Vector3[gameObjects.Length];
		startRotations = new Quaternion[gameObjects.Length];
		int i = 0;
		foreach (GameObject go in gameObjects)
		{
			startPositions[i] = go.transform.position;
			startRotations[i] = go.transform.rotation;
			i++;
		}
		
		InvokeRepeating("CheckOutOfBounds", 0, 1);
	}
	
	void Update ()
	{
	}
	
	private void CheckOutOfBounds()
	{
		int i = 0;
		foreach (GameObject go in gameObjects)
		{
			if (!go.GetComponent<Renderer>().isVisible)
			{
				go.transform.position = startPositions[i];
				go.transform.rotation = startRotations[i];
			}
			i++;
		}
	}
}
