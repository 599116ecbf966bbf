/*
 * Draws HUD markers over the main camera view. Each physics step hides every marker and clears
 * Level.ActiveLevel.TargetAcquired. Then, during play, it shows the waypoint marker for a distant
 * waypoint, the target marker and name in combat mode, and the acquired marker when the target is
 * in weapon range. Because the flag is rewritten every step, it is true only while the latest step
 * found a usable target.
 */
using UnityEngine;

public class GUITargetMark : MonoBehaviour {

    // GUITarget si posiziona nello stesso punto di Holder
    public Transform Holder;
    public GameObject Waypoint;
    public GameObject TargetAquired;
    public GameObject Target;

    public GameObject TargetID;

    private Camera MainCamera;
    private Rect viewRect;

    // Use this for initialization
    private void Start() {
        MainCamera = Level.ActiveLevel.MainCamera.GetComponentInChildren<Camera>();
        if (Holder == null) {
            // Without a Holder, markers may appear anywhere in the viewport.
            viewRect = new Rect(0f, 0f, 1f, 1f);
        }
        else {
            // The Holder's lower-left corner is turned from pixels into viewport coordinates,
            // while the size comes straight from its lossyScale.
            Vector3 pos = MainCamera.ScreenToViewportPoint(new Vector3((Holder.position.x - Holder.lossyScale.x / 2) * Screen.width,
                (Holder.position.y - Holder.lossyScale.y / 2) * Screen.height, 0));
            viewRect = new Rect(pos.x, pos.y, Holder.lossyScale.x, Holder.lossyScale.y);
        }
    }

    private void FixedUpdate() {
        Waypoint.GetComponent<GUITexture>().enabled = false;
        Target.GetComponent<GUITexture>().enabled = false;
        TargetAquired.GetComponent<GUITexture>().enabled = false;
        TargetID.GetComponent<GUIText>().enabled = false;

        Level.ActiveLevel.TargetAcquired = false;

        // Returning here leaves every marker hidden and TargetAcquired false outside play.
        if (Master.GameState != eGameState.PLAYING) {
            return;
        }

        GameObject currentGameobject;
        float distanceTarget;

        if (Level.ActiveLevel.RadarCurrentWaypoint != null) {
            currentGameobject = Level.ActiveLevel.RadarCurrentWaypoint.gameObject;
            distanceTarget = (Level.ActiveLevel.ActiveAircraftGo.transform.position -
                              currentGameobject.transform.position).magnitude;
            // Within 1500 units the waypoint gets no marker.
            if (distanceTarget > 1500f) {
                Vector3 v = MainCamera.WorldToViewportPoint(currentGameobject.transform.position);
                // Positive z keeps points behind the camera from being projected onto the screen,
                // and Contains checks only x and y against the Holder area.
                if (v.z > 0 && viewRect.Contains(v)) {
                    Waypoint.transform.position = v;
                    Waypoint.GetComponent<GUITexture>().enabled = true;
                }
            }
        }

        if (Level.ActiveLevel.RadarCurrentTarget != null && Level.ActiveLevel.CombactMode) {
            currentGameobject = Level.ActiveLevel.RadarCurrentTarget.gameObject;
            Vector3 v = MainCamera.WorldToViewportPoint(currentGameobject.transform.position);
            // As for the waypoint, z > 0 drops a target behind the camera.
            if (v.z > 0 && viewRect.Contains(v)) {
                // A visible target replaces the waypoint marker.
                Waypoint.GetComponent<GUITexture>().enabled = false;
                Target.transform.position = v;
                Target.GetComponent<GUITexture>().enabled = true;

                TargetID.transform.position = new Vector3(v.x, v.y + 0.05f, v.z);
                TargetID.GetComponent<GUIText>().text = Level.ActiveLevel.RadarCurrentTarget.Name;
                TargetID.GetComponent<GUIText>().enabled = true;
                distanceTarget = (Level.ActiveLevel.ActiveAircraftGo.transform.position -
                                  currentGameobject.transform.position).magnitude;
                if (Level.ActiveLevel.ActiveAircraftWeapon != null &&
                    distanceTarget < Level.ActiveLevel.ActiveAircraftWeapon.Range) {
                    // A target in range is refused only when it is an air target and the weapon
                    // cannot engage air targets, so ground targets in range are always acquired.
                    if (!(Level.ActiveLevel.RadarCurrentTarget.IsAirTarget &&
                        !Level.ActiveLevel.ActiveAircraftWeapon.AirTargetEnabled)) {
                        Level.ActiveLevel.TargetAcquired = true;
                        TargetAquired.GetComponent<GUITexture>().enabled = true;
                        TargetAquired.transform.position = v;
                    }
                }
            }
        }
    }
}
