/*
 * Arms itself when the aircraft first reaches state ATERRA. After that, Velocita below 50 ends the
 * game, and being back in state NORMALE above the current step's Distance finishes the step.
 */
using UnityEngine;

public class LevelStep_TouchAndGo : LevelStep
{
	private bool touched;

	public override void Update()
	{
		if (this.touched)
		{
			if (Level.ActiveLevel.ActiveAircraft.Velocita < 50f)
			{
				Level.ActiveLevel.GameOver("Mission Failed. Ground Speed too low");
			}
			if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.NORMALE)
			{
				// Distance is compared with the world y position here, so it acts as a height.
				if (Level.ActiveLevel.ActiveAircraft.transform.position.y > Level.ActiveLevel.CurrentStep.Distance)
				{
					this.Accomplished = true;
					Level.ActiveLevel.NextStep();
				}
			}
		}
		else if (Level.ActiveLevel.ActiveAircraft.Stato == eAereoState.ATERRA)
		{
			this.touched = true;
		}
	}
}
