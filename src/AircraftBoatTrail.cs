/*
 * Turns four water-trail particle emitters on and off while this object's trigger overlaps the
 * collider named Ocean, and scales their emission with the active aircraft's speed. Start clears
 * and stops them, and entering the water starts them. Each physics step in contact retunes the
 * rates, and leaving the water stops them.
 */
using UnityEngine;

public class AircraftBoatTrail : MonoBehaviour
{
    public GameObject BoatTrail;
    public GameObject BoatTrail1;
    public GameObject BoatTrail2;
    public GameObject BoatTrail3;

    // Use this for initialization
    public void Start()
    {
        BoatTrail.GetComponent<ParticleEmitter>().ClearParticles();
        BoatTrail.GetComponent<ParticleEmitter>().emit = false;
        BoatTrail1.GetComponent<ParticleEmitter>().ClearParticles();
        BoatTrail1.GetComponent<ParticleEmitter>().emit = false;
        BoatTrail2.GetComponent<ParticleEmitter>().ClearParticles();
        BoatTrail2.GetComponent<ParticleEmitter>().emit = false;
        BoatTrail3.GetComponent<ParticleEmitter>().ClearParticles();
        BoatTrail3.GetComponent<ParticleEmitter>().emit = false;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.name == "Ocean")
        {
            BoatTrail.GetComponent<ParticleEmitter>().emit = true;
            // The main trail is held at a height of 0.2, whatever the aircraft's height, so it
            // stays just above the water surface at y = 0.
            BoatTrail.transform.position = new Vector3(BoatTrail.transform.position.x, 0.2f, BoatTrail.transform.position.z);
            BoatTrail1.GetComponent<ParticleEmitter>().emit = true;
            BoatTrail2.GetComponent<ParticleEmitter>().emit = true;
            BoatTrail3.GetComponent<ParticleEmitter>().emit = true;
        }
    }
    void OnTriggerStay(Collider other)
    {
        if (other.name == "Ocean")
        {
            // Emission follows a factor f = 0.1 + 1 - max(0, (StallSpeed - Velocita) /
            // StallSpeed), read from the level's active aircraft. With StallSpeed 75 and speed 30,
            // f = 0.5, giving this trail 9 to 14 particles. At or above stall speed the max clamps
            // to 0 and f tops out at 1.1, giving 19.8 to 24.8. At rest f is 0.1, giving 1.8 to
            // 6.8.
            BoatTrail.GetComponent<ParticleEmitter>().minEmission = 18 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed)));
            BoatTrail.GetComponent<ParticleEmitter>().maxEmission = 5 + (18 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed))));
            // The three side trails run only above a speed of 10, emitting 20 × f up to 5 + 30 ×
            // f, which is 10 to 20 at f = 0.5.
            if (Level.ActiveLevel.ActiveAircraft.Velocita > 10)
            {
                BoatTrail1.GetComponent<ParticleEmitter>().emit = true;
                BoatTrail2.GetComponent<ParticleEmitter>().emit = true;
                BoatTrail3.GetComponent<ParticleEmitter>().emit = true;
                BoatTrail1.GetComponent<ParticleEmitter>().minEmission = 20 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed)));
                BoatTrail2.GetComponent<ParticleEmitter>().minEmission = 20 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed)));
                BoatTrail3.GetComponent<ParticleEmitter>().minEmission = 20 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed)));

                BoatTrail1.GetComponent<ParticleEmitter>().maxEmission = 5 + (30 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed))));
                BoatTrail2.GetComponent<ParticleEmitter>().maxEmission = 5 + (30 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed))));
                BoatTrail3.GetComponent<ParticleEmitter>().maxEmission = 5 + (30 * (.1f + (1f - Mathf.Max(0, (Level.ActiveLevel.ActiveAircraft.StallSpeed - Level.ActiveLevel.ActiveAircraft.Velocita) / Level.ActiveLevel.ActiveAircraft.StallSpeed))));
            }
            else
            {
                BoatTrail1.GetComponent<ParticleEmitter>().emit = false;
                BoatTrail2.GetComponent<ParticleEmitter>().emit = false;
                BoatTrail3.GetComponent<ParticleEmitter>().emit = false;

            }

            BoatTrail.transform.position = new Vector3(BoatTrail.transform.position.x, 0.2f, BoatTrail.transform.position.z);
        }
    }
    /// <summary>
    /// Leaving the water stops all four emitters; particles already emitted are not cleared here.
    /// </summary>
    void OnTriggerExit(Collider other)
    {
        if (other.name == "Ocean")
        {
            BoatTrail.GetComponent<ParticleEmitter>().emit = false;
            BoatTrail1.GetComponent<ParticleEmitter>().emit = false;
            BoatTrail2.GetComponent<ParticleEmitter>().emit = false;
            BoatTrail3.GetComponent<ParticleEmitter>().emit = false;
        }
    }
}
