/*
 * Tests for the aircraft in a flight game, run on the stubbed engine. Each test starts a level
 * with Play or Fly, both inherited from GameTest, and sets the pilot's inputs through the Input
 * statics or the active InputManager. It then advances simulated time with Run and asserts on the
 * aircraft's surfaces, speed, state and sounds and on the overall game state. Keys in
 * Input.keysDown last one frame, so a test adds a key again for each press. Assert.Equal with a
 * precision argument rounds both values to that many decimals before comparing.
 */
using UnityEngine;
using Xunit;

public class AircraftTests : GameTest
{
    [Fact]
    public void ControlsMoveTheEngineFlapsAirbrakeAndSurfaces()
    {
        Play<Level_F18_CarrierLanding>();
        AircraftBase a = S.Aircraft;
        InputManager.ActiveInputManager.Potenza = 1;
        InputManager.ActiveInputManager.Flaps = 40;
        InputManager.ActiveInputManager.Airbrake = 1;
        Input.axes["Horizontal"] = 1;
        Run(1);
        Assert.Equal(1.65f, a.goAudioTurbina.GetComponent<AudioSource>().pitch, 4);
        Assert.Equal(1.6f, a.goBurnDx.transform.localScale.y, 4);
        Assert.Equal(40f, a.goFlaps.transform.localEulerAngles.x, 2);
        // The range 322 to 328 brackets 325, a spoiler deflection of about 35 degrees in the
        // negative direction.
        Assert.InRange(a.goSpoiler.transform.localEulerAngles.x, 322f, 328f);
        Assert.Equal(15f, a.goAileronLeft.transform.localEulerAngles.x, 2);
        Assert.Equal(345f, a.goAileronRight.transform.localEulerAngles.x, 2);
        Assert.Equal(345f, a.goRudder.transform.localEulerAngles.y, 2);

        Input.axes["Horizontal"] = 0;
        Input.axes["Vertical"] = 1;
        Run(0.04f);
        // With only pitch input, the right aileron reads 15 instead of the 345 it showed under
        // roll input, so both ailerons now deflect the same way.
        Assert.Equal(15f, a.goAileronRight.transform.localEulerAngles.x, 2);
        Assert.Equal(20f, a.goRudderV.transform.localEulerAngles.x, 2);

        a.AileronRudder = false;
        Input.axes["Horizontal"] = 1;
        Input.axes["Vertical"] = 0;
        Run(0.04f);
        // With AileronRudder off, the same full roll input gives double the aileron travel, 30 and
        // 330, and the rudder still reads 345.
        Assert.Equal(30f, a.goAileronLeft.transform.localEulerAngles.x, 2);
        Assert.Equal(330f, a.goAileronRight.transform.localEulerAngles.x, 2);
        Assert.Equal(345f, a.goRudder.transform.localEulerAngles.y, 2);

        a.SetWings(20);
        // SetWings takes effect without a Run, and 20 reads back as 340 about y.
        Assert.Equal(340f, a.goWingSx.transform.localEulerAngles.y, 2);
    }

