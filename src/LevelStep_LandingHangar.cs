/*
 * Finishes the step when the active aircraft is in state ATTERRATOHANGAR and its AtterratoIn
 * equals TargetGO's name.
 */
using UnityEngine;

public class LevelStep_LandingHangar : LevelStep
{
	public override void Update()
	{
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOHANGAR && Level.ActiveLevel.ActiveAircraft.AtterratoIn == this.TargetGO.name)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
