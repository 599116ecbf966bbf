/*
 * Shows a speed readout refreshed every half second: StateManager.ActiveStateManager.Speed is
 * divided by 0.514444 and rounded to a whole number, so a Speed of 51.4444 prints 100. OnEnable
 * uses the GUIText path if one is attached and otherwise the TextMesh path. Only the GUIText path
 * tints the text, and OnDisable stops the loop so re-enabling cannot start a second one.
 */
using System.Collections;
using UnityEngine;

public class GUISpeed : MonoBehaviour {
    public Material GreenMaterial;
    public Material RedMaterial;

    private void OnEnable() {
        if (GetComponent<GUIText>() != null) {
            StartCoroutine(updateValueGuiText());
            GetComponent<GUIText>().material = GreenMaterial;
        }
        else if (GetComponent<TextMesh>() != null) {
            StartCoroutine(updateValueTextMesh());
        }
    }

    private void OnDisable() {
        StopAllCoroutines();
    }

    private IEnumerator updateValueTextMesh() {
        while (true) {
            GetComponent<TextMesh>().text = string.Format("{0:0}", StateManager.ActiveStateManager.Speed / 0.514444f);
            yield return new WaitForSeconds(0.5f);
        }
    }

    private IEnumerator updateValueGuiText() {
        while (true) {
            if (Level.ActiveLevel != null) {
                // Red below 110% of stall speed while the state is NORMALE, so a StallSpeed of 50
                // turns it red under 55.
                if (Level.ActiveLevel.ActiveAircraft.Velocita < Level.ActiveLevel.ActiveAircraft.StallSpeed * 1.1f &&
                    Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.NORMALE) {
                    GetComponent<GUIText>().material = RedMaterial;
                }
                else {
                    GetComponent<GUIText>().material = GreenMaterial;
                }
            }

            GetComponent<GUIText>().text = string.Format("{0:0}", StateManager.ActiveStateManager.Speed / 0.514444f);
            yield return new WaitForSeconds(0.5f);
        }
    }
}
