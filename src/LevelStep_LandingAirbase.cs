/*
 * Finishes the step once the aircraft's Stato is ATTERRATOBASE and its AtterratoIn equals
 * TargetGO's name.
 */
using UnityEngine;

public class LevelStep_LandingAirbase : LevelStep
{
	public override void Update()
	{
		if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATTERRATOBASE && Level.ActiveLevel.ActiveAircraft.AtterratoIn == this.TargetGO.name)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
