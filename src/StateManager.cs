/*
 * Awake makes the instance whose Awake ran last the static ActiveStateManager. Each Update, once a
 * level is active, it copies the aircraft's position, Altitude and Velocita into public fields,
 * and the current step's target position when there is one, so TargetPosition keeps its last value
 * otherwise. SetTargetName stores a name and writes it to the GUIText of the first GUILabelTarget
 * under the level's Gui, if there is one.
 */
using UnityEngine;

/// <summary>
/// What the head-up display shows, read from the active level each frame.
/// </summary>
public class StateManager : MonoBehaviour
{
    public static StateManager ActiveStateManager;

    [HideInInspector]
    public Vector3 AircraftPosition;
    [HideInInspector]
    public Vector3 TargetPosition;
    [HideInInspector]
    public float Altitude = 0;
    [HideInInspector]
    public float Speed = 0;
    [HideInInspector]
    public string TargetName = string.Empty;

    void Awake()
    {
        ActiveStateManager = this;
    }

    void Update()
    {
        if (Level.ActiveLevel == null)
            return;
        AircraftPosition = Level.ActiveLevel.ActiveAircraftGo.transform.position;
        Altitude = Level.ActiveLevel.ActiveAircraft.Altitude;
        Speed = Level.ActiveLevel.ActiveAircraft.Velocita;
        if (Level.ActiveLevel.CurrentStep != null && Level.ActiveLevel.CurrentStep.TargetGO != null)
            TargetPosition = Level.ActiveLevel.CurrentStep.TargetGO.transform.position;
    }

    public void SetTargetName(string name)
    {
        TargetName = name;
        GUILabelTarget label = Level.ActiveLevel.Gui.GetComponentInChildren<GUILabelTarget>();
        if (label != null)
            label.GetComponent<GUIText>().text = name;
    }
}
