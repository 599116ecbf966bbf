/*
 * Waits six seconds after Start, then finishes the step if the aircraft is below AltLimit and
 * otherwise ends the game.
 */
using UnityEngine;

public class LevelStep_FlyUnder : LevelStep
{
	private float timeLeft;

	public override void Start()
	{
		base.Start();
		this.timeLeft = 6f;
	}

	public override void Update()
	{
		// Altitude is read only once the timer is below zero, so flight during the first six
		// seconds is ignored.
		if (this.timeLeft < 0f)
		{
			if (Level.ActiveLevel.ActiveAircraft.Altitude < this.AltLimit)
			{
				this.Accomplished = true;
				Level.ActiveLevel.NextStep();
			}
			else
			{
				Level.ActiveLevel.GameOver("Mission Failed. You've been identified by radar.");
			}
		}
		else
		{
			this.timeLeft -= Time.deltaTime;
		}
	}
}
