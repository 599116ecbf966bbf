/*
 * Rewrites this object's text every half second with StateManager's altitude divided by 0.3048. It
 * uses the GUIText loop when that component exists and otherwise the TextMesh loop, and neither
 * when both are missing.
 */
using UnityEngine;
using System.Collections;

public class GUIAlt : MonoBehaviour {
	
	public Material GreenMaterial;
    public Material RedMaterial;
	
    void OnEnable() {
		if (GetComponent<GUIText>() != null) {
			StartCoroutine(updateValueGuiText());
		} else if(GetComponent<TextMesh>() != null) {
			StartCoroutine(updateValueTextMesh());
		}
	}
	
	// Disabling the component alone would leave the loop running beside the next OnEnable's.
	void OnDisable() {
		StopAllCoroutines();
	}
	
	IEnumerator updateValueTextMesh() {
		while(true) {
			GetComponent<TextMesh>().text = string.Format("{0:0}", StateManager.ActiveStateManager.Altitude / 0.3048f);
			yield return new WaitForSeconds(0.5f);
		}
	}
	
	IEnumerator updateValueGuiText() {
		while(true) {
			// For an altitude of 3048 this shows "10,000", while the TextMesh loop prints "10000"
			// with no group separators.
			GetComponent<GUIText>().text = string.Format("{0:#,##0}", StateManager.ActiveStateManager.Altitude / 0.3048f);
			yield return new WaitForSeconds(0.5f);
		}
	}
}
