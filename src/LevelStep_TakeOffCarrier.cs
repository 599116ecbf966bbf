using UnityEngine;

/// <summary>
/// Take off from the carrier: the aircraft waits at rest on the catapult (the level's start pose),
/// gear down, until the launch button is pressed; done once airborne farther than Distance from
/// the carrier.
/// </summary>
public class LevelStep_TakeOffCarrier : LevelStep_TakeOff
{
	public override void Start()
	{
		StartPosition = new Vector3(Level.ActiveLevel.StartX, Level.ActiveLevel.StartY, Level.ActiveLevel.StartZ);
		StartAngle = Level.ActiveLevel.StartRotationY;
		base.Start();
		// The catapult holds the aircraft until the launch.
		Level.ActiveLevel.ActiveAircraftGo.AddComponent<FixedJoint>();
		Level.ActiveLevel.GUIControls.GetComponentInChildren<GUILaunch>().enabled = true;
	}
}
