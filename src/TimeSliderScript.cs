using UnityEngine;

public class TimeSliderScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
        // Time.timeScale carries over between scenes, so it is reset to normal here.
        Time.timeScale = 1.0f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnSliderChange(float value) {
        // A slider value of 0.5 gives normal speed. A value of 0 pauses scaled time.
        float newValue = value * 2;

        Time.timeScale = newValue;
    }
}
