using UnityEngine;
using System.Collections;

public class AircraftBase  : ReplayObject
{
#region Aircraft Paramters
    /// <summary>
    /// Selects the control-surface mixing in SetTail: when true both axes feed each aileron, when
    /// false the ailerons take only the horizontal axis at double travel.
    /// </summary>
    public bool AileronRudder = true;
    public float AltitudeUpdateInterval = 0.5f;
    public float CoefficienteAerodinamica = 3.0f;
    public float StallSpeed = 75.0f;
    public float CameraDistance = 10;
    public float CameraHeight = 4;
    public float StableFlight = 500;
    public float AltTang = 10000;
    public float SpeedFactorH = 1.0f;
    public float SpeedFactorV = 1.0f;
    /// <summary>
    /// Scales the afterburner flames in SetPotenza, setting both how far back they move and how
    /// long they stretch per unit of power.
    /// </summary>
    public float BurnsLenght = 1.6f;
    public float MaxLandingSpeed = 200;
    public float MaxCarrierLandingSpeed = 160;
    public float MaxWaterLandingSpeed = 50;
    public float MaxVerticalLandingSpeed = 20;
    public float TakeOffTorque = 40000;
    public float MaxPower;
    public float CoefficientePortanzaFlap;
    public int InitialHealth = 500;
    public int InitialMaxSpeed = 500;
    /// <summary>
    /// Health is set from InitialHealth by Start and reduced by Hit; at zero or below the aircraft
    /// explodes.
    /// </summary>
    [HideInInspector]
    public int Health = 0;
    [HideInInspector]
    public string AtterratoIn = string.Empty;
    /// <summary>
    /// Yaw applied by SetWings: the right wing gets this value and the left wing its negative, so
    /// the pair stays mirrored.
    /// </summary>
    [HideInInspector]
    public float WingsAngle = -48;
    [HideInInspector]
    public float Potenza = 0;
    [HideInInspector]
    public float Flaps = 0;
    [HideInInspector]
    public int WireNumber = 0;
    [HideInInspector]
    public float Altitude = 0;
    /// <summary>
    /// The crash methods set this to COLLISIONETERRA or ESPLOSO, and the pause handler then keeps
    /// the engine sound off on resume.
    /// </summary>
    public eAereoState Stato = eAereoState.IN_VOLO;
    /// <summary>
    /// Velocity is written back into the rigidbody when a crash hands the aircraft to physics, so
    /// the wreck keeps its motion.
    /// </summary>
    [HideInInspector]
    public Vector3 Velocity;
    [HideInInspector]
    public float Velocita = 0;
    [HideInInspector]
    public float AirBrake = 0.0f;
    [HideInInspector]
    public bool LandingGearVisible = false;
    [HideInInspector]
    public int wheelTouches = 0;
    /// <summary>
    /// Control axes read by SetTail; a value of 1 turns the ailerons by 15 or 30 degrees, the
    /// rudder by 15 and the elevators by 20.
    /// </summary>
    [HideInInspector]
    public float AsseH = 0, AsseV = 0;
    protected bool Agganciato = false;
    protected float Resistenza = 0.2f;
    protected float Portanza = 1.0f;
    protected float Accelerazione = 1.0f;
    /// <summary>
    /// Stall flag; when set, resuming from pause restarts the alarm, and both crash methods clear
    /// it.
    /// </summary>
    protected bool Stallo = false;
    protected bool TonneauDx = false;
    protected bool TonneauSx = false;
    protected bool Loop = false;
    protected float LoopAngle = 0;
    protected float TonneauAngle = 0;
    protected float wheelTouchesTimeLeft = 0.3f;
    protected float altitudeTimeLeft = 0;
    protected Vector3 lastPosition;
    protected float stalloTime = 0;
    protected float aileronLeftAngle = 0;
    protected float aileronRightAngle = 0;
#endregion
    

#region Gui Paramters
    public GameObject goWheelFront;
    public GameObject goWheelLeft;
    public GameObject goWheelRight;
    protected WheelCollider wheelFront;
    protected WheelCollider wheelLeft;
    protected WheelCollider wheelRight;
    public GameObject goWaterWheelCenter;
    public GameObject goWaterWheelFront;
    public GameObject goWaterWheelLeft;
    public GameObject goWaterWheelRight;
    public GameObject goWingDxTrailRenderer;
    public GameObject goWingSxTrailRenderer;
    protected TrailRenderer wingDxTrailRenderer;
    protected TrailRenderer wingSxTrailRenderer;
    public GameObject goModel;
    public GameObject goModelDestroyed;
    public GameObject goBurnSx;
    public GameObject goBurnDx;
    public GameObject goAileronLeft;
    public GameObject goAileronRight;
    public GameObject goRudder;
    public GameObject goRudderb;
    public GameObject goRudderV;
    public GameObject goRudderVb;
    public GameObject goSpoiler;
    public GameObject goSpoilerb;
    public GameObject goHook;
    public GameObject goFlaps;
    public GameObject goFlapsb;
    public GameObject goFlapsc;
    public GameObject goFlapsd;
    public GameObject goWingSx;
    public GameObject goWingDx;
    public GameObject goAudioCrash;
    public GameObject goAudioExplosion;
    public GameObject goAudioTurbina;
    public GameObject goAudioGear;
    public GameObject goAudioAlarm;
    public GameObject goAudioMissileAlarm;
    public GameObject goAudioSkid;
    public GameObject goAudioMetal;
    public GameObject goAudioWings;
    public GameObject goExplosion;
    public GameObject goSplash;
    public GameObject goSmokeLaunch;
    public GameObject[] goLandingMeshesOn;
    public GameObject[] goLandingMeshesOff;
    public GameObject[] goEngineMeshes;
    public GameObject[] goGroundCollision;
    public eGearState LandingGearState = eGearState.UP;
    public eGearState WingsState = eGearState.UP;
    /// <summary>
    /// Whether these sounds were playing when the game paused, recorded so that only those are
    /// restarted on resume.
    /// </summary>
    protected bool audioGearPlaying = false;
    protected bool audioExplosionPlaying = false;
    protected bool audioCrashPlaying = false;
#endregion

#region Readonly Parameters
    /// <summary>
    /// Name of the collider passed to Collisione; "Ocean" adds a splash, and Hit passes an empty
    /// name so no splash appears.
    /// </summary>
    protected string CollisionName = string.Empty;
    public bool ForceInputMobile;
    public bool NoLoop;
    public bool ControlsDisabled;
#endregion   

