using UnityEngine;
	
public class ColorChange : MonoBehaviour {

	SpriteRenderer		spriterenderer;
	uint[]				colors;
	Color				currColor;
	
	// Use this for initialization
	void Start ()
	{
		spriterenderer = GetComponent<SpriteRenderer>();
		
		colors = new uint[4];
		colors[0] = 0xFFFFFFFF;
		colors[1] = 0x32C4B8FF;
		colors[2] = 0xFF4E94FF;
		colors[3] = 0xF74646FF;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
