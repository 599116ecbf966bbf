using UnityEngine;

public class SonicBoom : MonoBehaviour {
	private AudioSource sonicBoom;
	private bool Match1 = true;
	
	// Use this for initialization
	private void Start () {
	   sonicBoom=transform.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	private void FixedUpdate () {
	// The gap between 320 and 330 stops repeated booms when speed hovers near the threshold.
	if (Level.ActiveLevel.ActiveAircraft.Velocita>330.0f) {
			// Match1 starts true so no boom plays unless speed first drops below 320.
			if(Match1==false){
				Match1=true;
			sonicBoom.Play();}}
	else if (Level.ActiveLevel.ActiveAircraft.Velocita<320.0f){
		Match1=false;}
	}
}
