/*
 * Plain data for one object of a Scenario: where it stands, its flags and its GameObject.
 */
using UnityEngine;

public class ScenarioObject
{
    public string ID;
    public string ResourceName;
    public Vector3 Position;
    public bool IsMainTarget;
    public bool IsWaypoint;
    public bool Takeoff;
    public bool Landing;
    [HideInInspector]
    public GameObject ScenarioGameObject;
}
