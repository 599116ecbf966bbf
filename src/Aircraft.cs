using UnityEngine;
using System.Collections;

/// <summary>
/// The player's aircraft: takes the pilot's input each physics step and flies by it, measures its
/// own speed and altitude, and tells from its wheels where it stands.
/// </summary>
public class Aircraft : AircraftBase
{
    private bool launched = false;
    private float sink = 0;

    protected virtual void FixedUpdate()
    {
        if (Wrecked)
            return;

        InputManager input = InputManager.ActiveInputManager;
        SetPotenza(input.Potenza);
        SetFlaps(input.Flaps);
        AirBrake = input.Airbrake;
        AsseH = input.AsseH;
        AsseV = input.AsseV;
        SetTail();
        SetAirbrake();

        // The spawn itself moved the aircraft: that move is no speed. The state stays SPAWNING a
        // moment, so the wheels see the spawn before they touch down.
        if (Stato == eAereoState.SPAWNING && wheelTouchesTimeLeft > 0)
        {
            lastPosition = transform.position;
            wheelTouchesTimeLeft -= Time.deltaTime;
            return;
        }
        wheelTouchesTimeLeft = 0.3f;

        Velocity = (transform.position - lastPosition) / Time.deltaTime;
        Velocita = Velocity.magnitude;
        lastPosition = transform.position;

        altitudeTimeLeft -= Time.deltaTime;
        if (altitudeTimeLeft <= 0)
        {
            Altitude = transform.position.y;
            altitudeTimeLeft = AltitudeUpdateInterval;
        }

        Collider ground = null;
        wheelTouches = 0;
        foreach (WheelCollider wheel in new WheelCollider[] { wheelFront, wheelLeft, wheelRight })
        {
            WheelHit hit;
            if (wheel.GetGroundHit(out hit))
            {
                ground = hit.collider;
                wheelTouches++;
            }
        }
        bool flying = Stato == eAereoState.NORMALE;
        if (ground == null)
            Stato = eAereoState.NORMALE;
        else if (ground.name == "ponte")
            Stato = eAereoState.INPONTE;
        else if (Stato != eAereoState.ATTERRATOBASE && Stato != eAereoState.ATTERRATOHANGAR || AtterratoIn != ground.transform.root.name)
            Stato = eAereoState.ATERRA;
        if (ground != null)
            AtterratoIn = ground.transform.root.name;

        if (Master.Replay)
            return;

        // Touchdown: the gear must be down, and neither the speed nor the sink past its limit.
        if (flying && ground != null && (LandingGearState != eGearState.DOWN || -Velocity.y > MaxVerticalLandingSpeed ||
            Velocita > (ground.name == "ponte" ? MaxCarrierLandingSpeed : MaxLandingSpeed)))
        {
            CollisioneTerra();
            return;
        }

        // Held by the catapult or the wire.
        if (GetComponent<FixedJoint>() == null)
            Fly();

        if (launched && Stato == eAereoState.NORMALE)
        {
            launched = false;
            End();
        }

        bool stallo = Stato == eAereoState.NORMALE && Velocita < StallSpeed;
        if (stallo != Stallo)
        {
            Stallo = stallo;
            GUIStall guiStall = Level.ActiveLevel.Gui.GetComponentInChildren<GUIStall>();
            if (guiStall != null)
                guiStall.enabled = stallo;
            if (stallo)
                goAudioAlarm.GetComponent<AudioSource>().Play();
            else
                goAudioAlarm.GetComponent<AudioSource>().Stop();
        }
    }

    public bool Wrecked
    {
        get { return Stato == eAereoState.ESPLOSO || Stato == eAereoState.COLLISIONETERRA; }
    }

    /// <summary>
    /// One step of flight: the stick turns the aircraft (in the air it rolls and pitches, and the
    /// bank turns it; on the ground it rolls level and steers), the speed eases toward what the
    /// throttle and the airbrake give, and below the stall speed it sinks.
    /// </summary>
    private void Fly()
    {
        float dt = Time.deltaTime;
        Rigidbody body = GetComponent<Rigidbody>();
        float stallSpeed = StallSpeed - Flaps * CoefficientePortanzaFlap;
        float speed = (body.velocity - Vector3.down * sink).magnitude;
        float step = 10 * Accelerazione * dt;
        speed += Mathf.Clamp(Mathf.Max((Potenza - AirBrake * Resistenza) * InitialMaxSpeed, 0) - speed, -step, step);

        if (Stato == eAereoState.NORMALE)
        {
            float bank = transform.eulerAngles.z * Mathf.Deg2Rad;
            transform.rotation = Quaternion.Euler(0, -Mathf.Sin(bank) * 30 * dt, 0) * transform.rotation *
                                 Quaternion.Euler(-AsseV * 45 * SpeedFactorV * dt, 0, -AsseH * 90 * SpeedFactorH * dt);
        }
        else
        {
            Vector3 angles = transform.eulerAngles;
            float nose = AsseV > 0 && speed > stallSpeed ? angles.x - AsseV * 45 * SpeedFactorV * dt : 0;
            transform.eulerAngles = new Vector3(nose, angles.y + AsseH * 30 * dt, 0);
        }

        sink = Stato == eAereoState.NORMALE && speed < stallSpeed ? 9.81f * (1 - speed / stallSpeed) : 0;
        body.velocity = transform.forward * speed + Vector3.down * sink;
    }

    /// <summary>
    /// The hook has caught wire number wire: the aircraft is brought to a stop on the deck.
    /// </summary>
    public void AgganciatoCavo(int wire)
    {
        if (Agganciato)
            return;
        Agganciato = true;
        gameObject.AddComponent<FixedJoint>();
        WireNumber = wire;
        StartCoroutine(Arresto());
    }

    private IEnumerator Arresto()
    {
        Rigidbody body = GetComponent<Rigidbody>();
        Vector3 landingVelocity = body.velocity;
        for (float t = 0; t < 2f; t += Time.deltaTime)
        {
            body.velocity = landingVelocity * (1f - t / 2f);
            yield return null;
        }
        body.velocity = Vector3.zero;
    }

    /// <summary>
    /// Catapult launch: the catapult lets go and pushes at full power; the launch smoke stops once
    /// airborne.
    /// </summary>
    public void Lancio()
    {
        Destroy(GetComponent<FixedJoint>());
        InputManager.ActiveInputManager.Potenza = 1;
        if (goSmokeLaunch != null)
            goSmokeLaunch.GetComponent<ParticleEmitter>().emit = true;
        GetComponent<Rigidbody>().AddForce(transform.forward * TakeOffTorque, ForceMode.Impulse);
        launched = true;
    }
}
