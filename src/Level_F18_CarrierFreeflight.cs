/*
 * Sets up a carrier free-flight level: a takeoff step from the scene object named Carrier, then an
 * open free flight step, each with its own audio clip name. Unlike the airbase takeoff, no start
 * position or angle is set on the step.
 */
using UnityEngine;

public class Level_F18_CarrierFreeflight : Level_Replay
{
    protected override void Awake ()
    {
        // Add the Steps to the Level

        LevelStep_TakeOffCarrier step = new LevelStep_TakeOffCarrier ();
        step.TargetName = "CAR";
        step.TargetGO = GameObject.Find ("Carrier");
        step.Distance = 1000;
        step.MessageBriefing = "Take off from Carrier CAR";
        step.Message = "You are cleared to take off";
        step.AudioClipName = "takeoffcarrier";

        Steps.Add (step);

        // Free Flight
        LevelStep stepFreeFlight = new LevelStep ();
        stepFreeFlight.MessageBriefing = "Free Flight";
        stepFreeFlight.AudioClipName = "freeflight";
        Steps.Add (stepFreeFlight);

        base.Awake ();
    }

    public override void SetGUIEnabled (bool enabled)
    {
        base.SetGUIEnabled (enabled);
        // Slide panel controls are turned off after the base call, regardless of enabled.
        if (GUIControls.GetComponentInChildren<GUISlidePanelControls> () != null)
            GUIControls.GetComponentInChildren<GUISlidePanelControls> ().ControlsDisabled = true;
    }

    protected override void LoadTerrain ()
    {
        // Quality level 3 or higher picks TerrainF18, and anything lower picks TerrainF18Fast.
        if (QualitySettings.GetQualityLevel () >= 3)
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18");
        else
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18Fast");
    }
}
