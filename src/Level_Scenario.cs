/*
 * Builds a playable level from Master.CurrentScenario. Each scenario object is spawned from
 * Resources, named so_<ID> and linked back to its ScenarioObject. Steps is then filled in a fixed
 * order: a start step, mission steps chosen by MissionType, and a fly-to plus landing ending. A
 * missing takeoff or landing object makes it fall back to the carrier by rewriting the scenario's
 * StartFrom or MissionEnd. After base.Awake the stored best score and time are read, and Win
 * compares against them when updating PlayerPrefs, credits and the online leaderboard.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Level_Scenario : Level
{
    protected override void Awake()
    {
        // Add all objects to the scenario
        foreach (ScenarioObject so in Master.CurrentScenario.ScenarioObjects)
        {
            // The prefab path is Elements/<ResourceName>, and it is placed at the scenario
            // position with no rotation.
            GameObject go = (GameObject)Instantiate (Resources.Load(string.Format("Elements/{0}", so.ResourceName)),so.Position,Quaternion.identity);
            // For ID ARP1 the name becomes so_ARP1, which is the name the takeoff lookup below
            // searches for.
            go.name = string.Format ("so_{0}", so.ID);
            // Storing the instance on the scenario object lets the steps below target it without a
            // scene search.
            so.ScenarioGameObject = go;

            if (go.GetComponentInChildren<TargetTag>() != null)
            {
                go.GetComponentInChildren<TargetTag>().Name = so.ID;
                go.GetComponentInChildren<TargetTag>().IsMainTarget = so.IsMainTarget;

                // Main targets are always marked as waypoints, while other objects keep their own
                // IsWaypoint flag.
                if (so.IsMainTarget)
                {
                    go.GetComponentInChildren<TargetTag>().IsWaypoint = true;
                }
                else
                {
                    go.GetComponentInChildren<TargetTag>().IsWaypoint = so.IsWaypoint;
                }
            }
        }

        // Read Scenario Settings
        if (Master.CurrentScenario.StartFrom == "ARP")
        {
            bool set = false;
            ScenarioObject scenarioObject = null;
            // Only the first object with Takeoff set is used, and later ones are ignored.
            foreach (ScenarioObject so in Master.CurrentScenario.ScenarioObjects)
            {
                if (so.Takeoff)
                {
                    scenarioObject = so;
                    set = true;
                    break;
                }
            }
            if (set)
            {
                // Start position and yaw come from the object FindGO returns for the spawned
                // so_<ID> and TakeoffTag.
                GameObject target = FindGO (GameObject.Find (string.Format ("so_{0}",scenarioObject.ID)), "TakeoffTag");

                LevelStep_TakeOff step = new LevelStep_TakeOff ();
                step.TargetName = scenarioObject.ID;
                step.MessageBriefing = "Take off from Airbase " + scenarioObject.ID;
                step.Message = "You are cleared to take off";
                step.TargetGO = scenarioObject.ScenarioGameObject;
                step.StartPosition = target.transform.position;
                step.StartAngle = target.transform.eulerAngles.y;
                step.AudioClipName = "takeoffairbase";
                step.Distance = 1000;

                Steps.Add (step);
            }
            else
            {
                // With no takeoff object the shared scenario is switched to a carrier start, which
                // the next check then picks up.
                Master.CurrentScenario.StartFrom = "CAR";
            }
        }
        // This is a separate if rather than an else, so the fallback just written also lands here.
        if (Master.CurrentScenario.StartFrom == "CAR")
        {
            LevelStep_TakeOffCarrier step = new LevelStep_TakeOffCarrier ();
            // The carrier is fixed: it is found by the scene name Carrier and always labelled
            // CAR1.
            step.TargetName = "CAR1";
            step.TargetGO = GameObject.Find ("Carrier");
            step.Distance = 1000;
            step.MessageBriefing = "Take off from Carrier CAR1";
            step.Message = "You are cleared to take off";
            step.AudioClipName = "takeoffcarrier";

            Steps.Add (step);
        }
        if (Master.CurrentScenario.StartFrom == "FLT")
        {
            // StartPosition is two-dimensional: its x maps to world X and its y to world Z.
            StartX = Master.CurrentScenario.StartPosition.x;
            // Altitude is in feet and is converted to metres, for example 10000 gives 3048.
            StartY = Master.CurrentScenario.StartAltitude * 0.3048f;
            StartZ = Master.CurrentScenario.StartPosition.y;
            StartRotationY = Master.CurrentScenario.StartDirection;
            // An in-flight start also sets a fixed speed of 140, StartPotenza 0.40 and gear up,
            // and no takeoff step is added.
            StartSpeed = 140;
            StartPotenza = 0.40f;
            StartCarrello = eGearState.UP;
        }

        // Each main target gets its own destroy step, added in the order of ScenarioObjects.
        if (Master.CurrentScenario.MissionType == "1")
        {
            foreach (ScenarioObject so in Master.CurrentScenario.ScenarioObjects)
            {
                if (so.IsMainTarget)
                {
                    LevelStep_DestroyTarget step = new LevelStep_DestroyTarget ();
                    step.TargetName = so.ID;
                    step.TargetGO = so.ScenarioGameObject;
                    step.MessageDelay = 1f;
                    step.MessageBriefing = "Destroy " + so.ID;
                    step.Message = "Destroy target " + so.ID;
                    step.AudioClipName = "destroy";
                    Steps.Add (step);
                }
            }
        }
        // Type 2 adds the same destroy steps, plus a fly-to step and then a rescue step for each
        // object whose ID starts with RES. Steps are interleaved in list order, so an object that
        // is both a main target and RES yields destroy, fly-to and rescue in a row.
        if (Master.CurrentScenario.MissionType == "2")
        {
            foreach (ScenarioObject so in Master.CurrentScenario.ScenarioObjects)
            {
                if (so.IsMainTarget)
                {
                    LevelStep_DestroyTarget step = new LevelStep_DestroyTarget ();
                    step.TargetName = so.ID;
                    step.TargetGO = so.ScenarioGameObject;
                    step.MessageDelay = 1f;
                    step.MessageBriefing = "Destroy " + so.ID;
                    step.Message = "Destroy target " + so.ID;
                    step.AudioClipName = "destroy";
                    Steps.Add (step);
                }
                // Substring(0,3) requires every scenario object ID to have at least three
                // characters in this mission type.
                if (so.ID.Substring(0,3) == "RES" )
                {
                    LevelStep_FlyTo step = new LevelStep_FlyTo ();
                    step.TargetGO = so.ScenarioGameObject;
                    step.TargetName = so.ID;
                    step.AltLimit = 0;
                    step.Distance = 3000;
                    step.MessageBriefing = string.Empty;
                    step.Message = "Fly to Airbase " + so.ID;
                    step.AudioClipName = "flyairbase";
                    Steps.Add (step);
                    LevelStep_Rescue landingStep = new LevelStep_Rescue ();
                    landingStep.TargetName = so.ID;
                    landingStep.TargetGO = so.ScenarioGameObject;
                    landingStep.MessageDelay = 1f;
                    landingStep.MessageBriefing = "Rescue soldiers from " + so.ID;
                    landingStep.Message = "Rescue soldiers from " + so.ID;
                    landingStep.AudioClipName = "rescue";
                    Steps.Add (landingStep);
                }
            }
        }

        //Landing Type
        if (Master.CurrentScenario.MissionEnd == "ARP")
        {
            // Only the first object with Landing set is used as the destination airbase.
            bool set = false;
            ScenarioObject scenarioObject = null;
            foreach (ScenarioObject so in Master.CurrentScenario.ScenarioObjects)
            {
                if (so.Landing)
                {
                    scenarioObject = so;
                    set = true;
                    break;
                }
            }
            if (set)
            {
                LevelStep_FlyTo step = new LevelStep_FlyTo ();
                step.TargetGO = scenarioObject.ScenarioGameObject;
                step.TargetName = scenarioObject.ID;
                step.AltLimit = 0;
                step.Distance = 3000;
                step.MessageBriefing = string.Empty;
                step.Message = "Fly to Airbase " + scenarioObject.ID;
                step.AudioClipName = "flyairbase";
                Steps.Add (step);
                LevelStep_LandingAirbase landingStep = new LevelStep_LandingAirbase ();
                landingStep.TargetGO = scenarioObject.ScenarioGameObject;
                landingStep.TargetName = scenarioObject.ID;
                landingStep.MessageBriefing = "Land on Airbase " + scenarioObject.ID;
                landingStep.Message = "Land on Airbase " + scenarioObject.ID;
                landingStep.AudioClipName = "landairbase";
                Steps.Add (landingStep);
            }
            else
            {
                // As with the start, a missing landing object switches the shared scenario to a
                // carrier ending, which the following separate if then handles.
                Master.CurrentScenario.MissionEnd = "CAR";
            }
        }
        if (Master.CurrentScenario.MissionEnd == "CAR")
        {
            LevelStep_FlyTo step = new LevelStep_FlyTo ();
            step.TargetGO = GameObject.Find ("Carrier");
            step.TargetName = "CAR1";
            step.AltLimit = 0;
            step.Distance = 3000;
            step.MessageBriefing = string.Empty;
            step.Message = "Fly to Carrier";
            step.AudioClipName = "flycarrier";
            Steps.Add (step);
            LevelStep_LandingCarrier landingStep = new LevelStep_LandingCarrier ();
            landingStep.TargetGO = GameObject.Find ("Carrier");
            landingStep.TargetName = "CAR1";
            landingStep.MessageBriefing = "Land on Carrier CAR1";
            landingStep.Message = "Land on Carrier CAR1";
            landingStep.AudioClipName = "landcarrier";
            Steps.Add (landingStep);
        }

        base.Awake ();

        // Keys are per scenario and per local user. Time is stored in milliseconds and read back
        // in seconds, e.g. 83456 gives 83.456.
        BestScore = PlayerPrefs.GetInt ("BestScore" + Master.CurrentScenario.ID + Social.localUser.id, 0);
        BestSavedTime = PlayerPrefs.GetInt ("BestTime" + Master.CurrentScenario.ID + Social.localUser.id, 0) / 1000f;
    }

    public override void Win ()
    {
        base.Win ();

        // Update GUI values
        int minutes = Mathf.FloorToInt (Level.ActiveLevel.LevelTime / 60F);
        int seconds = Mathf.FloorToInt (Level.ActiveLevel.LevelTime - minutes * 60);

        Instantiate(Resources.Load("Menu/GUIWin"));
        // The score is shown with thousands separators, for example 12345 as 12,345.
        GameObject.Find("WINScore").GetComponent<GUIText>().text = string.Format("{0:#,##0}",Level.ActiveLevel.LevelScore);
        GameObject.Find("WINTime").GetComponent<GUIText>().text = string.Format("{0:00}:{1:00}",minutes,seconds);

        // Credits are added only when the scenario's DeviceID differs from this device's
        // identifier.
        if (Master.CurrentScenario.DeviceID != SystemInfo.deviceUniqueIdentifier)
        {
            Master.Credits += LevelScore;
        }
        // With no DeviceID, the best score and time are overwritten unconditionally, without
        // comparing them to the stored values.
        if (string.IsNullOrEmpty(Master.CurrentScenario.DeviceID))
        {
            PlayerPrefs.SetInt("BestScore" + Master.CurrentScenario.ID + Social.localUser.id, Mathf.FloorToInt(LevelScore));
            PlayerPrefs.SetInt("BestTime" + Master.CurrentScenario.ID + Social.localUser.id,Mathf.FloorToInt(LevelTime*1000));
        }
        else
        {
            // Otherwise only published scenarios record a result, and only when it improves on the
            // stored best.
            if (Master.CurrentScenario.Published)
            {
                // A higher score always wins, and an equal score wins with a shorter time or when
                // no time is stored. For example, with a best of 500 in 90 s, a new 500 in 80 s is
                // saved.
                if (LevelScore > BestScore || ( LevelScore == BestScore && ( LevelTime < BestSavedTime || BestSavedTime == 0 ) ) )
                {
                    PlayerPrefs.SetInt ("BestScore" + Master.CurrentScenario.ID + Social.localUser.id, Mathf.FloorToInt (LevelScore));
                    PlayerPrefs.SetInt ("BestTime" + Master.CurrentScenario.ID + Social.localUser.id, Mathf.FloorToInt (LevelTime * 1000));

                    // The leaderboard upload is attempted only when the network is reachable, and
                    // it runs as a coroutine so Win returns at once.
                    if (Application.internetReachability != NetworkReachability.NotReachable)
                        StartCoroutine(insertleaderboard (Mathf.FloorToInt(LevelScore), Mathf.FloorToInt (LevelTime * 1000)));
                }
            }
        }
    }

    public override void InitMission ()
    {
        base.InitMission ();
        // Scenario levels show the score text once the mission starts, after the base
        // initialisation.
        GameObject.Find ("GUIScore").GetComponent<GUIText>().enabled = true;
        Ricarica (true);
    }

    protected override void LoadTerrain ()
    {
        // The scenario supplies the terrain mesh, normals and bounds are recalculated for it, and
        // the collider is given the same scenario mesh.
        GameObject.Find("Terrain").GetComponent<MeshFilter>().mesh = Master.CurrentScenario.TerrainMesh;
        GameObject.Find("Terrain").GetComponent<MeshFilter>().mesh.RecalculateNormals();
        GameObject.Find("Terrain").GetComponent<MeshFilter>().mesh.RecalculateBounds();
        GameObject.Find("Terrain").GetComponent<MeshCollider>().sharedMesh = Master.CurrentScenario.TerrainMesh;

        // Basic or Advanced Effect
        Material material;
        // Material names come from the scenario, and below quality 3 a Fast variant is loaded, so
        // a TerrainMaterial of Rocks loads Materials/RocksFast.
        if (QualitySettings.GetQualityLevel () >= 3)
            material = (Material)Resources.Load(string.Format("Materials/{0}",Master.CurrentScenario.TerrainMaterial));
        else
            material = (Material)Resources.Load(string.Format("Materials/{0}Fast",Master.CurrentScenario.TerrainMaterial));

        material.SetTexture("_Control", Master.CurrentScenario.texture);
        GameObject.Find("Terrain").GetComponent<MeshRenderer>().material = material;
    }

    protected override void LoadWeatherSet()
    {
        // Initialize the correct Weather Set
        Instantiate (Resources.Load (string.Format("WeatherSets/{0}",Master.CurrentScenario.ScenarioTime.ToUpper())));
    }


    protected override string MenuInGame_Gameover
    {
        get
        {
            // The scenario menu is chosen only when online, not in the lite version, and when the
            // scenario's DeviceID differs from this device; any failing condition gives gameover.
            if (Application.internetReachability != NetworkReachability.NotReachable && !Master.LiteVersion && Master.CurrentScenario.DeviceID != SystemInfo.deviceUniqueIdentifier)
            {
                return "gameover_scenario";
            }
            else
            {
                return "gameover";
            }
        }
    }

    protected override string MenuInGame_Win
    {
        get
        {
            // These are the same three conditions as the game-over menu, so a win and a loss open
            // the same menu.
            if (Application.internetReachability != NetworkReachability.NotReachable && !Master.LiteVersion && Master.CurrentScenario.DeviceID != SystemInfo.deviceUniqueIdentifier)
            {
                return "gameover_scenario";
            }
            else
            {
                return "gameover";
            }
        }
    }

    /// <summary>
    /// Posts the scenario ID, device ID, username, score and time in milliseconds to the
    /// leaderboard service, then only waits; no response is read.
    /// </summary>
    IEnumerator insertleaderboard (int score, int time) {

        WWWForm form = new WWWForm ();
        form.AddField ("id", Master.CurrentScenario.ID);
        form.AddField ("deviceid", SystemInfo.deviceUniqueIdentifier);
        form.AddField ("username", Master.Username);
        form.AddField ("score", score.ToString ());
        form.AddField ("time", time.ToString ());
        WWW w = new WWW ("http://www.cyvavan.example/anf2/insertleaderboard.php", form);

        float duration = 0;
        //Wait for 20 Seconds, if there aren't any results, it has timeout, continue the game...
        while (!w.isDone && duration < 20 && w.error == null) {
            duration += Time.deltaTime;
            yield return 0;
        }
    }
}
