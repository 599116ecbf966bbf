/*
 * Counts down RescueTime only while a layer 8 object is inside the trigger, by enabling Update on
 * entry and disabling it on exit. Time left carries across visits, and Rescued is set once it
 * reaches zero.
 */
using UnityEngine;

public class RescueSite : MonoBehaviour {

	public float RescueTime;

	[HideInInspector]
	public bool Rescued = false;
	
	private float timeLeft;

	// Use this for initialization
	private void Start () {
	
		timeLeft = RescueTime;
		
		enabled = false;
	}
	
	private void OnTriggerEnter(Collider other){
		
		if (other.gameObject.layer == 8 && timeLeft > 0.0f)
		{
			enabled = true;
		}
	}
	private void OnTriggerExit(Collider other){
		
		if (other.gameObject.layer == 8) {
			enabled = false;
		}
	}
	private void Update () {
		
		timeLeft -= Time.deltaTime;
		
		if(timeLeft <= 0.0f){
			Rescued = true;
			enabled = false;
		}
	}
	
	
}
