using UnityEngine;

public class fps : MonoBehaviour {
	private float updateInterval = 0.5f;
	private float accum = 0;
	private float frames = 0;
	private float timeleft;
	
	// Initialization
	void  Start() {
		if (!GetComponent<GUIText>()) {
			print ("FramesPerSecond needs a GUIText component!");
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;  
	}
	
	// Update every frame
	void Update() {
		timeleft -= Time.deltaTime;
		// Sums the instant frame rates. With timeScale 1, 30 frames of 1/60 s give 1800 / 30 = 60
		// shown.
		accum += Time.timeScale/Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display no fractional digits (f0 format)
			GetComponent<GUIText>().text = "" + (accum/frames).ToString("f0");
			timeleft = updateInterval;
			accum = 0.0F;
			frames = 0;
		}
	}
}
