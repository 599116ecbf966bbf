using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A mission made in the editor: where it starts and ends, what it asks, and the map it is flown on.
/// StartFrom and MissionEnd are "ARP" (airbase), "CAR" (carrier) or "FLT" (in flight); MissionType
/// "1" destroys the main targets and "2" also rescues from the "RES" sites.
/// </summary>
public class Scenario
{
    public string ID;
    public string DeviceID;
    public bool Published;
    public string StartFrom;
    public Vector2 StartPosition;
    public float StartAltitude;
    public float StartDirection;
    public string MissionType;
    public string MissionEnd;
    public string ScenarioTime;
    public Mesh TerrainMesh;
    public string TerrainMaterial;
    public Texture2D texture;
    public List<ScenarioObject> ScenarioObjects = new List<ScenarioObject>();
}
