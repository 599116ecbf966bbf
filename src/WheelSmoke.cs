/*
 * Puffs smoke from a wheel for half a second when the aircraft touches down after spawning. The
 * wheel arms while the aircraft is SPAWNING. In play, a ground hit on a listed surface fires the
 * smoke; in replay, the ATERRA or INPONTE state does. Either case fires once and disarms.
 */
using UnityEngine;

public class WheelSmoke : MonoBehaviour
{
    private WheelCollider wheelCollider;
    private ParticleEmitter smokeParticleEmitter;
	private float timeLeft=0f;
	private bool armed = false;

    void Awake()
    {
        smokeParticleEmitter = transform.GetComponentInChildren<ParticleEmitter>();
        wheelCollider = transform.GetComponent<WheelCollider>();
    }

	void Update () 
	{
        // The countdown runs before the game-state check, so a running puff still ends when the
        // game is neither playing nor replaying.
        if(smokeParticleEmitter.emit)
		{
			if(timeLeft <= 0f)
			{
				smokeParticleEmitter.emit = false;
				
			}
			else
			{
				// At 60 frames per second, 0.5 seconds lasts about 30 frames. Emission stops on
				// the first frame with timeLeft at or below zero.
				timeLeft -= Time.deltaTime;
			}
		}

		if(Master.GameState != eGameState.PLAYING && !Master.Replay) return;

		// Arming happens only in the SPAWNING state, so each spawn produces at most one puff.
		if(!armed)
		{
            // In durante lo spawn dell'aereo lo stato è spawning, con questo posso capire quando l'aereo
            // si trova nuovamente per terra
			if(Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.SPAWNING)
				armed = true;
		}
		else if(armed)
		{
            if (Master.Replay)
            {
                // In replay, touchdown is read from the aircraft state rather than a physics
                // ground hit, and the wheel collider is also switched off.
                if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA || Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INPONTE)
                {
                    timeLeft = 0.5f;
                    smokeParticleEmitter.emit = true;
                    armed = false;
                    wheelCollider.enabled = false;

                }
            }
            else
            {
                WheelHit wheelHit;

                if (wheelCollider.GetGroundHit(out wheelHit))
                {
                    // A hit on any other collider leaves the wheel armed, so the puff waits until
                    // the wheel touches one of these named surfaces.
                    switch (wheelHit.collider.name)
                    {
                        case "pista":
                        case "stradahangar":
                        case "strada":
                        case "stradaext":
                        case "ponte":
                            timeLeft = 0.5f;
                            smokeParticleEmitter.emit = true;
                            armed = false;
                            break;
                    }
                }

            }
		}
	 }
}
