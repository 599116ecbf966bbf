/*
 * Reports trigger contacts to the active aircraft during play, skipping trajectory, radar and
 * bullet objects, and destroys any DestroyableTarget it touches.
 */
using UnityEngine;

public class Collisione : MonoBehaviour
{
    /// <summary>
    /// Matched by substring: a collider is skipped if its name appears anywhere in this string.
    /// </summary>
    public string IgnoreColliders = string.Empty;


    void OnTriggerEnter(Collider other)
    {

        if ( other.tag != "Trajectory" && other.tag !="Radar" && other.tag != "Bullet")
        {
			if( Master.GameState == eGameState.PLAYING)
			{
		        if(IgnoreColliders.Contains(other.name))
		            return;
                // Exploded or ground-crashed aircraft get no further collision reports.
                if (Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.ESPLOSO && Level.ActiveLevel.ActiveAircraft.Stato != eAereoState.COLLISIONETERRA)
                    Level.ActiveLevel.ActiveAircraft.Collisione(other.gameObject.name);

                DestroyableTarget target = other.gameObject.GetComponent<DestroyableTarget>();
                
                if (target != null)
                {
                    target.DestroyTarget();
                }
			}
		}
    }
}
