/*
 * Loads every asset in a Resources folder, instantiates each one and lays them out in a row under
 * a single parent, then lets the player page through them. Start places item n at x = n ×
 * distanceBetweenItems. StepLeft and StepRight change highlightedIndex and run Move, which slides
 * the parent to x = -index × distanceBetweenItems so that the highlighted item ends up at the
 * origin. Update turns the highlighted item by one degree per frame. The moving flag blocks any
 * new step until the current slide has finished.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopManager : MonoBehaviour
{
	private bool		debugging = false;
	public string		folderName;
	public float 		distanceBetweenItems;
	
	private UnityEngine.Object[]	loadedObjects;
	private List<GameObject> 	instantiatedObjects;
	private GameObject	instantiatedObjectsParent;
	
	private int			maxIndex;
	private int			highlightedIndex;
	
	private bool		moving;
	private		Vector3			targetPosition;
	public		float			smoothTime = 0.3F;
	private		Vector3			velocity = Vector3.zero;
	
	
	void Start ()
	{
		try {
			instantiatedObjects = new List<GameObject>();
			loadedObjects = Resources.LoadAll(folderName);
			if (debugging){
				foreach (UnityEngine.Object element in loadedObjects) {
					Debug.Log(element.name);
				}
			}
			
			instantiatedObjectsParent = new GameObject("ItemsHolder");
			
			foreach (UnityEngine.Object element in loadedObjects) {
				GameObject itemObj = Instantiate(element) as GameObject;
				itemObj.transform.SetParent(instantiatedObjectsParent.transform);
				// Count is read before Add, so it equals this item's index. For example, the third
				// item with spacing 2 goes to x = 4.
				itemObj.transform.position = new Vector3(instantiatedObjects.Count * distanceBetweenItems, 0, 0);
				instantiatedObjects.Add(itemObj);
			}
			
			maxIndex = instantiatedObjects.Count;
			highlightedIndex = 0;
		}
		catch (Exception ex) {
			Debug.Log(ex.StackTrace);
			Debug.Log ("ShopManager | Something went wrong loading resources in: "  + folderName);
		}
	}
	
	
	void Update ()
	{	
		// Skips the index lookup when nothing was loaded.
		if (instantiatedObjects.Count == 0) {
			return;
		}
		GameObject currentHighlitedItem = instantiatedObjects[highlightedIndex];
		
		currentHighlitedItem.transform.eulerAngles += Vector3.up;
	}
	
	
	public void StepLeft()
	{
		// The moving check stops a second coroutine from competing for velocity and the parent's
		// position.
		if (!moving && highlightedIndex > 0) {
			highlightedIndex--;
			StartCoroutine (Move ());
		}
	}
	
	
	public void StepRight()
	{
		if (!moving && highlightedIndex < instantiatedObjects.Count - 1)
        {
            highlightedIndex++;
            StartCoroutine(Move());
        }
	}
	
	
	private IEnumerator Move()
	{
		moving = true;
		targetPosition = new Vector3 (-highlightedIndex*distanceBetweenItems, 0, 0);
		// The loop ends only once SmoothDamp brings x close enough for Mathf.Approximately. Each
		// step waits at least 0.01 s.
		while (!Mathf.Approximately(instantiatedObjectsParent.transform.position.x, targetPosition.x)) {
			instantiatedObjectsParent.transform.position = Vector3.SmoothDamp(instantiatedObjectsParent.transform.position, targetPosition, ref velocity, smoothTime);
			yield return new WaitForSeconds(0.01f);
		}
		moving = false;		
	}
	
	public GameObject GetHighlightedItem()
	{
		return instantiatedObjects [highlightedIndex];
	}
	
}
