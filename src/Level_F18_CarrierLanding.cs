/*
 * Sets up a one-step carrier landing level that targets the scene object named Carrier. Slide
 * panel controls are turned off whenever the GUI is toggled, and the terrain material is picked by
 * quality level.
 */
using UnityEngine;

public class Level_F18_CarrierLanding : Level_Replay
{
    protected override void Awake ()
    {
        // Add the Steps to the Level

        LevelStep_LandingCarrier landingStep = new LevelStep_LandingCarrier ();
        // The carrier is found by its scene name Carrier, not through scenario objects.
        landingStep.TargetGO = GameObject.Find ("Carrier");
        landingStep.TargetName = "CAR";
        landingStep.MessageBriefing = "Land on Carrier CAR";
        landingStep.Message = "Land on Carrier CAR";
        Steps.Add (landingStep);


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
        // Below quality level 3 the Fast terrain material is used.
        if (QualitySettings.GetQualityLevel () >= 3)
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18");
        else
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18Fast");

    }
}
