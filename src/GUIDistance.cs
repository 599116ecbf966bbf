/*
 * Once a second, writes the distance between the aircraft and target positions divided by 1852,
 * with one decimal, to this GUIText. OnDisable stops the loop so that re-enabling starts only one.
 */
using UnityEngine;
using System.Collections;

public class GUIDistance : MonoBehaviour {
	
    void OnEnable() {
        StartCoroutine(updateValue());
    }

    void OnDisable() {
        StopAllCoroutines();
    }
   
    IEnumerator updateValue() {
		while(true) {
			float dist = Vector3.Distance(StateManager.ActiveStateManager.AircraftPosition, StateManager.ActiveStateManager.TargetPosition) / 1852f;
			GetComponent<GUIText>().text = string.Format("{0:0.0}", dist);
			yield return new WaitForSeconds(1f);
		}
	}
}
