/*
 * Scales a bar vertically by the elapsed fraction (Duration − RecoinssanceTimeLeft) / Duration, so
 * 15 left of 60 gives 0.75. At 1 the bar hides and disables itself.
 */
using UnityEngine;

public class GUITimeRec : MonoBehaviour {

    private void FixedUpdate() {
        float _perc = 0f;

        // When Duration is above zero, the current step must be a LevelStep_Recoinssance or the
        // cast throws.
        if (Level.ActiveLevel.CurrentStep.Duration > 0) {
            _perc = (Level.ActiveLevel.CurrentStep.Duration -
                     ((LevelStep_Recoinssance) Level.ActiveLevel.CurrentStep).RecoinssanceTimeLeft) /
                    Level.ActiveLevel.CurrentStep.Duration;
        }

        if (_perc >= 1) {
            GetComponent<GUITexture>().enabled = false;
            enabled = false;
        }
        else {
            if (!GetComponent<GUITexture>().enabled)
                GetComponent<GUITexture>().enabled = true;
        }

        transform.localScale = new Vector3(1f, _perc, 1f);
    }
}
