/*
 * Checks the effects tied to the aircraft and scene: the shadow projector, wheel smoke, boat
 * trails on water, the sonic boom, clouds, music and the radio. Most tests start the
 * carrier-landing level. They set the aircraft's body, wheel grounds or trigger messages, run a
 * few steps, then read emitter or audio state. Trigger callbacks are sent with SendMessage rather
 * than raised by physics.
 */
using UnityEngine;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void ShadowFollowsTheAircraftHeadingOnlyAndNarrowsWithRoll()
    {
        Play<Level_F18_CarrierLanding>();
        // Pitch 20, yaw 30, roll 60. The shadow keeps only the yaw, so its up is (sin 30°, 0, cos
        // 30°) = (0.5, 0, 0.866), and its aspect ratio is cos 60° = 0.5.
        S.AircraftGo.transform.eulerAngles = new Vector3(20, 30, 60);
        Run(0.1f);
        Transform shadow = GameObject.Find("Shadow").transform;
        Assert.Equal(S.AircraftGo.transform.position, shadow.position);
        Assert.Equal(Vector3.down, shadow.forward);
        Assert.Equal(new Vector3(0.5f, 0, 0.8660254f), shadow.up);
        Assert.Equal(0.5f, shadow.GetComponent<Projector>().aspectRatio, 4);
    }

    [Fact]
    public void WheelsSmokeAtTheFirstNamedTouchdownAfterASpawnAndInTheReplay()
    {
        Play<Level_F18_CarrierLanding>(s => s.Level.StartSpeed = 0);
        ParticleEmitter smoke = S.Aircraft.goWheelLeft.GetComponent<ParticleEmitter>();
        Run(0.5f);
        // Grounding on grass makes no smoke; only the collider named pista does.
        Ground(Col("grass"));
        Run(0.1f);
        Assert.False(smoke.emit);
        Collider pista = Col("pista");
        Ground(pista);
        Run(0.02f);
        Assert.True(smoke.emit);
        // The puff ends within 0.6 s. Lifting off and touching pista again gives no smoke, because
        // only the first touchdown after a spawn counts.
        Run(0.6f);
        Assert.False(smoke.emit);
        Ground(null);
        Run(0.1f);
        Ground(pista);
        Run(0.1f);
        Assert.False(smoke.emit);

        ((Level_Replay)S.Level).StartReplay();
        Run(0.4f);
        Assert.True(smoke.emit);
        Assert.False(S.Aircraft.goWheelLeft.GetComponent<WheelCollider>().enabled);
    }

    [Fact]
    public void BoatTrailsEmitOnTheWaterByTheAircraftSpeed()
    {
        // Throttle 0.06 is 30/500, the speed-over-500 rule Fly uses to hold a speed.
        Play<Level_F18_CarrierLanding>(s => { s.Level.StartSpeed = 30; s.Level.StartPotenza = 0.06f; });
        // The ocean is ignored for collisions, so the aircraft meets it only through trigger
        // messages.
        S.AircraftGo.GetComponent<Collisione>().IgnoreColliders = "Ocean";
        AircraftBoatTrail trail = S.AircraftGo.AddComponent<AircraftBoatTrail>();
        ParticleEmitter[] trails = new ParticleEmitter[4];
        for (int i = 0; i < 4; i++)
            trails[i] = Scene.Part("trail" + i, S.AircraftGo).AddComponent<ParticleEmitter>();
        trail.BoatTrail = trails[0].gameObject;
        trail.BoatTrail1 = trails[1].gameObject;
        trail.BoatTrail2 = trails[2].gameObject;
        trail.BoatTrail3 = trails[3].gameObject;
        Collider ocean = GameObject.Find("Ocean").GetComponent<Collider>();
        Ground(ocean);
        Run(0.5f);
        S.AircraftGo.SendMessage("OnTriggerEnter", ocean);
        S.AircraftGo.SendMessage("OnTriggerStay", ocean);
        // At speed 30 on water, trail 0 sits at height 0.2 and emits 9 to 14, trail 1 emits up to
        // 20, and trail 3 is on.
        Assert.Equal(0.2f, trails[0].transform.position.y, 4);
        Assert.Equal(9f, trails[0].minEmission, 3);
        Assert.Equal(14f, trails[0].maxEmission, 3);
        Assert.Equal(20f, trails[1].maxEmission, 3);
        Assert.True(trails[3].emit);

        // Slowed to 5, only trail 0 keeps emitting, and leaving the water trigger turns it off.
        Body.velocity = new Vector3(0, 0, 5);
        Run(0.1f);
        S.AircraftGo.SendMessage("OnTriggerStay", ocean);
        Assert.True(trails[0].emit);
        Assert.False(trails[1].emit);
        S.AircraftGo.SendMessage("OnTriggerExit", ocean);
        Assert.False(trails[0].emit);
    }

    [Fact]
    public void SonicBoomSoundsOnceEachTimeSpeedCrossesUpThrough330FromBelow320()
    {
        Play<Level_F18_CarrierLanding>(s => s.Level.StartSpeed = 300);
        GameObject boom = new GameObject("boom");
        boom.AddComponent<AudioSource>().clip = AudioClip.Create("boom", 500, 1, 1000, false);
        boom.AddComponent<SonicBoom>();
        // Traced speeds: 300 arms it, and 340 crosses 330 and booms. The second 340 stays silent.
        // 325 stays above 320, so there is no re-arm. 310 re-arms, and the last 340 booms again.
        float[] speeds = { 300, 340, 340, 325, 340, 310, 340 };
        bool[] booms = { false, true, false, false, false, false, true };
        for (int i = 0; i < speeds.Length; i++)
        {
            Body.velocity = new Vector3(0, 0, speeds[i]);
            InputManager.ActiveInputManager.Potenza = speeds[i] / 500;
            Run(0.1f);
            Assert.Equal(booms[i], Playing(boom));
            // The clip is 500 samples at 1000 Hz, half a second, so this wait lets it finish
            // before the next check.
            Run(0.5f);
        }
    }

    [Fact]
    public void CloudsAreScatteredAroundTheStartPoint()
    {
        RandomClouds clouds = Make<RandomClouds>("clouds");
        ParticleEmitter emitter = clouds.gameObject.AddComponent<ParticleEmitter>();
        clouds.transform.position = new Vector3(1000, 0, -500);
        clouds.HeightMin = 150;
        clouds.HeightMax = 250;
        clouds.gameObject.active = true;
        Run(0.02f);
        // Expects twenty clouds, each within 200 of the start point in x and z, with heights
        // between HeightMin and HeightMax.
        Assert.Equal(20, emitter.particles.Length);
        foreach (Particle cloud in emitter.particles)
        {
            Assert.InRange(cloud.position.x, 800, 1200);
            Assert.InRange(cloud.position.y, 150, 250);
            Assert.InRange(cloud.position.z, -700, -300);
        }
    }

    [Fact]
    public void MusicPlaysARandomClip()
    {
        // Clip registers both paths under Resources, so the random pick must be one of these two.
        AudioClip[] clips = { Clip("Music/a", 60), Clip("Music/b", 60) };
        RandomMusic music = Make<RandomMusic>("music");
        music.gameObject.AddComponent<AudioSource>();
        music.ClipResources = new string[] { "Music/a", "Music/b" };
        music.gameObject.active = true;
        Run(0.02f);
        Assert.Contains(music.GetComponent<AudioSource>().clip, clips);
        Assert.True(Playing(music.gameObject));
    }

    [Fact]
    public void RadioPlaysMessagesOneAfterAnother()
    {
        // Each clip lasts one second, so the second message starts between 0.9 and 1.1 s; once it
        // ends, the radio disables itself.
        AudioClip first = Clip("Audio/first"), second = Clip("Audio/second");
        AudioRadio radio = Make<AudioRadio>("radio");
        AudioSource source = radio.gameObject.AddComponent<AudioSource>();
        radio.gameObject.active = true;
        Run(0.02f);
        radio.AddAudioMessage("first");
        radio.AddAudioMessage("second");
        Assert.Same(first, source.clip);
        Run(0.9f);
        Assert.Same(first, source.clip);
        Run(0.2f);
        Assert.Same(second, source.clip);
        Assert.True(source.isPlaying);
        Run(1.1f);
        Assert.False(radio.enabled);
    }
}
