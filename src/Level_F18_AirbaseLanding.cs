/*
 * Sets up a single-step landing level on the F18 map, with the airbase object so_ARP1 as the
 * target, added before base.Awake runs.
 */
using UnityEngine;

public class Level_F18_AirbaseLanding : Level_Replay
{
    protected override void Awake ()
    {
        // Add the Steps to the Level

        LevelStep_LandingAirbase landingStep = new LevelStep_LandingAirbase ();
        landingStep.TargetGO = GameObject.Find ("so_ARP1");
        landingStep.TargetName = "ARP";
        landingStep.MessageBriefing = "Land on Airbase ARP";
        landingStep.Message = "Land on Airbase ARP";
        Steps.Add (landingStep);


        base.Awake ();
    }

    /// <summary>
    /// Slide panel controls are disabled after the base call, whatever value enabled has.
    /// </summary>
    public override void SetGUIEnabled (bool enabled)
    {
        base.SetGUIEnabled (enabled);
        if (GUIControls.GetComponentInChildren<GUISlidePanelControls> () != null)
            GUIControls.GetComponentInChildren<GUISlidePanelControls> ().ControlsDisabled = true;
    }

    protected override void LoadTerrain ()
    {
        // Quality level 3 and above uses TerrainF18, while lower levels, for example 2, use
        // TerrainF18Fast.
        if (QualitySettings.GetQualityLevel () >= 3)
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18");
        else
            GameObject.Find ("Terrain").GetComponent<MeshRenderer> ().material = (Material)Resources.Load ("Materials/TerrainF18Fast");

    }
}
