using UnityEngine;

/// <summary>
/// Done when the hook has caught a wire and the aircraft has stopped on the deck.
/// </summary>
public class LevelStep_LandingCarrier : LevelStep
{
	public override void Update()
	{
		if (Level.ActiveLevel.ActiveAircraft.WireNumber > 0 && Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.INPONTE && Level.ActiveLevel.ActiveAircraft.Velocita < 1)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
