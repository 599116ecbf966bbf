/*
 * Checks the HUD readouts against a running level: speed, altitude, distance, the target label and
 * marks, the gear and stall icons, the reconnaissance bar and camera, and the frame counter. Each
 * test reads GUIText, GUITexture or component state after a few simulated seconds.
 */
using UnityEngine;
using Xunit;

public class HudTests : GameTest
{
    [Fact]
    public void SpeedShowsKnotsRedNearTheStallInFlight()
    {
        Material green = new Material(), red = new Material();
        Play<Level_F18_CarrierLanding>();
        GUISpeed guiSpeed = S.Gui.GetComponentInChildren<GUISpeed>();
        // These materials are swapped in so the test can tell by reference which one the speed
        // text uses.
        guiSpeed.GreenMaterial = green;
        guiSpeed.RedMaterial = red;
        Run(1);
        Assert.Equal("156", Text("GUISpeed"));
        Assert.Same(red, guiSpeed.GetComponent<GUIText>().material);
        // On the deck the speed text turns green, so red applies only in flight.
        Ground(S.Ponte.GetComponent<Collider>());
        Run(0.6f);
        Assert.Same(green, guiSpeed.GetComponent<GUIText>().material);
    }

    [Fact]
    public void AltitudeShowsFeet()
    {
        // StartY 1000 m reads as 3,281 feet (1000 × 3.28084 = 3280.8, rounded). The GUIText uses a
        // group separator; the TextMesh does not.
        Play<Level_F18_CarrierLanding>(s => s.Level.StartY = 1000);
        TextMesh mesh = Make<TextMesh>("altitude3d");
        mesh.gameObject.AddComponent<GUIAlt>();
        mesh.gameObject.active = true;
        Run(1);
        Assert.Equal("3,281", Text("GUIAlt"));
        Assert.Equal("3281", mesh.text);
    }

    [Fact]
    public void DistanceToTargetShowsNauticalMiles()
    {
        // 9260 m is 5.0 nautical miles of 1852 m. Speed 0 keeps the distance fixed while the
        // reading updates.
        Play<Level_F18_CarrierLanding>(s => { s.Level.StartZ = -9260; s.Level.StartSpeed = 0; });
        Run(1.1f);
        Assert.Equal("5.0", Text("GUIDistance"));
    }

    [Fact]
    public void LabelShowsTheCurrentTarget()
    {
        Play<Level_F18_CarrierLanding>();
        Run(0.1f);
        Assert.Equal("CAR", Text("GUILabelTarget"));
    }

    [Fact]
    public void TargetMarksShowTheWaypointFarAndLockTheTargetInRange()
    {
        GameObject tank = Target("TGT", new Vector3(0, 0, 1500));
        tank.AddComponent<DestroyableTarget>();
        // The start is 2000 before the origin waypoint, with the tank 1500 past it, so only the
        // waypoint mark shows.
        Fly(-2000, 120, 0,
            new LevelStep_FlyTo { TargetGO = Target("wp", Vector3.zero), Distance = 100 },
            new LevelStep_DestroyTarget { TargetGO = tank, TargetName = "TGT" });
        GUITargetMark mark = S.Gui.GetComponentInChildren<GUITargetMark>();
        Run(0.1f);
        Assert.True(mark.Waypoint.GetComponent<GUITexture>().enabled);
        Assert.False(mark.Target.GetComponent<GUITexture>().enabled);

        // Moved near the tank, the level enters combat mode and shows the TGT mark. The target
        // counts as acquired only after Ricarica(true).
        S.AircraftGo.transform.position = new Vector3(0, 50, -50);
        Run(0.1f);
        Assert.True(S.Level.CombactMode);
        Assert.True(mark.Target.GetComponent<GUITexture>().enabled);
        Assert.Equal("TGT", mark.TargetID.GetComponent<GUIText>().text);
        Assert.False(S.Level.TargetAcquired);
        S.Level.Ricarica(true);
        Run(0.1f);
        Assert.True(S.Level.TargetAcquired);
        Assert.True(mark.TargetAquired.GetComponent<GUITexture>().enabled);
        // Flagging the tank as an air target drops the lock.
        tank.GetComponent<TargetTag>().IsAirTarget = true;
        Run(0.1f);
        Assert.False(S.Level.TargetAcquired);

        tank.GetComponent<TargetTag>().IsAirTarget = false;
        // At z 2500 the tank is 1000 behind; the mark hides and the lock is not regained.
        S.AircraftGo.transform.position = new Vector3(0, 50, 2500);
        Run(0.1f);
        Assert.False(mark.Target.GetComponent<GUITexture>().enabled);
        Assert.False(S.Level.TargetAcquired);
    }

    [Fact]
    public void GearIconFadesInWhileGearOrBrakeMoves()
    {
        GUITextureGear gear = Make<GUITextureGear>("gear");
        GUITexture icon = gear.gameObject.AddComponent<GUITexture>();
        icon.texture = new Texture2D(64, 64);
        gear.gameObject.active = true;
        gear.MovingGear = true;
        Run(1);
        // While gear or brake moves, the icon fades to full alpha; after both stop, it settles at
        // 0.1 within two seconds.
        Assert.Equal(1f, gear.CurrentAlpha);
        gear.MovingBrake = true;
        gear.MovingGear = false;
        Run(1);
        Assert.Equal(1f, icon.color.a);
        gear.MovingBrake = false;
        Run(2);
        Assert.Equal(0.1f, icon.color.a);
    }

    [Fact]
    public void StallIconShowsWhileTheAircraftStalls()
    {
        // At speed 50 the aircraft stalls. Pausing and resuming must leave the alarm playing, and
        // at 100 both the icon and the alarm go off.
        Play<Level_F18_CarrierLanding>(s => s.Level.StartSpeed = 50);
        Run(0.5f);
        GUIStall stall = S.Gui.GetComponentInChildren<GUIStall>();
        Assert.True(stall.GetComponent<GUITexture>().enabled);
        Master.Paused = true;
        Master.Paused = false;
        Assert.True(Playing(S.Aircraft.goAudioAlarm));
        Body.velocity = new Vector3(0, 0, 100);
        Run(0.1f);
        Assert.False(stall.GetComponent<GUITexture>().enabled);
        Assert.False(Playing(S.Aircraft.goAudioAlarm));
    }

    [Fact]
    public void TimeBarAndTargetCameraFollowTheReconnaissance()
    {
        GUITargetCamera camera = Recon(2);
        Run(1);
        GUITexture bar = S.Gui.GetComponentInChildren<GUITimeRec>().GetComponent<GUITexture>();
        Assert.True(bar.enabled);
        // Halfway through the two-second recon, the bar's height is about 0.5. The camera rect is
        // 384 × 216 centred on (960, 540), and by 2.2 s both are off.
        Assert.InRange(bar.transform.localScale.y, 0.45f, 0.55f);
        Assert.True(camera.GetComponent<Camera>().enabled);
        Assert.Equal(new Rect(768, 432, 384, 216), camera.GetComponent<Camera>().pixelRect);
        Assert.Equal(S.AircraftGo.transform.position, camera.transform.position);
        Run(1.2f);
        Assert.False(bar.enabled);
        Assert.False(camera.GetComponent<Camera>().enabled);
    }

    [Fact]
    public void FrameRateShowsFramesPerSecond()
    {
        fps counter = Make<fps>("fps");
        counter.gameObject.AddComponent<GUIText>();
        counter.gameObject.active = true;
        Run(0.6f);
        // After 0.6 s of steps, the counter is expected to show 50.
        Assert.Equal("50", counter.GetComponent<GUIText>().text);
    }
}
