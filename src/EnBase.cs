using UnityEngine;

/// <summary>
/// Base of the enemy stations: the aircraft (layer 8) inside the station's trigger is acquired.
/// </summary>
public class EnBase : MonoBehaviour {
	public int Ammo = 10;

	[HideInInspector]
	public bool Acquired = false;

	void OnTriggerEnter(Collider other) {
		if (other.gameObject.layer == 8)
			Acquired = true;
	}

	void OnTriggerExit(Collider other) {
		if (other.gameObject.layer == 8)
			Acquired = false;
	}
}
