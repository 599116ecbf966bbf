/*
 * Builds a level's whole scene in code and then drives it frame by frame. Build makes each root
 * object inactive and records it in the static roots list, hangs named children under those roots
 * with Part, and fills in the fields that Aircraft, GUITargetMark, GUIHealth and Level read. It
 * also registers the materials and prefabs that later Resources.Load calls ask for. Start then
 * activates the roots, the level's root last, and steps one frame; Run steps further frames of
 * 0.02 s each. Build must come before Start, and each Build clears the roots that an earlier build
 * recorded.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The host's part: builds a level's scene as the engine would load it (objects, components, the
/// field values a scene holds, the prefabs and blank art it loads through Resources), then runs it
/// frame by frame through the stand-in.
/// </summary>
public class Scene
{
    /// <summary>
    /// Every one of these references is set during Build, so Program can read them as soon as Build
    /// returns.
    /// </summary>
    public GameObject Managers, Carrier, Ponte, AircraftGo, Hook, Gui, GUIControls, MainCamera, LevelGo;
    public Aircraft Aircraft;
    public Collider Fuse;
    public Level Level;

    /// <summary>
    /// Static, so all Scene instances share it. It holds every object made by Root, in creation
    /// order, except prefabs, and Start walks it to activate them.
    /// </summary>
    static List<GameObject> roots = new List<GameObject>();

    /// <summary>
    /// T is the concrete level. The level is built last, and its fields are assigned while its
    /// object is still inactive, so Level.Awake finds ActiveAircraftGo already set when Start
    /// activates it.
    /// </summary>
    public static Scene Build<T>() where T : Level, new()
    {
        // Without this, Start would also reactivate the roots of a previously built scene.
        roots.Clear();
        Scene s = new Scene();
        s.Managers = Root("Managers");
        s.Managers.AddComponent<InputManager>();
        s.Managers.AddComponent<StateManager>();
        s.Managers.AddComponent<AnMenuController>();
        s.Managers.AddComponent<AudioSource>();
        s.Managers.AddComponent<AudioRadio>();

        s.Carrier = Root("Carrier");
        s.Carrier.AddComponent<TargetTag>().Name = "CAR";
        s.Carrier.AddComponent<TrajectoryControllerSimple>().Speed = 0;
        s.Carrier.AddComponent<CarrierReplayController>();
        // The carrier root sits at the origin, so this child's world height is 20, which Program
        // takes as the deck. The aircraft starts at StartY 120, which is 100 above it, and 2000
        // back along z.
        s.Ponte = Part("ponte", s.Carrier);
        s.Ponte.AddComponent<BoxCollider>();
        s.Ponte.transform.localPosition = new Vector3(0, 20, 0);
        // This makes cavo1 to cavo4, each with a box collider. Program looks up cavo2 by name and
        // hands its collider to the hook.
        for (int i = 1; i <= 4; i++)
            Part("cavo" + i, s.Carrier).AddComponent<BoxCollider>();
        Root("Ocean").AddComponent<BoxCollider>();
        GameObject terrain = Root("Terrain");
        terrain.AddComponent<MeshRenderer>();
        terrain.AddComponent<MeshFilter>();
        terrain.AddComponent<MeshCollider>();

        GameObject cameras = Root("CameraGroup");
        cameras.AddComponent<CameraBriefing>();
        cameras.AddComponent<RotateAR2>().Speed = 0;
        cameras.AddComponent<CameraSmooth>();
        cameras.AddComponent<CameraTouch>();
        cameras.AddComponent<CameraGroupReplayController>();
        // Level.MainCamera points at this child, while the camera scripts sit on its CameraGroup
        // parent.
        s.MainCamera = Part("MainCamera", cameras);
        s.MainCamera.AddComponent<Camera>();
        ReplayCamera replayCamera = Root("ReplayCameraDeck").AddComponent<ReplayCamera>();
        replayCamera.ReplayCameraName = "Deck camera";
        replayCamera.enabled = false;
        GameObject shadow = Root("Shadow");
        shadow.AddComponent<Projector>();
        shadow.AddComponent<ShadowFollow>();

        s.Gui = Root("Gui");
        // Each readout carries a GUIText and its script on the same object. Program's Text helper
        // finds these objects by name and reads their GUIText.
        Part("GUISpeed", s.Gui).AddComponent<GUIText>().gameObject.AddComponent<GUISpeed>();
        Part("GUIAlt", s.Gui).AddComponent<GUIText>().gameObject.AddComponent<GUIAlt>();
        Part("GUIDistance", s.Gui).AddComponent<GUIText>().gameObject.AddComponent<GUIDistance>();
        Part("GUILabelTarget", s.Gui).AddComponent<GUIText>().gameObject.AddComponent<GUILabelTarget>();
        GUIStall stall = Part("GUIStall", s.Gui).AddComponent<GUIStall>();
        // The chained assignment disables both the texture and the GUIStall script.
        // Aircraft.FixedUpdate enables the script whenever it enters a stall.
        stall.gameObject.AddComponent<GUITexture>().enabled = stall.enabled = false;
        GameObject marks = Part("GUITargetMark", s.Gui);
        GUITargetMark mark = marks.AddComponent<GUITargetMark>();
        mark.Waypoint = Part("Waypoint", marks);
        mark.Target = Part("Target", marks);
        mark.TargetAquired = Part("TargetAquired", marks);
        foreach (GameObject go in new GameObject[] { mark.Waypoint, mark.Target, mark.TargetAquired })
            go.AddComponent<GUITexture>();
        mark.TargetID = Part("TargetID", marks);
        mark.TargetID.AddComponent<GUIText>();
        GUIHealth health = Part("GUIHealth", s.Gui).AddComponent<GUIHealth>();
        health.gameObject.AddComponent<GUITexture>();
        // GUIHealth gets two blank 64×64 textures, and Level.Ricarica calls its UpdateHealth.
        health.Broken1 = new Texture2D(64, 64);
        health.Broken2 = new Texture2D(64, 64);
        GUITimeRec timeBar = Part("GUITimeRec", s.Gui).AddComponent<GUITimeRec>();
        timeBar.gameObject.AddComponent<GUITexture>().enabled = false;
        GUITargetCamera targetCamera = Part("GUITargetCamera", s.Gui).AddComponent<GUITargetCamera>();
        targetCamera.gameObject.AddComponent<Camera>().enabled = false;
        targetCamera.Holder = Part("GUITargetCameraHolder", s.Gui).transform;
        // The holder is centred at 0.5, 0.5 and scaled to 0.2 of the screen in x and y.
        targetCamera.Holder.localPosition = new Vector3(0.5f, 0.5f, 0);
        targetCamera.Holder.localScale = new Vector3(0.2f, 0.2f, 1);
        // Both objects start disabled, like the stall warning and the launch button.
        timeBar.enabled = targetCamera.enabled = false;
        s.GUIControls = Root("GUIControls");
        s.GUIControls.AddComponent<GUISlidePanelControls>();
        GUILaunch launch = Part("GUILaunch", s.GUIControls).AddComponent<GUILaunch>();
        launch.gameObject.AddComponent<GUITexture>();
        launch.textureNormal = launch.textureOn = new Texture2D(128, 64);
        launch.Scale = 0.1f;
        launch.enabled = false;
        // These stay roots outside Gui. Win and GameOver deactivate Gui, and GameObject.Find
        // returns only active objects, yet Level.ShowMessage, DestroyableTarget and Program still
        // look these up by name afterwards.
        foreach (string text in new string[] { "GUIMessage", "GUIScore", "GUICameraTitle" })
            Root(text).AddComponent<GUIText>();

        s.BuildAircraft();

        s.LevelGo = Root("Level");
        s.Level = s.LevelGo.AddComponent<T>();
        s.Level.Gui = s.Gui;
        s.Level.GUIControls = s.GUIControls;
        s.Level.MainCamera = s.MainCamera;
        s.Level.Shadow = shadow;
        s.Level.ActiveAircraftGo = s.AircraftGo;
        // InitMission applies these values: position (0, 120, -2000), 80 forward along +z,
        // throttle 0.16 and gear down.
        s.Level.StartZ = -2000;
        s.Level.StartY = 120;
        s.Level.StartSpeed = 80;
        s.Level.StartPotenza = 0.16f;
        s.Level.StartCarrello = eGearState.DOWN;

        // These are registered under their paths so that later Resources.Load calls can find them.
        Resources.Add("Materials/TerrainF18", new Material());
        Resources.Add("Materials/TerrainF18Fast", new Material());
        // AnMenuController.LoadMenu loads "Menu/" plus a name, and both of Level's end menus are
        // named "gameover". The clone is parented under Managers, which is why Program reads index
        // 1 of its transforms: index 0 is Managers itself.
        Prefab("Menu/gameover");
        // Level.Ricarica instantiates this prefab and later looks up its clone as
        // "Weapons(Clone)".
        Prefab("Weapons").AddComponent<Weapon>();
        return s;
    }

    void BuildAircraft()
    {
        AircraftGo = Root("F18");
        // Bullet and EnBase react only to colliders on layer 8, and the fuse collider below is put
        // on the same layer.
        AircraftGo.layer = 8;
        AircraftGo.AddComponent<Rigidbody>().mass = 500;
        AircraftGo.AddComponent<Collisione>();
        Aircraft = AircraftGo.AddComponent<Aircraft>();
        Aircraft a = Aircraft;
        a.goModel = Part("model", AircraftGo);
        a.goModel.AddComponent<Animation>();
        a.goModelDestroyed = Part("modelDestroyed", AircraftGo);
        Part("wreck", a.goModelDestroyed).AddComponent<Rigidbody>();
        // Program later sets the ground of these three WheelColliders to the collider of the Ponte
        // object.
        a.goWheelFront = Wheel("wheelFront");
        a.goWheelLeft = Wheel("wheelLeft");
        a.goWheelRight = Wheel("wheelRight");
        a.goWingDxTrailRenderer = Part("trailDx", AircraftGo);
        a.goWingDxTrailRenderer.AddComponent<TrailRenderer>();
        a.goWingSxTrailRenderer = Part("trailSx", AircraftGo);
        a.goWingSxTrailRenderer.AddComponent<TrailRenderer>();
        // Program sends OnTriggerEnter directly to this object, passing the collider of cavo2.
        Hook = a.goHook = Part("hook", AircraftGo);
        Hook.AddComponent<MeshRenderer>();
        Hook.AddComponent<Hook>();
        a.goAileronLeft = Part("aileronLeft", a.goModel);
        a.goAileronRight = Part("aileronRight", a.goModel);
        a.goRudder = Part("rudder", a.goModel);
        a.goRudderV = Part("rudderV", a.goModel);
        a.goSpoiler = Part("spoiler", a.goModel);
        a.goFlaps = Part("flaps", a.goModel);
        a.goWingDx = Part("wingDx", a.goModel);
        a.goWingSx = Part("wingSx", a.goModel);
        a.goBurnDx = Part("burnDx", a.goModel);
        a.goBurnDx.AddComponent<MeshRenderer>();
        a.goBurnSx = Part("burnSx", a.goModel);
        GameObject gear = Part("gear", a.goModel);
        gear.AddComponent<MeshRenderer>();
        // Empty arrays are assigned rather than left unset.
        a.goLandingMeshesOn = new GameObject[] { gear };
        a.goLandingMeshesOff = new GameObject[0];
        a.goEngineMeshes = new GameObject[] { a.goBurnDx };
        a.goGroundCollision = new GameObject[0];
        a.goAudioCrash = Sound("audioCrash");
        a.goAudioExplosion = Sound("audioExplosion");
        a.goAudioTurbina = Sound("audioTurbina");
        a.goAudioGear = Sound("audioGear");
        a.goAudioAlarm = Sound("audioAlarm");
        a.goAudioMissileAlarm = Sound("audioMissileAlarm");
        a.goAudioSkid = Sound("audioSkid");
        a.goAudioMetal = Sound("audioMetal");
        a.goExplosion = Part("explosion", AircraftGo);
        a.goExplosion.AddComponent<ParticleEmitter>();
        a.goSplash = Part("splash", AircraftGo);
        a.goSplash.AddComponent<ParticleEmitter>();
        a.goSmokeLaunch = Part("smokeLaunch", AircraftGo);
        a.goSmokeLaunch.AddComponent<ParticleEmitter>();
        // This places a centre-of-mass marker half a metre below the aircraft origin.
        Part("centerofmass", AircraftGo).transform.localPosition = new Vector3(0, -0.5f, 0);
        Fuse = Part("FuseCollider", AircraftGo).AddComponent<BoxCollider>();
        Fuse.gameObject.layer = 8;
    }

    /// <summary>
    /// Each wheel is a child of the aircraft that carries a collider, a particle emitter and
    /// WheelSmoke.
    /// </summary>
    GameObject Wheel(string name)
    {
        GameObject wheel = Part(name, AircraftGo);
        wheel.AddComponent<WheelCollider>();
        wheel.AddComponent<ParticleEmitter>();
        wheel.AddComponent<WheelSmoke>();
        return wheel;
    }

    GameObject Sound(string name)
    {
        GameObject sound = Part(name, AircraftGo);
        // Each clip is 3 s of mono audio at 44100 Hz, which is 132300 samples.
        sound.AddComponent<AudioSource>().clip = AudioClip.Create(name, 44100 * 3, 1, 44100, false);
        return sound;
    }

    // Scene objects are built inactive; Start activates them as the engine loads a scene.
    public static GameObject Root(string name)
    {
        // Roots are recorded in creation order, and Start activates them in that order.
        GameObject go = new GameObject(name);
        go.active = false;
        roots.Add(go);
        return go;
    }

    /// <summary>
    /// The child is not recorded in roots, so it only becomes active in the hierarchy once its root
    /// is activated.
    /// </summary>
    public static GameObject Part(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    public static GameObject Prefab(string path)
    {
        // The object takes the part of the path after the last '/': "Menu/gameover" gives
        // "gameover". For "Weapons", LastIndexOf returns -1, so the whole string is kept.
        GameObject go = Root(path.Substring(path.LastIndexOf('/') + 1));
        // Taking it out of roots means Start never activates it.
        roots.Remove(go);
        Resources.Add(path, go);
        return go;
    }

    // Managers first, the level last: what the level finds must be awake. The first frame starts
    // the mission.
    public void Start()
    {
        foreach (GameObject root in roots)
            if (root != LevelGo)
                root.active = true;
        // Activating the level runs Level.Awake, which sets ActiveLevel and fetches the Aircraft
        // from ActiveAircraftGo.
        LevelGo.active = true;
        // Program's loop requires PLAYING from its first pass, so it relies on this frame having
        // run Level.Start.
        Engine.Frame(0.02f);
    }

    public static void Run(float seconds)
    {
        // The 0.001 margin absorbs float drift in t: Run(3) steps 150 frames rather than an extra
        // 151st.
        for (float t = 0; t < seconds - 0.001f; t += 0.02f)
            Engine.Frame(0.02f);
    }
}
