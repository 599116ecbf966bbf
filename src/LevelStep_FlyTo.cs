/*
 * Finishes the step when the active aircraft gets within Distance of TargetGO; a positive AltLimit
 * also ends the game after three seconds spent above it.
 */
using UnityEngine;

public class LevelStep_FlyTo : LevelStep
{
	private float timeLeft;

	public override void Start()
	{
		base.Start();
		this.timeLeft = 3f;
	}

	public override void Update()
	{
		if (Vector3.Distance(Level.ActiveLevel.ActiveAircraftGo.transform.position, this.TargetGO.transform.position) < this.Distance)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
		if (this.AltLimit > 0f)
		{
			if (Level.ActiveLevel.ActiveAircraft.Altitude > this.AltLimit)
			{
				if (this.timeLeft < 0f)
				{
					Level.ActiveLevel.GameOver("Mission Failed. You've been identified by radar.");
				}
				else
				{
					this.timeLeft -= Time.deltaTime;
				}
			}
			else
			{
				// Any frame at or below AltLimit resets the grace period to the full three
				// seconds.
				this.timeLeft = 3f;
			}
		}
	}
}
