/*
 * Sets up a fixed free-flight level on the F18 map. It adds an airbase takeoff from the object
 * so_ARP1, then a free flight step with no target, and both are added before base.Awake runs.
 * Slide panel controls are switched off whenever the GUI is toggled, and the terrain material is
 * chosen by quality level.
 */
using UnityEngine;

public class Level_F18_AirbaseFreeflight : Level_Replay
{
    protected override void Awake ()
    {
        // Add the Steps to the Level

        GameObject target = FindGO (GameObject.Find ("so_ARP1"), "TakeoffTag");

        LevelStep_TakeOff step = new LevelStep_TakeOff ();
        step.TargetName = "ARP";
        step.MessageBriefing = "Take off from Airbase ARP";
        step.Message = "You are cleared to take off";
        step.TargetGO = GameObject.Find ("so_ARP1");
        // Start position and heading come from the object FindGO returns for so_ARP1 and
        // TakeoffTag, and only its Y rotation is used.
        step.StartPosition = target.transform.position;
        step.StartAngle = target.transform.eulerAngles.y;
        step.Distance = 1000;
        Steps.Add (step);

        // Free Flight
        LevelStep stepFreeFlight = new LevelStep ();
        stepFreeFlight.MessageBriefing = "Free Flight";
        Steps.Add (stepFreeFlight);

        base.Awake ();
    }
    public override void SetGUIEnabled (bool enabled)
    {
        base.SetGUIEnabled (enabled);

        if (GUIControls != null && GUIControls.GetComponentInChildren<GUISlidePanelControls> () != null)
            GUIControls.GetComponentInChildren<GUISlidePanelControls> ().ControlsDisabled = true;
    }

    protected override void LoadTerrain ()
    {
        if (QualitySettings.GetQualityLevel () >= 3)
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18");
        else
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18Fast");

    }
}
