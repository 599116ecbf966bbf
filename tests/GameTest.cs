using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an unloaded scene, empty PlayerPrefs and the game's start state.
/// </summary>
public abstract class GameTest
{
    protected Scene S;

    protected GameTest()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Master.GameState = eGameState.MENU;
        Master.Paused = false;
        Master.Replay = Master.IsMobile = Master.IsTablet = Master.LiteVersion = false;
        Master.InputKeyboard = true;
        Master.CurrentScenario = null;
        Master.Credits = 0;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        QualitySettings.SetQualityLevel(0);
    }

    protected Scene Play<T>(Action<Scene> setup = null) where T : Level, new()
    {
        S = Scene.Build<T>();
        if (setup != null)
            setup(S);
        S.Start();
        return S;
    }

    // A plain level with these steps; the aircraft starts at (0, y, z), heading north at speed,
    // with the throttle that holds it.
    protected Scene Fly(float z, float y, float speed, params LevelStep[] steps)
    {
        return Play<Level>(s =>
        {
            s.Level.StartZ = z;
            s.Level.StartY = y;
            s.Level.StartSpeed = speed;
            s.Level.StartPotenza = speed / 500;
            s.Level.Steps.AddRange(steps);
        });
    }

    // A reconnaissance of "site", 100 ahead of the aircraft standing on a field, then free flight.
    protected GUITargetCamera Recon(float duration, float altLimit = 0, float y = 120)
    {
        GameObject site = Target("site", new Vector3(0, 120, 100));
        Fly(0, y, 0, new LevelStep_Recoinssance { TargetGO = site, Distance = 500, Duration = duration, AltLimit = altLimit }, new LevelStep());
        Ground(Col("field"));
        return S.Gui.GetComponentInChildren<GUITargetCamera>();
    }

    protected static GameObject Target(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        go.AddComponent<TargetTag>().Name = name;
        return go;
    }

    protected static void Run(float seconds)
    {
        Scene.Run(seconds);
    }

    // An inactive object with one component: the test sets its fields, then activates it.
    protected static T Make<T>(string name) where T : Component, new()
    {
        return Scene.Root(name).AddComponent<T>();
    }

    protected static Collider Col(string name, GameObject parent = null, int layer = 0)
    {
        GameObject go = parent == null ? new GameObject(name) : Scene.Part(name, parent);
        go.layer = layer;
        return go.AddComponent<BoxCollider>();
    }

    protected void Ground(Collider ground)
    {
        foreach (GameObject wheel in new GameObject[] { S.Aircraft.goWheelFront, S.Aircraft.goWheelLeft, S.Aircraft.goWheelRight })
            wheel.GetComponent<WheelCollider>().ground = ground;
    }

    // On the deck with the hook down: the hook meets the wire, then the last one as the arrest
    // runs its course.
    protected void CatchWire(string wire)
    {
        Ground(S.Ponte.GetComponent<Collider>());
        S.Aircraft.HookEnabled = true;
        Run(0.5f);
        S.Hook.SendMessage("OnTriggerEnter", GameObject.Find(wire).GetComponent<Collider>());
        Run(0.5f);
        S.Hook.SendMessage("OnTriggerEnter", GameObject.Find("cavo4").GetComponent<Collider>());
        Run(2);
    }

    protected Rigidbody Body
    {
        get { return S.AircraftGo.GetComponent<Rigidbody>(); }
    }

    protected static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<GUIText>().text;
    }

    protected static bool Playing(GameObject go)
    {
        return go.GetComponent<AudioSource>().isPlaying;
    }

    protected static AudioClip Clip(string path, float seconds = 1)
    {
        AudioClip clip = AudioClip.Create(path.Substring(path.LastIndexOf('/') + 1), (int)(seconds * 1000), 1, 1000, false);
        Resources.Add(path, clip);
        return clip;
    }
}
