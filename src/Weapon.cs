using UnityEngine;

/// <summary>
/// The aircraft's weapon set: how far it locks and whether it can lock on air targets. In combat
/// it fires at the locked target.
/// </summary>
public class Weapon : MonoBehaviour
{
    public float Range = 3000;
    public bool AirTargetEnabled = false;

    void Update()
    {
        if (Master.GameState != eGameState.PLAYING || Master.Paused || !Level.ActiveLevel.CombactMode)
            return;
        // A plain hit: there is no projectile art.
        if ((Input.GetKeyDown("joystick button 3") || Input.GetKeyDown("space")) && Level.ActiveLevel.TargetAcquired)
            Level.ActiveLevel.CurrentStep.TargetGO.GetComponentInChildren<DestroyableTarget>().DestroyTarget();
    }
}