    [Fact]
    public void StickTurnsAndClimbsThrottleAndAirbrakeSetTheSpeedAndAStallSinks()
    {
        // In the first block, the airbrake takes about 10 off a speed of 100 within a second,
        // holding "e" raises the speed above 105, and holding "q" for 8 seconds drops it to about
        // 60 while the aircraft sinks faster than 1.5 per second.
        Fly(0, 1000, 100, new LevelStep());
        Run(0.5f);
        InputManager.ActiveInputManager.Airbrake = 1;
        Run(1);
        Assert.InRange(Body.velocity.magnitude, 89f, 91f);
        InputManager.ActiveInputManager.Airbrake = 0;
        Input.keysHeld.Add("e");
        Run(2);
        Assert.True(Body.velocity.magnitude > 105);
        Input.keysHeld[0] = "q";
        Run(8);
        Assert.InRange(Body.velocity.magnitude, 55f, 65f);
        Assert.True(Body.velocity.y < -1.5f);

        Input.axes["Vertical"] = 1;
        Run(1);
        // An x angle of about 315 means about -45 degrees about x, with the aircraft climbing at
        // more than 25 per second.
        Assert.InRange(S.AircraftGo.transform.eulerAngles.x, 313f, 317f);
        Assert.True(Body.velocity.y > 25);
        Input.axes["Vertical"] = 0;
        Input.axes["Horizontal"] = 1;
        Run(0.5f);
        Input.axes["Horizontal"] = 0;
        // The heading is sampled after the stick is centred, so the 18 to 24 degree change is the
        // turn from the bank held at about 315 on z.
        float heading = S.AircraftGo.transform.eulerAngles.y;
        Run(1);
        Assert.InRange(S.AircraftGo.transform.eulerAngles.z, 313f, 317f);
        Assert.InRange(S.AircraftGo.transform.eulerAngles.y - heading, 18f, 24f);

        // On the ground, full stick leaves pitch and roll at 0 and only turns the heading, by 28
        // to 31 degrees in one second.
        Ground(Col("field"));
        heading = S.AircraftGo.transform.eulerAngles.y;
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 1;
        Run(1);
        Assert.Equal(0f, S.AircraftGo.transform.eulerAngles.x, 3);
        Assert.Equal(0f, S.AircraftGo.transform.eulerAngles.z, 3);
        Assert.InRange(S.AircraftGo.transform.eulerAngles.y - heading, 28f, 31f);

        // Idle ("q" is still held) with the airbrake out stops the aircraft and holds it.
        Input.axes["Horizontal"] = Input.axes["Vertical"] = 0;
        InputManager.ActiveInputManager.Airbrake = 1;
        Run(5);
        Vector3 stop = S.AircraftGo.transform.position;
        Run(5);
        // The position taken after the first 5 seconds must match the one after 10 seconds to
        // three decimals.
        Assert.Equal(0f, Vector3.Distance(stop, S.AircraftGo.transform.position), 3);
    }

    [Theory]
    [InlineData(false, 80, 0, "runway", true)]
    [InlineData(true, 210, 0, "runway", true)]
    [InlineData(true, 170, 0, "ponte", true)]
    [InlineData(true, 80, 20, "runway", true)]
    [InlineData(true, 170, 5, "runway", false)]
    public void TouchdownPastALimitOrWithoutTheGearCrashes(bool gear, float speed, float noseDown, string ground, bool crash)
    {
        Fly(0, 50, speed, new LevelStep());
        if (!gear)
            S.Aircraft.GearUp();
        Run(0.5f);
        // The attitude is set in the air, and 0.04 s pass before ground contact, so the touchdown
        // happens with the new nose angle.
        S.AircraftGo.transform.eulerAngles = new Vector3(noseDown, 0, 0);
        Run(0.04f);
        Ground(ground == "ponte" ? S.Ponte.GetComponent<Collider>() : Col(ground));
        Run(0.1f);
        Assert.Equal(crash, S.Aircraft.Stato == eAereoState.COLLISIONETERRA);
        Assert.Equal(crash ? eGameState.GAMEOVER : eGameState.PLAYING, Master.GameState);
        // A ground crash leaves the intact model visible, unlike the ocean crash below.
        Assert.True(S.Aircraft.goModel.active);
    }

