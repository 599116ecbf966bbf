/*
 * Checks systems around the flight: replay of a recorded carrier landing, replay objects made from
 * resources, graphics quality, the licence check, repetition limits, and the remote controller
 * start. Global state is put into PlayerPrefs, Application and Resources before the component
 * under test is made active, so it is in place when that component starts. Several tests then
 * build fresh instances to show that the stored state is read back.
 */
using System;
using UnityEngine;
using Xunit;

public class SystemTests : GameTest
{
    [Fact]
    public void ReplayPlaysTheRecordingBackThroughTheReplayCamera()
    {
        // Start 100 back, 20 up, at 60. Catching the "cavo1" wire wins the landing.
        Play<Level_F18_CarrierLanding>(s => { s.Level.StartZ = -100; s.Level.StartY = 20; s.Level.StartSpeed = 60; });
        CatchWire("cavo1");
        Assert.Equal(eGameState.WIN, Master.GameState);

        // Still moving when the replay starts, as a sliding wreck is.
        Body.velocity = new Vector3(0, 0, 80);
        ((Level_Replay)S.Level).StartReplay();
        Assert.True(Master.Replay && Body.isKinematic);
        // The replay rewinds the aircraft to the recorded start, not to where it stopped.
        Assert.Equal(new Vector3(0, 20, -100), S.AircraftGo.transform.position);
        Assert.False(S.Carrier.GetComponent<TrajectoryControllerSimple>().enabled);
        Assert.False(GameObject.Find("CameraGroup").GetComponent<CameraSmooth>().enabled);
        Assert.Equal("ReplayCameraDeck", S.MainCamera.transform.parent.name);
        Assert.Equal("Deck camera", Text("GUICameraTitle"));
        Run(0.4f);
        // Playback follows the recording, not the 80 set above. -100 plus 60 times 0.4 is -76,
        // inside the range.
        Assert.InRange(S.AircraftGo.transform.position.z, -77f, -75f);
        Assert.False(Playing(S.Aircraft.goAudioAlarm));
    }

    [Fact]
    public void ReplayInstanceIsMadeFromItsResource()
    {
        Scene.Prefab("Elements/tank");
        ReplayObject.CreateInstance("Elements/tank");
        // Unity names instantiated copies with a "(Clone)" suffix, which is how the instance is
        // found.
        Assert.NotNull(GameObject.Find("tank(Clone)"));
    }

    [Fact]
    public void QualityComesFromTheProcessorsFirstAndTheStoredChoiceAfter()
    {
        QualityStartup startup = Make<QualityStartup>("quality");
        startup.gameObject.active = true;
        int cores = SystemInfo.processorCount;
        // Four or more cores give level 3, two or three give 1, and a single core gives 0.
        Assert.Equal(cores >= 4 ? 3 : cores > 1 ? 1 : 0, QualitySettings.GetQualityLevel());
        PlayerPrefs.SetString("DetailLevel", "Details Full");
        // A stored "Details Full" choice overrides the processor-based level when quality is set
        // again.
        startup.SetQuality();
        Assert.Equal(3, QualitySettings.GetQualityLevel());

        Material high = new Material();
        Resources.Add("Materials/high", high);
        QualityMaterials materials = Make<QualityMaterials>("terrain");
        materials.gameObject.AddComponent<MeshRenderer>();
        materials.HighMaterial = "Materials/high";
        materials.gameObject.active = true;
        // The path is loaded from Resources and its material is put on the renderer when the
        // object becomes active.
        Assert.Same(high, materials.GetComponent<MeshRenderer>().material);
    }

    [Theory]
    [InlineData(true, -1, 0, true)]
    [InlineData(false, 0, 0, true)]
    [InlineData(false, -1, 1, false)]
    public void LicenceRefusalOpensTheNotGenuineMenu(bool online, int storedGn, int gn, bool refused)
    {
        // Case one: online with nothing stored refuses and stores 0. Case two: offline with a
        // stored 0 still refuses. Case three: offline with nothing stored opens no menu and leaves
        // the key unset.
        Application.internetReachability = online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
        if (storedGn >= 0)
        {
            PlayerPrefs.SetInt("gn", storedGn);
            PlayerPrefs.SetInt("gc", 1);
        }
        Scene.Prefab("Menu/notgenuine");
        Make<AnMenuController>("menus").gameObject.active = true;
        Make<AndroidLVL>("licence").gameObject.active = true;
        Run(0.1f);
        // The default of 1 lets the third case pass with "gn" never written.
        Assert.Equal(gn, PlayerPrefs.GetInt("gn", 1));
        Assert.Equal(refused, GameObject.Find("notgenuine(Clone)") != null);
    }

    [Fact]
    public void RepetitionsAreCountedPerStageAndKeptAcrossReloads()
    {
        // The last date is stored as DateTime ticks in text, keyed by the "ad" prefix, so an
        // hour-old value stands for an earlier repetition.
        string past = DateTime.Now.AddHours(-1).Ticks.ToString();
        PlayerPrefs.SetString("ad_last_repetition_date", past);
        Repetitions repetitions = new Repetitions("ad", "5:2");
        Assert.True(repetitions.CanRepeat());
        repetitions.IncreaseRepetition();
        // IncreaseRepetition records a repetition now, which blocks another one straight away.
        Assert.False(repetitions.CanRepeat());

        PlayerPrefs.SetString("ad_last_repetition_date", past);
        // A fresh instance reads the stored state, so setting the date back an hour allows a
        // repetition again.
        Assert.True(new Repetitions("ad", "5:2").CanRepeat());
        PlayerPrefs.SetInt("ad_repetition_count", 2);
        Assert.False(new Repetitions("ad", "5:2").CanRepeat());
        // With a second stage in the data the same stored count of 2 is allowed, but a date only
        // ten minutes old blocks it.
        Assert.True(new Repetitions("ad", "5:2;30:-1").CanRepeat());
        PlayerPrefs.SetString("ad_last_repetition_date", DateTime.Now.AddMinutes(-10).Ticks.ToString());
        Assert.False(new Repetitions("ad", "5:2;30:-1").CanRepeat());
    }

    [Fact]
    public void BadRepetitionDataIsRefused()
    {
        // One stage that does not parse makes the whole data invalid, and empty data never allows
        // a repetition.
        Assert.False(Repetitions.ValidateData("ad", "5:2;soon"));
        Assert.False(new Repetitions("ad", "").CanRepeat());
    }

    [Fact]
    public void RemoteControllerStartsPlaying()
    {
        GameObject remote = Make<RemoteController>("remote").gameObject;
        remote.AddComponent<InputManager>();
        remote.AddComponent<StateManager>();
        remote.active = true;
        // One 0.02-second frame is enough for the remote controller, with input and state managers
        // on its object, to put the game in PLAYING.
        Run(0.02f);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
    }
}
