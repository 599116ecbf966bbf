using UnityEngine;

/// <summary>
/// Take off from a runway: the aircraft waits at rest at StartPosition, heading StartAngle, gear
/// down; done once airborne farther than Distance from TargetGO.
/// </summary>
public class LevelStep_TakeOff : LevelStep
{
	public Vector3 StartPosition;
	public float StartAngle;

	public override void Start()
	{
		base.Start();
		Level.ActiveLevel.ActiveAircraftGo.transform.position = StartPosition;
		Level.ActiveLevel.ActiveAircraftGo.transform.eulerAngles = new Vector3(0, StartAngle, 0);
		Level.ActiveLevel.ActiveAircraftGo.GetComponent<Rigidbody>().velocity = Vector3.zero;
		Level.ActiveLevel.ActiveAircraft.ShowLandingGears();
		Level.ActiveLevel.ActiveAircraft.GearDown();
	}

	public override void Update()
	{
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.NORMALE &&
		    Vector3.Distance(Level.ActiveLevel.ActiveAircraftGo.transform.position, this.TargetGO.transform.position) > this.Distance)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
