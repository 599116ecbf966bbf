/*
 * Flies whole levels end to end: carrier and airbase landings, the two free-flight starts,
 * scenario missions built from a Scenario object, the win bookkeeping, the leaderboard post and
 * campaign chaining. Mission builds the prefabs and scenario the level loads, sets
 * Master.CurrentScenario and starts the level; DestroyTheTarget then completes the main target.
 * Win outcomes are read from Master.GameState, Master.Credits, PlayerPrefs and which menu clone
 * exists.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void CarrierLandingIsWonWhenAWireStopsTheAircraftOnTheDeck()
    {
        // Quality 3 gives the TerrainF18 material, while the airbase test at the default quality 0
        // gets TerrainF18Fast.
        QualitySettings.SetQualityLevel(3);
        Play<Level_F18_CarrierLanding>(s => { s.Level.StartZ = -100; s.Level.StartY = 20; s.Level.StartSpeed = 60; });
        CatchWire("cavo3");
        // CatchWire also touches cavo4 during the arrest, yet the wire number stays 3, the first
        // wire met.
        Assert.Equal(3, S.Aircraft.WireNumber);
        Assert.Equal(eAereoState.INPONTE, S.Aircraft.Stato);
        Assert.True(S.Aircraft.Velocita < 1);
        Assert.True(S.Level.Steps[0].Accomplished);
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.NotNull(GameObject.Find("gameover(Clone)"));
        Assert.Same(Resources.Load("Materials/TerrainF18"), GameObject.Find("Terrain").GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void AirbaseLandingIsWonWhenTheAircraftStopsOnTheRunway()
    {
        Collider pista = null;
        // Throttle 0 at speed 40 leaves the aircraft rolling, so it has to slow down on its own.
        Play<Level_F18_AirbaseLanding>(s => { pista = Col("pista", Scene.Root("so_ARP1")); s.Level.StartY = 0; s.Level.StartSpeed = 40; s.Level.StartPotenza = 0; });
        Ground(pista);
        // Steps frame by frame until the spawn phase ends, however long that takes.
        while (S.Aircraft.Stato == eAereoState.SPAWNING)
            Run(0.02f);
        // Spawned rolling at 40: not stopped yet.
        S.Hook.SendMessage("OnTriggerStay", pista);
        Assert.Equal(eAereoState.ATERRA, S.Aircraft.Stato);
        Assert.True(S.GUIControls.GetComponent<GUISlidePanelControls>().ControlsDisabled);
        // After 4.5 s of rolling, the aircraft has stopped. The same trigger now lands it at the
        // base and opens the Weapons menu, and the win follows one step later.
        Run(4.5f);
        S.Hook.SendMessage("OnTriggerStay", pista);
        Assert.Equal(eAereoState.ATTERRATOBASE, S.Aircraft.Stato);
        Assert.NotNull(GameObject.Find("Weapons(Clone)"));
        Run(0.1f);
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.Same(Resources.Load("Materials/TerrainF18Fast"), GameObject.Find("Terrain").GetComponent<MeshRenderer>().material);
    }

    [Fact]
    public void CarrierFreeFlightLaunchesFromTheCatapultIntoFreeFlight()
    {
        Play<Level_F18_CarrierFreeflight>(s => { s.Level.StartZ = 0; s.Level.StartY = 20; Clip("Audio/takeoffcarrier"); Clip("Audio/freeflight"); });
        Ground(S.Ponte.GetComponent<Collider>());
        Run(0.5f);
        // Held on the catapult, the aircraft stays still until GUILaunch is clicked.
        Assert.Equal(Vector3.zero, Body.velocity);
        Assert.Equal("takeoffcarrier", S.Managers.GetComponent<AudioSource>().clip.name);
        S.GUIControls.GetComponentInChildren<GUILaunch>().Click();
        Ground(null);
        Run(13.5f);
        // After 13.5 s the take-off step is done and free flight is current; five more seconds
        // still leave the game PLAYING.
        Assert.True(S.Level.Steps[0].Accomplished);
        Assert.Same(S.Level.Steps[1], S.Level.CurrentStep);
        Assert.Equal("freeflight", S.Managers.GetComponent<AudioSource>().clip.name);
        Run(5);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
    }

    [Fact]
    public void AirbaseFreeFlightStartsOnTheRunwayAndFreeFliesAfterTakeOff()
    {
        Play<Level_F18_AirbaseFreeflight>(s =>
        {
            GameObject tag = Scene.Part("TakeoffTag", Scene.Root("so_ARP1"));
            tag.transform.position = new Vector3(300, 0, 500);
            tag.transform.eulerAngles = new Vector3(0, 90, 0);
        });
        // The spawn takes the TakeoffTag's position and yaw. The velocity of 100 along x matches
        // the 90° heading.
        Assert.Equal(new Vector3(300, 0, 500), S.AircraftGo.transform.position);
        Assert.Equal(90f, S.AircraftGo.transform.eulerAngles.y, 3);
        Assert.Equal(eGearState.DOWN, S.Aircraft.LandingGearState);
        Body.velocity = new Vector3(100, 0, 0);
        Run(7);
        Assert.Same(S.Level.Steps[1], S.Level.CurrentStep);
    }

    // A scenario at S1 with an airbase ARP1 (optional), a main target TGT1 and a rescue site RES1.
    Scene Mission<T>(string start, string type, string end, bool airbase = true, string id = "S1", string device = "", bool published = false) where T : Level, new()
    {
        // The prefabs become the scenario's objects; DestroyTheTarget's lookup of so_TGT1 shows
        // each one is named so_ plus its ID.
        GameObject arp = Scene.Prefab("Elements/airbase");
        arp.AddComponent<TargetTag>();
        // The TakeoffTag sits 10 ahead of the airbase, so an airbase start puts the aircraft at
        // (5000, 0, 10).
        Scene.Part("TakeoffTag", arp).transform.localPosition = new Vector3(0, 0, 10);
        Col("pista", arp);
        GameObject tank = Scene.Prefab("Elements/tank");
        tank.AddComponent<TargetTag>();
        tank.AddComponent<DestroyableTarget>().Score = 12345;
        Scene.Prefab("Elements/camp").AddComponent<RescueSite>();
        Scene.Prefab("WeatherSets/DAY");
        foreach (string menu in new string[] { "gameover_scenario", "winNextLevel" })
            Scene.Prefab("Menu/" + menu);
        GameObject win = Scene.Prefab("Menu/GUIWin");
        Scene.Part("WINScore", win).AddComponent<GUIText>();
        Scene.Part("WINTime", win).AddComponent<GUIText>();
        // At quality 0, the desert terrain material resolves to desertFast.
        Resources.Add("Materials/desertFast", new Material());
        // StartAltitude 10000 is in feet: the aircraft starts at 3048 m (10000 × 0.3048), heading
        // 45.
        Scenario scenario = new Scenario
        {
            ID = id, DeviceID = device, Published = published, StartFrom = start, MissionType = type, MissionEnd = end,
            ScenarioTime = "day", TerrainMesh = new Mesh(), TerrainMaterial = "desert", texture = new Texture2D(8, 8),
            StartPosition = new Vector2(100, 200), StartAltitude = 10000, StartDirection = 45
        };
        if (airbase)
            scenario.ScenarioObjects.Add(new ScenarioObject { ID = "ARP1", ResourceName = "airbase", Position = new Vector3(5000, 0, 0), Takeoff = true, Landing = true });
        scenario.ScenarioObjects.Add(new ScenarioObject { ID = "TGT1", ResourceName = "tank", Position = new Vector3(0, 0, 9000), IsMainTarget = true });
        scenario.ScenarioObjects.Add(new ScenarioObject { ID = "RES1", ResourceName = "camp", Position = new Vector3(-5000, 0, 0) });
        Master.CurrentScenario = scenario;
        return Play<T>();
    }

    void DestroyTheTarget()
    {
        GameObject.Find("so_TGT1").GetComponent<DestroyableTarget>().DestroyTarget();
        Run(0.1f);
    }

    [Fact]
    public void ScenarioMissionIsFlownAndWonWithItsScoreAndTime()
    {
        Mission<Level_Scenario>("FLT", "1", "CAR");
        Assert.Equal(3048f, S.AircraftGo.transform.position.y, 1);
        Assert.Equal(45f, S.AircraftGo.transform.eulerAngles.y, 3);
        Assert.Equal("TGT1", S.Level.RadarCurrentTarget.Name);
        Assert.True(S.Level.RadarCurrentTarget.IsWaypoint);
        Assert.Same(Master.CurrentScenario.TerrainMesh, GameObject.Find("Terrain").GetComponent<MeshCollider>().sharedMesh);
        Assert.Same(Resources.Load("Materials/desertFast"), GameObject.Find("Terrain").GetComponent<MeshRenderer>().material);
        Assert.NotNull(GameObject.Find("DAY(Clone)"));
        Assert.NotNull(S.Level.ActiveAircraftWeapon);
        Assert.True(GameObject.Find("GUIScore").GetComponent<GUIText>().enabled);

        Input.keysDown.Add("g");
        // This long run sets the mission time that WINTime later shows as 02:05.
        Run(123);
        DestroyTheTarget();
        // The tank's Score of 12345 reaches the score display.
        Assert.Equal("12,345", Text("GUIScore"));
        // Places the aircraft 100 behind the origin at 20 m, level, at speed 60 with throttle 0.12
        // (60/500), ready for CatchWire.
        S.AircraftGo.transform.position = new Vector3(0, 20, -100);
        S.AircraftGo.transform.eulerAngles = Vector3.zero;
        InputManager.ActiveInputManager.Potenza = 0.12f;
        Body.velocity = new Vector3(0, 0, 60);
        Run(0.1f);
        CatchWire("cavo1");
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.Equal("12,345", Text("WINScore"));
        Assert.Equal("02:05", Text("WINTime"));
        // On the win, the score becomes both credits and the best score stored for S1.
        Assert.Equal(12345f, Master.Credits);
        Assert.Equal(12345, PlayerPrefs.GetInt("BestScoreS1", 0));
        Assert.NotNull(GameObject.Find("gameover_scenario(Clone)"));
    }

    [Theory]
    [InlineData("ARP", true, "1", "ARP", "TakeOff ARP1, DestroyTarget TGT1, FlyTo ARP1, LandingAirbase ARP1")]
    [InlineData("ARP", false, "2", "ARP", "TakeOffCarrier CAR1, DestroyTarget TGT1, FlyTo RES1, Rescue RES1, FlyTo CAR1, LandingCarrier CAR1")]
    [InlineData("FLT", true, "1", "CAR", "DestroyTarget TGT1, FlyTo CAR1, LandingCarrier CAR1")]
    public void ScenarioStepsFollowTheStartTheMissionAndTheEnd(string start, bool airbase, string type, string end, string steps)
    {
        // An ARP start takes off from ARP1 and lands there. Without an airbase, the start falls
        // back to carrier CAR1, and mission type 2 adds a rescue at RES1. An FLT start has no
        // take-off step.
        Mission<Level_Scenario>(start, type, end, airbase);
        // Step class names lose their first 10 characters, the LevelStep_ prefix, giving e.g.
        // "TakeOff ARP1".
        Assert.Equal(steps, string.Join(", ", S.Level.Steps.Select(step => step.GetType().Name.Substring(10) + " " + step.TargetName)));
        if (start == "ARP" && airbase)
            Assert.Equal(new Vector3(5000, 0, 10), S.AircraftGo.transform.position);
    }

    [Theory]
    [InlineData("", false, true, 99999, 12345, 12345, "gameover_scenario")]
    [InlineData("other", true, false, 0, 12345, 12345, "gameover")]
    [InlineData("other", true, true, 20000, 20000, 12345, "gameover_scenario")]
    [InlineData("other", false, true, 0, 0, 12345, "gameover_scenario")]
    [InlineData("self", false, true, 0, 0, 0, "gameover")]
    public void ScenarioWinKeepsTheBestScoreAndEarnsCredits(string device, bool published, bool online, int best, int newBest, float credits, string menu)
    {
        // Each row sets the device, publish state, connectivity and a stored best, then checks the
        // stored best, credits and menu clone. The self row uses this device's identifier and ends
        // with no credits, its best of 0 kept, and the plain gameover menu.
        PlayerPrefs.SetInt("BestScoreS1", best);
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        Mission<Level_Scenario>("FLT", "1", "FLT", device: device == "self" ? SystemInfo.deviceUniqueIdentifier : device, published: published);
        DestroyTheTarget();
        Assert.Equal(eGameState.WIN, Master.GameState);
        Assert.Equal(newBest, PlayerPrefs.GetInt("BestScoreS1", 0));
        Assert.Equal(credits, Master.Credits);
        Assert.NotNull(GameObject.Find(menu + "(Clone)"));
    }

    [Fact]
    public void ABetterPublishedScoreIsPostedToTheLeaderboard()
    {
        TcpListener leaderboard = new TcpListener(IPAddress.Loopback, 0);
        leaderboard.Start();
        // HTTP_PROXY sends web requests to a local listener on a free port, so the score post
        // arrives here.
        Environment.SetEnvironmentVariable("HTTP_PROXY", "http://127.0.0.1:" + ((IPEndPoint)leaderboard.LocalEndpoint).Port);
        Mission<Level_Scenario>("FLT", "1", "FLT", device: "other", published: true);
        DestroyTheTarget();
        // Polls up to 250 times for the connection, each poll one game step plus 10 ms of real
        // time.
        for (int i = 0; i < 250 && !leaderboard.Pending(); i++)
        {
            Run(0.02f);
            System.Threading.Thread.Sleep(10);
        }
        Assert.True(leaderboard.Pending());
        using (TcpClient client = leaderboard.AcceptTcpClient())
        {
            StreamReader reader = new StreamReader(client.GetStream());
            string request = reader.ReadLine();
            int length = 0;
            // Headers run up to the blank line. "Content-Length:" is 15 characters, so the rest of
            // that line parses as the body length, which ReadBlock then reads.
            for (string line = reader.ReadLine(); line != ""; line = reader.ReadLine())
                if (line.StartsWith("Content-Length:"))
                    length = int.Parse(line.Substring(15));
            char[] body = new char[length];
            reader.ReadBlock(body, 0, length);
            Assert.Equal("POST http://www.cyvavan.example/anf2/insertleaderboard.php HTTP/1.1", request);
            Assert.Contains("id=S1", new string(body));
            Assert.Contains("score=12345", new string(body));
        }
        leaderboard.Stop();
    }

    [Theory]
    [InlineData(false, "Mission3", "Mission4", "winNextLevel")]
    [InlineData(true, "Mission2", "Mission4", "winNextLevel")]
    [InlineData(true, "Mission9", "", "gameover")]
    public void CampaignMissionsChainToTheNextLevel(bool lite, string id, string next, string menu)
    {
        // The lite flag changes the chain: Mission2 goes straight to Mission4 in lite mode,
        // Mission3 goes to Mission4 in the full game, and Mission9 has no successor and ends on
        // gameover.
        Master.LiteVersion = lite;
        Mission<Level_Mission>("FLT", "1", "FLT", id: id);
        Assert.Equal(next, S.Level.NextLevel);
        DestroyTheTarget();
        Assert.NotNull(GameObject.Find(menu + "(Clone)"));
    }
}