    [Fact]
    public void PilotKeysMoveTheGearInFiveSecondsAndTheHook()
    {
        Play<Level_F18_CarrierLanding>(s => s.Level.StartCarrello = eGearState.TOUP);
        GUITextureGear icon = Scene.Part("gearIcon", S.GUIControls).AddComponent<GUITextureGear>();
        icon.gameObject.AddComponent<GUITexture>().texture = new Texture2D(64, 64);
        WheelCollider front = S.Aircraft.goWheelFront.GetComponent<WheelCollider>();
        // A radius of 0 and hidden landing meshes confirm the gear starts up.
        Assert.Equal(0f, front.radius);
        Assert.False(S.Aircraft.goLandingMeshesOn[0].GetComponent<MeshRenderer>().enabled);

        Input.keysDown.Add("g");
        Run(0.02f);
        // At the first frame of lowering, the gear animation runs backwards at speed -1, the front
        // wheel collider gets its 0.3 radius at once, and the gear sound starts.
        Assert.Equal(-1f, S.Aircraft.goModel.GetComponent<Animation>()["gear"].speed);
        Assert.Equal(eGearState.TODOWN, S.Aircraft.LandingGearState);
        Assert.Equal(0.3f, front.radius);
        Assert.True(Playing(S.Aircraft.goAudioGear));
        Run(1);
        Assert.Equal(1f, icon.CurrentAlpha);
        Run(4.1f);
        // By about 5.1 seconds after the key the gear is DOWN and the icon no longer shows it
        // moving.
        Assert.Equal(eGearState.DOWN, S.Aircraft.LandingGearState);
        Assert.False(icon.MovingGear);

        Input.keysDown.Add("h");
        Run(0.02f);
        Assert.True(S.Aircraft.HookEnabled);
        Input.keysDown.Add("g");
        Run(0.02f);
        // Raising the gear also retracts the hook; the wheel keeps its 0.3 radius until the gear
        // is fully UP about 5 seconds later.
        Assert.False(S.Aircraft.HookEnabled);
        Assert.Equal(eGearState.TOUP, S.Aircraft.LandingGearState);
        Assert.Equal(0.3f, front.radius);
        Run(5.1f);
        Assert.Equal(eGearState.UP, S.Aircraft.LandingGearState);
        Assert.Equal(0f, front.radius);
    }

    [Fact]
    public void GearStartingToGoDownIsShown()
    {
        Play<Level_F18_CarrierLanding>(s => s.Level.StartCarrello = eGearState.TODOWN);
        // A level starting with the gear going down begins already DOWN, with no Run needed.
        Assert.Equal(eGearState.DOWN, S.Aircraft.LandingGearState);
        Assert.Equal(0.3f, S.Aircraft.goWheelFront.GetComponent<WheelCollider>().radius);
    }

