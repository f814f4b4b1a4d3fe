using UnityEngine;

public class EmitRandomItem : MonoBehaviour
{
	public GameObject[] objectPool;
	public float itemSpeed;
	public float itemLifeDuration;
	public float maxZoffset;
	public float spawnTimeInterval;
	public float startDelay;
	
	// Use this for initialization
	void Start () {		
		// Check if any item added
		if (objectPool.Length > 0) {
			// Spawning is only scheduled for a non-empty pool, because EmitItem indexes into it.
			InvokeRepeating("EmitItem", startDelay, spawnTimeInterval);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void EmitItem() {
		// Integer Random.Range excludes the upper bound, so any index from 0 to Length-1 can be
		// picked.
		GameObject	item = Instantiate(objectPool[Random.Range(0, objectPool.Length)]);
		item.transform.position = transform.position; // set same position as spawner
		item.transform.rotation = Quaternion.identity;
	}
}
