/*
 * Handles the aircraft's tailhook trigger. On entry during play with the hook enabled, a deck
 * landing slower than 130 catches arresting cable 1 to 4, chosen by the collider's name. While the
 * hook stays on a runway or road, stopping on it marks the aircraft as landed at the base or
 * hangar and triggers a non-reloading Ricarica. Moving again returns it to the on-ground state.
 */
using UnityEngine;

public class Hook : MonoBehaviour
{
    void OnTriggerEnter(Collider other)
    {
		if( Master.GameState != eGameState.PLAYING) return;
        if (Level.ActiveLevel.ActiveAircraft.HookEnabled)
        {
            switch (Level.ActiveLevel.ActiveAircraft.Stato)
            {
                case eAereoState.INPONTE:
                    // At speed 129 the cable is caught, but at 130 the hook passes over. Colliders
                    // with other names are ignored.
                    if (Level.ActiveLevel.ActiveAircraft.Velocita < 130f)
                    {
                        switch (other.name)
                        {
                            case "cavo1":
                                Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(1);
                                break;
                            case "cavo2":
                                Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(2);
                                break;
                            case "cavo3":
                                Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(3);
                                break;
                            case "cavo4":
                                Level.ActiveLevel.ActiveAircraft.AgganciatoCavo(4);
                                break;
                        }

                    }
                    break;
                
            }
        }

    }

    void OnTriggerStay(Collider other)
    {
        // Unlike OnTriggerEnter, this has no game-state check, so it also runs outside PLAYING.
        switch (Level.ActiveLevel.ActiveAircraft.Stato)
        {
            // Only an on-ground aircraft that comes to a stop calls Ricarica. After that the state
            // is a landed one, so later frames take the branch below, which never calls it.
            case eAereoState.ATERRA:
                switch (other.name)
                {
                    case "pista":
                        if (Level.ActiveLevel.ActiveAircraft.Velocita < 1)
                        {
                            // Example: rolling on "stradahangar" in ATERRA and slowing below 1
                            // calls Ricarica(false) once and sets ATTERRATOHANGAR.
                            Level.ActiveLevel.Ricarica(false);
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOBASE;
                        }
                        break;
                    case "stradahangar":
                        if (Level.ActiveLevel.ActiveAircraft.Velocita < 1)
                        {
                            Level.ActiveLevel.Ricarica(false);
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOHANGAR;
                        }
                        break;
                    case "strada":
                        if (Level.ActiveLevel.ActiveAircraft.Velocita < 1)
                        {
                            Level.ActiveLevel.Ricarica(false);
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOBASE;
                        }
                        break;
                }
                break;
            case eAereoState.ATTERRATOHANGAR:
            // A landed aircraft that moves at speed 1 or more drops back to ATERRA, so stopping
            // again calls Ricarica once more. While stopped, the surface alone picks the landed
            // state without calling Ricarica.
            case eAereoState.ATTERRATOBASE:
                switch (other.name)
                {
                    case "strada":
                    case "pista":
                        // "strada" and "pista" both map to ATTERRATOBASE. For example, an aircraft
                        // stopped there after being marked ATTERRATOHANGAR is switched to base
                        // without a Ricarica call.
                        if (Level.ActiveLevel.ActiveAircraft.Velocita < 1)
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOBASE;
                        else
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATERRA;
                        break;
                    case "stradahangar":

                        if (Level.ActiveLevel.ActiveAircraft.Velocita < 1)
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATTERRATOHANGAR;
                        else
                            Level.ActiveLevel.ActiveAircraft.Stato = eAereoState.ATERRA;
                        break;
                }
                break;
        }
    }
}
