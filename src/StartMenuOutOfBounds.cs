using UnityEngine;

public class StartMenuOutOfBounds : MonoBehaviour
{
	public GameObject[]		gameObjects;
	private Transform[]		startTransforms;
	private Quaternion[]	startRotations;
	
	
	void Start ()
	{
		startTransforms = new Transform[gameObjects.Length];
		int i = 0;
		foreach (GameObject go in gameObjects)
		{
			startTransforms[i] = go.transform;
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
				go.transform.position = startTransforms[i].position;
				go.transform.rotation = startTransforms[i].rotation;
			}
			i++;
		}
	}
}
