/*
 * Fits a second camera into the screen area marked by Holder, then each physics step places it at
 * the active aircraft looking at the current radar waypoint.
 */
using UnityEngine;

public class GUITargetCamera : MonoBehaviour {

    // GUITarget si posiziona nello stesso punto di Holder
    public Transform Holder;

    // Use this for initialization
    private void Start() {
        // Position and scale are read as screen fractions of a centred box, so x 0.8 with scale
        // 0.2 on a 1000-pixel width spans pixels 700 to 900.
        GetComponent<Camera>().pixelRect = new Rect(
            (Holder.position.x - Holder.lossyScale.x / 2) * Screen.width,
            (Holder.position.y - Holder.lossyScale.y / 2) * Screen.height,
            Holder.lossyScale.x * Screen.width,
            Holder.lossyScale.y * Screen.height);
    }

    private void OnEnable() {
        GetComponent<Camera>().enabled = true;
    }

    private void OnDisable() {
        GetComponent<Camera>().enabled = false;
    }

    private void FixedUpdate() {
        transform.position = Level.ActiveLevel.ActiveAircraftGo.transform.position;
        GetComponent<Camera>().transform.LookAt(Level.ActiveLevel.RadarCurrentWaypoint.transform.position);
    }
}
