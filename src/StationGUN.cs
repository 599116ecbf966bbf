/*
 * Enemy station that counts 0.4 seconds while Acquired and then starts Launch. Launch waits
 * LaunchDelay, spends one Ammo, spawns Weapons/WeaponResourceName aimed ahead of the player
 * aircraft and launches its Bullet. The firing flag stops Update from starting another launch
 * during the wait, and an empty magazine clears Acquired and disables the station.
 */
using UnityEngine;
using System.Collections;

public class StationGUN : EnBase {
	public float LaunchDelay = 1f;
	public string WeaponResourceName = string.Empty;
	
	private bool firing = false;
	private float timeLeft = 0.4f;
	
	void Update() {
		if (!firing) {
			if (Acquired) {
				timeLeft -= Time.deltaTime;
				if (timeLeft < 0f) {
					StartCoroutine(Launch());
				}
			} else {
				Acquired = false;
				timeLeft = 0.4f;
			}
		}
	}
	
	private IEnumerator Launch() {
		if (Ammo == 0) {
			Acquired = false;
			enabled = false;
			yield break;
		}
		firing = true;
		yield return new WaitForSeconds(LaunchDelay);
		Ammo -= 1;
        float distance = (Level.ActiveLevel.ActiveAircraftGo.transform.position - transform.position).magnitude;
        // Aims at the aircraft plus its forward vector times distance/1500*Velocita, e.g. 3000
        // units at Velocita 200 leads by 400.
        float estTime = distance / 1500f *  Level.ActiveLevel.ActiveAircraft.Velocita;
        GameObject missile = (GameObject) Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)),
                                                      transform.position, 
                                                      Quaternion.LookRotation((Level.ActiveLevel.ActiveAircraftGo.transform.position + Level.ActiveLevel.ActiveAircraftGo.transform.forward * estTime) - transform.position));
		missile.GetComponentInChildren<Bullet>().Launch();
		firing = false;
	}
}