    /// <summary>
    /// Sets aileron, rudder and elevator angles from AsseH and AsseV. With AileronRudder, AsseH=1
    /// and AsseV=0 give left -15 and right +15, so the ailerons move opposite ways to roll, while
    /// AsseH=0 and AsseV=1 give -15 on both, so they move together to pitch. Without it, AsseH=1
    /// gives -30 and +30. The ailerons must be assigned; the rudders and elevators are optional and
    /// keep their other axes.
    /// </summary>
    protected virtual void SetTail()
    {
        if (AileronRudder)
        {
            aileronLeftAngle = (-AsseH) * 15 - AsseV * 15;
            aileronRightAngle = (-AsseV) * 15 + AsseH * 15;
        }
        else
        {
            aileronLeftAngle = (-AsseH) * 30;
            aileronRightAngle = (AsseH) * 30;
        }

        // The stored angle is negated here, so a positive aileronLeftAngle tilts the surface to a
        // negative local x angle.
        goAileronLeft.transform.localEulerAngles = new Vector3(-aileronLeftAngle, 
                                                               goAileronLeft.transform.localEulerAngles.y, 
                                                               goAileronLeft.transform.localEulerAngles.z);
        goAileronRight.transform.localEulerAngles = new Vector3(-aileronRightAngle,
                                                               goAileronRight.transform.localEulerAngles.y,
                                                               goAileronRight.transform.localEulerAngles.z);

        if (goRudder != null)
        {
            if (AileronRudder)
            {
                goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x,
                                                                  (-AsseH) * 15,
                                                                  goRudder.transform.localEulerAngles.z);
                if (goRudderb != null)
                    goRudderb.transform.localEulerAngles = new Vector3(goRudderb.transform.localEulerAngles.x,
                                                                  (-AsseH) * 15,
                                                                   goRudderb.transform.localEulerAngles.z);
            }
            else
            {
                // In this branch aileronLeftAngle is -30 × AsseH, so half of it is the same -15 ×
                // AsseH yaw that the other branch sets.
                goRudder.transform.localEulerAngles = new Vector3(goRudder.transform.localEulerAngles.x,
                                                              aileronLeftAngle / 2,
                                                              goRudder.transform.localEulerAngles.z);
                if (goRudderb != null)
                    goRudderb.transform.localEulerAngles = new Vector3(goRudderb.transform.localEulerAngles.x,
                                                                  aileronLeftAngle / 2,
                                                                   goRudderb.transform.localEulerAngles.z);
            }
        }
        if (goRudderV != null)
        {
            // The elevators follow only the vertical axis, at 20 degrees per unit.
            goRudderV.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                               goRudderV.transform.localEulerAngles.y,
                                                               goRudderV.transform.localEulerAngles.z);
            if (goRudderVb != null)
                goRudderVb.transform.localEulerAngles = new Vector3(AsseV * 20,
                                                               goRudderVb.transform.localEulerAngles.y,
                                                                goRudderVb.transform.localEulerAngles.z);
        }
    }

    /// <summary>
    /// Eases the spoilers toward -40 degrees times AirBrake, closing a fraction Time.deltaTime × 2
    /// of the remaining gap per call, so it must be called every frame to finish the motion.
    /// LerpAngle is needed because localEulerAngles reads back in 0 to 360, so -40 appears as 320
    /// and a plain Lerp would swing the long way round.
    /// </summary>
    protected virtual void SetAirbrake()
    {
        if (goSpoiler != null)
        {
            goSpoiler.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(goSpoiler.transform.localEulerAngles.x,
                                                 - AirBrake * 40,
                                                 Time.deltaTime * 2),
                                                 goSpoiler.transform.localEulerAngles.y,
                                                goSpoiler.transform.localEulerAngles.z);
        }
        if (goSpoilerb != null) 
            goSpoilerb.transform.localEulerAngles = new Vector3(Mathf.LerpAngle(goSpoilerb.transform.localEulerAngles.x,
                                                                - AirBrake * 40,
                                                                Time.deltaTime * 2),
                                                                goSpoilerb.transform.localEulerAngles.y,
                                                                goSpoilerb.transform.localEulerAngles.z);
    }

    /// <summary>
    /// Found by name in Awake; it is null when the scene has no object named Carrier.
    /// </summary>
    protected GameObject goCarrier;

    /// <summary>
    /// Caches the wheel colliders and wing trail renderers that the gear and crash methods use, so
    /// it must run before Start poses the gear. All six referenced objects must be assigned. The
    /// pause handler is attached to Master's PausedChanged event here.
    /// </summary>
    protected virtual void Awake()
    {
        goCarrier = GameObject.Find("Carrier");
        wheelFront = goWheelFront.GetComponent<WheelCollider>();
        wheelLeft = goWheelLeft.GetComponent<WheelCollider>();
        wheelRight = goWheelRight.GetComponent<WheelCollider>();
        wingDxTrailRenderer = goWingDxTrailRenderer.GetComponent<TrailRenderer>();
        wingSxTrailRenderer = goWingSxTrailRenderer.GetComponent<TrailRenderer>();
        Master.PausedChanged += new System.EventHandler(OnPausedChanged);
    }

    /// <summary>
    /// Stops or pauses the aircraft sounds when the game pauses and restarts them when it resumes.
    /// It does nothing unless the alarm object has an AudioSource. Apart from the wings sound,
    /// every sound object it uses must be assigned.
    /// </summary>
    protected virtual void OnPausedChanged(object sender, System.EventArgs e)
    {
        if (goAudioAlarm == null || goAudioAlarm.GetComponent<AudioSource>() == null)
            return;

        if (Master.Paused)
        {
            goAudioAlarm.GetComponent<AudioSource>().Stop();
            goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
            goAudioSkid.GetComponent<AudioSource>().Stop();

            //game hasn't ended, so pause engine
            if (Master.GameState != eGameState.WIN)
                goAudioTurbina.GetComponent<AudioSource>().Stop();

            if (goAudioWings != null && goAudioWings.GetComponent<AudioSource>() != null)
                goAudioWings.GetComponent<AudioSource>().Stop();

            // These flags are read before Pause is called, because a paused AudioSource no longer
            // reports isPlaying.
            audioGearPlaying = goAudioGear.GetComponent<AudioSource>().isPlaying;
            audioExplosionPlaying = goAudioExplosion.GetComponent<AudioSource>().isPlaying;
            audioCrashPlaying = goAudioCrash.GetComponent<AudioSource>().isPlaying;

            goAudioGear.GetComponent<AudioSource>().Pause();
            goAudioExplosion.GetComponent<AudioSource>().Pause();
            goAudioCrash.GetComponent<AudioSource>().Pause();
        }
        else
        {
            //don't play engine audio if the aircraft exploded or crashed
            if (Stato != eAereoState.ESPLOSO && Stato != eAereoState.COLLISIONETERRA)
                goAudioTurbina.GetComponent<AudioSource>().Play();
            // The alarm restarts from the stall flag rather than a recorded one, since the crash
            // methods clear that flag.
            if (Stallo)
                goAudioAlarm.GetComponent<AudioSource>().Play();

            if (audioGearPlaying)
                goAudioGear.GetComponent<AudioSource>().Play();
            if (audioExplosionPlaying)
                goAudioExplosion.GetComponent<AudioSource>().Play();
            if (audioCrashPlaying)
                goAudioCrash.GetComponent<AudioSource>().Play();
        }
    }

    /// <summary>
    /// Resets per-flight values and poses the gear instantly to match LandingGearState.
    /// ForceInputMobile overrides the input mode in Master, and Replay is switched off. The centre
    /// of mass comes from the local position of a scene object named centerofmass.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if (ForceInputMobile)
        {
            Master.IsMobile = true;
            Master.InputKeyboard = false;
        }
        Master.Replay = false;
        Health = InitialHealth;

        lastPosition = transform.position;
        GetComponent<Rigidbody>().centerOfMass = GameObject.Find("centerofmass").transform.localPosition;
        goModelDestroyed.SetActiveRecursively(false);
        HookEnabled = false;
        // The gear clip retracts the gear when played forward, so sampling time 0 shows the gear
        // extended and sampling the clip's full length shows it retracted. A state that is still
        // moving is posed as its target.
        switch (LandingGearState)
        {
            case eGearState.TODOWN:
            case eGearState.DOWN:
                ShowLandingGears();
                goModel.GetComponent<Animation>()["gear"].clip.SampleAnimation(goModel, 0);
            break;
            case eGearState.UP:
            case eGearState.TOUP:
                goModel.GetComponent<Animation>()["gear"].clip.SampleAnimation(goModel, goModel.GetComponent<Animation>()["gear"].clip.length);
                HideLandingGears();
            break;
        }
    }

    /// <summary>
    /// Stops the launch smoke emitter and removes its particles at once; without goSmokeLaunch it
    /// does nothing.
    /// </summary>
    public void End()
    {
        if (goSmokeLaunch != null)
        {
            goSmokeLaunch.GetComponent<ParticleEmitter>().emit = false;
            goSmokeLaunch.GetComponent<ParticleEmitter>().ClearParticles();
        }
    }

    /// <summary>
    /// Only records the state; the colliders and meshes were already shown by ShowLandingGears when
    /// extension began.
    /// </summary>
    public void GearDown()
    {
        LandingGearState = eGearState.DOWN;
    }
    public void GearUp()
    {
        HideLandingGears();
        LandingGearState = eGearState.UP;
    }
    /// <summary>
    /// Setting radius and suspension distance to zero leaves the wheel colliders with no reach, so
    /// retracted gear touches nothing. It also swaps the gear-up meshes in for the gear-down ones.
    /// </summary>
    public virtual void HideLandingGears()
    {
        LandingGearVisible = false;
        wheelFront.radius = 0;
        wheelFront.suspensionDistance = 0;
        wheelLeft.radius = 0;
        wheelLeft.suspensionDistance = 0;
        wheelRight.radius = 0;
        wheelRight.suspensionDistance = 0;
        foreach (GameObject go in goLandingMeshesOn)
            MeshHelper.HideMesh(go.transform);

        foreach (GameObject go in goLandingMeshesOff)
            MeshHelper.ShowMesh(go.transform);
    }
    /// <summary>
    /// Restores the wheel sizes: radius 0.3 for the nose wheel, 0.5 for the main wheels, and 0.6 of
    /// suspension travel on each.
    /// </summary>
    public virtual void ShowLandingGears()
    {
        LandingGearVisible = true;
        wheelFront.radius = 0.3f;
        wheelFront.suspensionDistance = 0.6f;
        wheelLeft.radius = 0.5f;
        wheelLeft.suspensionDistance = 0.6f;
        wheelRight.radius = 0.5f;
        wheelRight.suspensionDistance = 0.6f;
        foreach (GameObject go in goLandingMeshesOn)
            MeshHelper.ShowMesh(go.transform);

        foreach (GameObject go in goLandingMeshesOff)
            MeshHelper.HideMesh(go.transform);
    }

    /// <summary>
    /// Ends flight with a ground crash that does not explode. Any FixedJoint on the aircraft is
    /// removed, the engine, gear and alarm sounds stop, and the stall warning is turned off.
    /// Damping is raised to 0.4, and the body takes back the last recorded Velocity before the
    /// crash sound plays.
    /// </summary>
    public virtual void CollisioneTerra()
    {
        FixedJoint rigidity = gameObject.GetComponent<FixedJoint>();
        if (rigidity != null)
            Destroy(rigidity);
        goAudioTurbina.GetComponent<AudioSource>().Stop();
        goAudioGear.GetComponent<AudioSource>().Stop();
        Stallo = false;
        goAudioAlarm.GetComponent<AudioSource>().Stop();
        goAudioMissileAlarm.GetComponent<AudioSource>().Stop();

        GUIStall guiStall = Level.ActiveLevel.Gui.GetComponentInChildren<GUIStall>();
        if (guiStall != null)
            guiStall.enabled = false;
        GetComponent<Rigidbody>().drag = 0.4f;
        GetComponent<Rigidbody>().angularDrag = 0.4f;

        // Unlike Collisione, the intact model stays visible. Engine and ground-collision meshes
        // are hidden, and the wheel colliders are disabled.
        MeshHelper.HideMesh(goEngineMeshes);
        MeshHelper.HideMesh(goGroundCollision);
        goWheelFront.GetComponent<Collider>().enabled = false;
        goWheelLeft.GetComponent<Collider>().enabled = false;
        goWheelRight.GetComponent<Collider>().enabled = false;
        wingDxTrailRenderer.enabled = false;
        wingSxTrailRenderer.enabled = false;
        GetComponent<Rigidbody>().velocity = Velocity;
        goAudioCrash.GetComponent<AudioSource>().Play();
        Stato = eAereoState.COLLISIONETERRA;
    }

    /// <summary>
    /// Ends flight with an explosion. The intact model is swapped for the destroyed one, the shadow
    /// is hidden, and the gear and weapons object are removed. The body is made non-kinematic so it
    /// moves under physics with its last Velocity. Explosion forces centred on the aircraft, both
    /// with radius 40, push the hull with 10,000,000 and each wreck piece with 100,000.
    /// </summary>
    public virtual void Collisione(string colliderName)
    {
        CollisionName = colliderName;
        FixedJoint rigidity = gameObject.GetComponent<FixedJoint>();
        if (rigidity != null)
            Destroy(rigidity);
        goAudioTurbina.GetComponent<AudioSource>().Stop();
        goAudioGear.GetComponent<AudioSource>().Stop();
        goAudioAlarm.GetComponent<AudioSource>().Stop();
        goAudioMissileAlarm.GetComponent<AudioSource>().Stop();

        HideLandingGears();
        // Removes the scene's object named Weapons(Clone), if there is one, along with the
        // aircraft.
        GameObject weapon = GameObject.Find("Weapons(Clone)");
        if (weapon != null)
            Destroy(weapon);
        Stallo = false;
        GUIStall guiStall = Level.ActiveLevel.Gui.GetComponentInChildren<GUIStall>();
        if (guiStall != null)
            guiStall.enabled = false;
        GetComponent<Rigidbody>().drag = 0.4f;
        GetComponent<Rigidbody>().angularDrag = 0.4f;

        goModelDestroyed.SetActiveRecursively(true);
        goModel.SetActiveRecursively(false);
        Level.ActiveLevel.Shadow.active = false;
        MeshHelper.HideMesh(goEngineMeshes);

        wingDxTrailRenderer.enabled = false;
        wingSxTrailRenderer.enabled = false;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().velocity = Velocity;
        GetComponent<Rigidbody>().AddExplosionForce(10000000f, transform.position, 40f);
        foreach (Rigidbody rb in goModelDestroyed.GetComponentsInChildren<Rigidbody>())
            rb.AddExplosionForce(100000.0f, transform.position, 40.0f);
        foreach (ParticleEmitter pe in goExplosion.GetComponentsInChildren<ParticleEmitter>())
            pe.emit = true;
        goAudioExplosion.GetComponent<AudioSource>().Play();
        GameObject Ocean = GameObject.Find("Ocean");
        // Each call lowers the Ocean box collider by a further 6 units; an object named Ocean must
        // exist.
        Ocean.GetComponent<BoxCollider>().center += Vector3.down*6;
        if (CollisionName == "Ocean")
        {
            // The splash is placed at the water surface, y = 0, directly below the aircraft.
            goSplash.transform.position = new Vector3(transform.position.x, 0, transform.position.z);
            goSplash.GetComponent<ParticleEmitter>().emit = true;
        }
        Stato = eAereoState.ESPLOSO;
    }

    /// <summary>
    /// Subtracts damage from Health. For example, 500 health and a hit of 120 leave 380, refresh
    /// the health display and play the metal sound. A hit of 600 takes health to -100 and calls
    /// Collisione with an empty name, so no splash appears.
    /// </summary>
    public virtual void Hit(int Damage)
    {
        Health -= Damage;
        if (Health <= 0)
            Collisione(string.Empty);
        else
        {
            Level.ActiveLevel.Gui.GetComponentInChildren<GUIHealth>().UpdateHealth();
            goAudioMetal.GetComponent<AudioSource>().Play(); 
        }
    }

    /// <summary>
    /// Stores the power level and maps it onto engine pitch and flame size. Pitch is 0.85 + 0.8 ×
    /// power, so power 0 gives 0.85 and power 1 gives 1.65. With BurnsLenght 1.6 and power 0.5,
    /// each flame moves back to x = -0.8 and stretches to a y scale of 0.8. The flames change only
    /// when both are assigned.
    /// </summary>
    public virtual void SetPotenza(float Value)
    {
        Potenza = Value;
        goAudioTurbina.GetComponent<AudioSource>().pitch = 0.85f + (0.80f * Potenza);
        if (goBurnDx != null && goBurnSx != null)
        {
            goBurnDx.transform.localPosition = new Vector3(-Potenza * BurnsLenght, goBurnDx.transform.localPosition.y, goBurnDx.transform.localPosition.z);
            goBurnSx.transform.localPosition = new Vector3(-Potenza * BurnsLenght, goBurnSx.transform.localPosition.y, goBurnSx.transform.localPosition.z);
            goBurnDx.transform.localScale = new Vector3(goBurnDx.transform.localScale.x, Potenza * BurnsLenght, goBurnDx.transform.localScale.z);
            goBurnSx.transform.localScale = new Vector3(goBurnSx.transform.localScale.x, Potenza * BurnsLenght, goBurnSx.transform.localScale.z);
        }
    }

    /// <summary>
    /// Uses the value directly as the local x angle in degrees; the extra flap objects are updated
    /// only when goFlaps is assigned.
    /// </summary>
    public virtual void SetFlaps(float Value)
    {
        Flaps = Value;
        if (goFlaps != null)
        {
            goFlaps.transform.localEulerAngles = new Vector3(Value, goFlaps.transform.localEulerAngles.y, goFlaps.transform.localEulerAngles.z);
            if (goFlapsb != null)
                goFlapsb.transform.localEulerAngles = new Vector3(Value, goFlapsb.transform.localEulerAngles.y, goFlapsb.transform.localEulerAngles.z);
            if (goFlapsc != null)
                goFlapsc.transform.localEulerAngles = new Vector3(Value, goFlapsc.transform.localEulerAngles.y, goFlapsc.transform.localEulerAngles.z);
            if (goFlapsd != null)
                goFlapsd.transform.localEulerAngles = new Vector3(Value, goFlapsd.transform.localEulerAngles.y, goFlapsd.transform.localEulerAngles.z);
        }
    }

    /// <summary>
    /// The right wing takes WingsAngle as its local y angle and the left wing takes the negative,
    /// keeping them symmetric.
    /// </summary>
    public virtual void SetWings(float Value)
    {
        this.WingsAngle = Value;
        if (goWingDx != null)
            goWingDx.transform.localEulerAngles = new Vector3(goWingDx.transform.localEulerAngles.x, WingsAngle, goWingDx.transform.localEulerAngles.z);
        if (goWingSx != null)
            goWingSx.transform.localEulerAngles = new Vector3(goWingSx.transform.localEulerAngles.x, -WingsAngle, goWingSx.transform.localEulerAngles.z);
    }

    public void SetLandingGearDown()
    {
        StartCoroutine(AnimLandingGearDown());
    }
    /// <summary>
    /// Shows the gear at once, so the wheel colliders work while it extends, then plays the gear
    /// clip backwards from its end. After a fixed five seconds, whatever the clip length, it clears
    /// the moving-gear icon and sets the state to DOWN.
    /// </summary>
    public virtual IEnumerator AnimLandingGearDown()
    {
        ShowLandingGears();
        goAudioGear.GetComponent<AudioSource>().Play();
        goModel.GetComponent<Animation>()["gear"].normalizedTime = 1;
        goModel.GetComponent<Animation>()["gear"].speed = -1;
        goModel.GetComponent<Animation>().CrossFade("gear");
        LandingGearState = eGearState.TODOWN;
        SetMovingGear(true);
        yield return new WaitForSeconds(5);
        SetMovingGear(false);
        GearDown();
    }

    public void SetLandingGearUp()
    {
        StartCoroutine(AnimLandingGearUp());
    }
    /// <summary>
    /// Plays the gear clip forwards from its start, hides the hook and marks the state TOUP. The
    /// wheel colliders stay active until GearUp hides them after five seconds.
    /// </summary>
    public virtual IEnumerator AnimLandingGearUp()
    {
        goAudioGear.GetComponent<AudioSource>().Play();
        goModel.GetComponent<Animation>()["gear"].normalizedTime = 0;
        goModel.GetComponent<Animation>()["gear"].speed = 1;
        goModel.GetComponent<Animation>().CrossFade("gear");
        LandingGearState = eGearState.TOUP;
        HookEnabled = false;
        SetMovingGear(true);
        yield return new WaitForSeconds(5);
        SetMovingGear(false);
        GearUp();
    }

    // The gear icon fades in while the gear moves.
    private void SetMovingGear(bool moving)
    {
        GUITextureGear gearIcon = FindObjectOfType<GUITextureGear>();
        if (gearIcon != null)
            gearIcon.MovingGear = moving;
    }

    /// <summary>
    /// Only records the wing state; these two methods move no wing themselves.
    /// </summary>
    public virtual void AnimWingsDown()
    {
        WingsState = eGearState.DOWN;
    }

    public virtual void AnimWingsUp()
    {
        WingsState = eGearState.UP;
    }

    /// <summary>
    /// The hook's state is its mesh renderer's visibility, so goHook must have a MeshRenderer.
    /// </summary>
    public virtual bool HookEnabled
    {
        get { return goHook.GetComponent<MeshRenderer>().enabled; }
        set { goHook.GetComponent<MeshRenderer>().enabled = value; }
    }
}
