/*
 * MonoBehaviour whose Start and Update both have empty bodies.
 */
using UnityEngine;

public class ObstacleMovementScript : MonoBehaviour
{
	
	
	void Start ()
	{
	}
	
	void Update ()
	{
		
	}
}
