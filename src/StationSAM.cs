/*
 * Missile station that acts only while the game is PLAYING. After Acquired holds for 2 seconds it
 * starts Launch, which waits FirstDelay for the first shot and LaunchDelay for later ones, spends
 * one Ammo and launches a MissileSAM at the player aircraft.
 */
using UnityEngine;
using System.Collections;

public class StationSAM : EnBase {
	public float FirstDelay = 1f;
	public float LaunchDelay = 2f;
	public string WeaponResourceName = string.Empty;
	
	private float launchDelay = 0;
	private bool firing = false;
	private float timeLeft = 2f;
	
	void Start() {
		launchDelay = FirstDelay;
	}
	
	void Update() {
		if (Master.GameState == eGameState.PLAYING && !firing) {
			if (Acquired) {
				timeLeft -= Time.deltaTime;
				if (timeLeft < 0f) {
					StartCoroutine(Launch());
				}
			} else {
				Acquired = false;
				timeLeft = 2f;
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
		yield return new WaitForSeconds(launchDelay);
		// Switching here, after the wait, means the first launch uses FirstDelay, and an
		// empty-ammo exit above leaves it unchanged.
		launchDelay = LaunchDelay;
		Ammo -= 1;
		
		GameObject missile = (GameObject) Instantiate(Resources.Load(string.Format("Weapons/{0}", WeaponResourceName)), transform.position, Quaternion.LookRotation(Level.ActiveLevel.ActiveAircraftGo.transform.position - transform.position));
		missile.GetComponentInChildren<MissileSAM>().Launch(Level.ActiveLevel.ActiveAircraftGo, 100f);
		firing = false;
	}
}
