using UnityEngine;

/// <summary>
/// The aircraft's weapon set: how far it locks and whether it can lock on air targets.
/// </summary>
public class Weapon : MonoBehaviour
{
    public float Range = 3000;
    public bool AirTargetEnabled = false;
}
