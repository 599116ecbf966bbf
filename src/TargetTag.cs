using UnityEngine;

/// <summary>
/// Marks an object the radar can point at.
/// </summary>
public class TargetTag : MonoBehaviour
{
    public string Name = string.Empty;
    public bool IsMainTarget = false;
    public bool IsWaypoint = false;
    public bool IsAirTarget = false;
}
