/*
 * Shows its GUITexture exactly while this component is enabled.
 */
using UnityEngine;

public class GUIStall : MonoBehaviour {

    private void OnEnable() {
        GetComponent<GUITexture>().enabled = true;
    }

    private void OnDisable() {
        GetComponent<GUITexture>().enabled = false;
    }
}
