using UnityEngine;

public class SonicBoom : MonoBehaviour {
	private AudioSource sonicBoom;
	private bool supersonic = true;
	
	// Use this for initialization
	private void Start () {
	   sonicBoom=transform.GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	private void FixedUpdate () {
	// The gap between 320 and 330 stops repeated booms when speed hovers near the threshold.
	if (Level.ActiveLevel.ActiveAircraft.Velocita>330.0f) {
			// supersonic starts true so no boom plays unless speed first drops below 320.
			if(supersonic==false){
				supersonic=true;
			sonicBoom.Play();}}
	else if (Level.ActiveLevel.ActiveAircraft.Velocita<320.0f){
		supersonic=false;}
	}
}