    [Fact]
    public void HitsCrackTheHealthAndTheLastOneExplodes()
    {
        Play<Level_F18_CarrierLanding>();
        S.Aircraft.Hit(250);
        GUITexture cracks = S.Gui.GetComponentInChildren<GUIHealth>().GetComponent<GUITexture>();
        // The first hit of 250 shows the Broken1 crack texture and plays the metal sound; the
        // second explodes the aircraft, and the game ends 0.1 s later.
        Assert.True(cracks.enabled);
        Assert.Same(S.Gui.GetComponentInChildren<GUIHealth>().Broken1, cracks.texture);
        Assert.True(Playing(S.Aircraft.goAudioMetal));
        S.Aircraft.Hit(250);
        Assert.Equal(eAereoState.ESPLOSO, S.Aircraft.Stato);
        Run(0.1f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
    }

    [Fact]
    public void CrashInTheOceanWrecksTheAircraftAndEndsTheMission()
    {
        Play<Level_F18_CarrierLanding>();
        S.Aircraft.Collisione("Ocean");
        Assert.True(S.Aircraft.goModelDestroyed.active);
        Assert.False(S.Aircraft.goModel.active);
        // Assert.False with != goes through the stub's == operator, so a destroyed object found by
        // name counts as absent; Assert.Null would see only a real null reference.
        Assert.False(GameObject.Find("Shadow") != null);
        Assert.True(S.Aircraft.goExplosion.GetComponent<ParticleEmitter>().emit);
        Assert.True(S.Aircraft.goSplash.GetComponent<ParticleEmitter>().emit);
        // The splash is placed at sea level and the ocean's box collider centre is lowered to -6.
        Assert.Equal(0f, S.Aircraft.goSplash.transform.position.y);
        Assert.Equal(-6f, GameObject.Find("Ocean").GetComponent<BoxCollider>().center.y);
        Run(0.1f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("Mission Failed. Your aircraft has been destroyed.", Text("GUIMessage"));
    }

    [Fact]
    public void GroundCrashSlidesWithTheModelIntactAndEndsTheMission()
    {
        Play<Level_F18_CarrierLanding>();
        Run(0.5f);
        S.Aircraft.CollisioneTerra();
        Assert.True(S.Aircraft.goModel.active);
        // In a ground crash the body keeps the aircraft's velocity so it slides, and all three
        // wheel colliders are switched off.
        Assert.Equal(S.Aircraft.Velocity, Body.velocity);
        foreach (GameObject wheel in new GameObject[] { S.Aircraft.goWheelFront, S.Aircraft.goWheelLeft, S.Aircraft.goWheelRight })
            Assert.False(wheel.GetComponent<Collider>().enabled);
        Run(0.1f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
    }

    [Fact]
    public void CollisionWrecksTheAircraftUnlessTheColliderIsIgnored()
    {
        Play<Level_F18_CarrierLanding>();
        Run(0.5f);
        // IgnoreColliders is a semicolon-separated list, so cavo2 is ignored. A collider tagged
        // Radar is ignored as well, while an unlisted one such as hill explodes the aircraft.
        S.AircraftGo.GetComponent<Collisione>().IgnoreColliders = "cavo1;cavo2";
        Collider radar = Col("radarBeam");
        radar.gameObject.tag = "Radar";
        // SendMessage delivers the collider to every MonoBehaviour on the aircraft object that has
        // a matching OnTriggerEnter.
        S.AircraftGo.SendMessage("OnTriggerEnter", GameObject.Find("cavo2").GetComponent<Collider>());
        S.AircraftGo.SendMessage("OnTriggerEnter", radar);
        Assert.Equal(eAereoState.NORMALE, S.Aircraft.Stato);
        S.AircraftGo.SendMessage("OnTriggerEnter", Col("hill"));
        Assert.Equal(eAereoState.ESPLOSO, S.Aircraft.Stato);
    }

    [Fact]
    public void PauseStopsTheEngineAndResumesWhatWasSounding()
    {
        Play<Level_F18_CarrierLanding>();
        S.Aircraft.goAudioTurbina.GetComponent<AudioSource>().Play();
        S.Aircraft.SetLandingGearUp();
        Master.Paused = true;
        // Pausing silences both the engine and the moving gear, and unpausing restarts both. After
        // an explosion, unpausing restarts only the explosion sound and not the engine.
        Assert.False(Playing(S.Aircraft.goAudioTurbina));
        Assert.False(Playing(S.Aircraft.goAudioGear));
        Master.Paused = false;
        Assert.True(Playing(S.Aircraft.goAudioTurbina));
        Assert.True(Playing(S.Aircraft.goAudioGear));

        S.Aircraft.Collisione("hill");
        Master.Paused = true;
        Master.Paused = false;
        Assert.False(Playing(S.Aircraft.goAudioTurbina));
        Assert.True(Playing(S.Aircraft.goAudioExplosion));
    }

    [Fact]
    public void PauseKeepsTheEngineAfterAWin()
    {
        Fly(0, 120, 80);
        Assert.Equal(eGameState.WIN, Master.GameState);
        S.Aircraft.goAudioTurbina.GetComponent<AudioSource>().Play();
        Master.Paused = true;
        // Once the game is won, pausing leaves the engine sound playing.
        Assert.True(Playing(S.Aircraft.goAudioTurbina));
    }

    [Theory]
    [InlineData(false, 60, true, "cavo2", 0)]
    [InlineData(true, 140, true, "cavo2", 0)]
    [InlineData(true, 60, false, "cavo2", 0)]
    [InlineData(true, 60, true, "antenna", 0)]
    [InlineData(true, 60, true, "cavo4", 4)]
    public void HookCatchesAWireOnlyDownOnTheDeckBelow130(bool hook, float speed, bool onDeck, string wire, int caught)
    {
        Play<Level_F18_CarrierLanding>(s => { s.Level.StartY = 20; s.Level.StartSpeed = speed; });
        if (onDeck)
            Ground(S.Ponte.GetComponent<Collider>());
        S.Aircraft.HookEnabled = hook;
        Run(0.5f);
        S.Hook.SendMessage("OnTriggerEnter", Col(wire));
        Assert.Equal(caught, S.Aircraft.WireNumber);
    }

    [Fact]
    public void StopOnARoadReloadsAndMovingAgainIsBackOnTheGround()
    {
        GameObject airbase = new GameObject("base1");
        Collider road = Col("strada", airbase);
        Fly(0, 0, 0, new LevelStep());
        Ground(road);
        Run(0.5f);
        S.Aircraft.Hit(100);
        // Stopped on a road of an object named base1, the aircraft counts as landed at base. Its
        // health goes back to InitialHealth, and a weapons object is instantiated, named with the
        // "(Clone)" suffix that CloneTree adds.
        S.Hook.SendMessage("OnTriggerStay", road);
        Assert.Equal(eAereoState.ATTERRATOBASE, S.Aircraft.Stato);
        Assert.Equal(S.Aircraft.InitialHealth, S.Aircraft.Health);
        Assert.NotNull(GameObject.Find("Weapons(Clone)"));
        Run(0.5f);
        Assert.Equal(eAereoState.ATTERRATOBASE, S.Aircraft.Stato);

        Body.velocity = new Vector3(0, 0, 5);
        Run(0.1f);
        S.Hook.SendMessage("OnTriggerStay", road);
        // Moving at 5 on the road gives ATERRA, and stopping again returns to ATTERRATOBASE.
        // Touching grass gives ATERRA with no trigger message at all.
        Assert.Equal(eAereoState.ATERRA, S.Aircraft.Stato);
        Body.velocity = Vector3.zero;
        Run(0.1f);
        S.Hook.SendMessage("OnTriggerStay", road);
        Assert.Equal(eAereoState.ATTERRATOBASE, S.Aircraft.Stato);
        Ground(Col("grass"));
        Run(0.1f);
        Assert.Equal(eAereoState.ATERRA, S.Aircraft.Stato);

        // Even after GameOver, a stop on the road still counts as landed at base.
        S.Level.GameOver("");
        Ground(road);
        Run(0.1f);
        S.Hook.SendMessage("OnTriggerStay", road);
        Assert.Equal(eAereoState.ATTERRATOBASE, S.Aircraft.Stato);
    }

    [Fact]
    public void LaunchButtonLaunchesOnce()
    {
        Play<Level_F18_CarrierFreeflight>(s => { s.Level.StartZ = 0; s.Level.StartY = 20; });
        Ground(S.Ponte.GetComponent<Collider>());
        GUILaunch launch = S.GUIControls.GetComponentInChildren<GUILaunch>();
        Run(0.5f);
        Input.keysDown.Add("joystick button 1");
        Run(0.02f);
        // The first press launches the aircraft to 80 along z, sets full throttle, starts the
        // launch smoke and disables the launch button.
        Assert.Equal(80f, Body.velocity.z, 2);
        Assert.Equal(1f, InputManager.ActiveInputManager.Potenza);
        Assert.True(S.Aircraft.goSmokeLaunch.GetComponent<ParticleEmitter>().emit);
        Assert.False(launch.enabled);
        Input.keysDown.Add("joystick button 1");
        Run(0.02f);
        // The second press adds only 0.2, the aircraft's own acceleration, so the catapult does
        // not fire twice.
        Assert.Equal(80.2f, Body.velocity.z, 2);
        Ground(null);
        Run(0.1f);
        // Leaving the deck with Ground(null) stops the launch smoke.
        Assert.False(S.Aircraft.goSmokeLaunch.GetComponent<ParticleEmitter>().emit);
    }
}
