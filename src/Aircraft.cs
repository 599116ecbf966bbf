using UnityEngine;
using System.Collections;

/// <summary>
/// The player's aircraft: takes the pilot's input each physics step, measures its own speed and
/// altitude, and tells from its wheels where it stands.
/// </summary>
public class Aircraft : AircraftBase
{
    private bool launched = false;

    protected virtual void FixedUpdate()
    {
        if (Stato == eAereoState.ESPLOSO || Stato == eAereoState.COLLISIONETERRA)
            return;

        SetPotenza(InputManager.ActiveInputManager.Potenza);
        SetFlaps(InputManager.ActiveInputManager.Flaps);
        AirBrake = InputManager.ActiveInputManager.Airbrake;
        SetTail();
        SetAirbrake();

        if (Stato == eAereoState.SPAWNING)
        {
            // The spawn itself moved the aircraft: that move is no speed. The state stays
            // SPAWNING a moment, so the wheels see the spawn before they touch down.
            lastPosition = transform.position;
            if (wheelTouchesTimeLeft > 0)
            {
                wheelTouchesTimeLeft -= Time.deltaTime;
                return;
            }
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
        if (ground == null)
            Stato = eAereoState.NORMALE;
        else if (ground.name == "ponte")
            Stato = eAereoState.INPONTE;
        else if (Stato != eAereoState.ATTERRATOBASE && Stato != eAereoState.ATTERRATOHANGAR || AtterratoIn != ground.transform.root.name)
            Stato = eAereoState.ATERRA;
        if (ground != null)
            AtterratoIn = ground.transform.root.name;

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

    /// <summary>
    /// The hook has caught wire number wire: the aircraft is brought to a stop on the deck.
    /// </summary>
    public void AgganciatoCavo(int wire)
    {
        Agganciato = true;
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
    /// Catapult launch: full power and the catapult's push; the launch smoke stops once airborne.
    /// </summary>
    public void Lancio()
    {
        InputManager.ActiveInputManager.Potenza = 1;
        if (goSmokeLaunch != null)
            goSmokeLaunch.GetComponent<ParticleEmitter>().emit = true;
        GetComponent<Rigidbody>().AddForce(transform.forward * TakeOffTorque, ForceMode.Impulse);
        launched = true;
    }
}
