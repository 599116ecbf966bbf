/*
 * Runs a timed recording step. While the active aircraft is within Distance of TargetGO, Recording
 * is on, the target camera and GUITimeRec are enabled, and RecoinssanceTimeLeft counts down from
 * Duration. Out of range, the countdown pauses and Recording and the camera are turned off. When
 * the countdown reaches zero the step is finished, and a positive AltLimit ends the game after
 * three seconds above it.
 */
using UnityEngine;

public class LevelStep_Recoinssance : LevelStep
{
	/// <summary>
	/// Start overwrites this with Duration, so it is kept out of the Inspector.
	/// </summary>
	[HideInInspector]
	public float RecoinssanceTimeLeft;

	private float timeLeft;

	public override void Start()
	{
		base.Start();
		this.timeLeft = 3f;
		this.RecoinssanceTimeLeft = this.Duration;
	}

	public override void Update()
	{
		// Time in range adds up across visits: with Duration 10, two five-second passes near the
		// target finish the step.
		if (this.RecoinssanceTimeLeft <= 0f)
		{
			this.Accomplished = true;
			Level.ActiveLevel.Recording = false;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITargetCamera>().enabled = false;
			Level.ActiveLevel.NextStep();
		}
		else if ((Level.ActiveLevel.ActiveAircraftGo.transform.position - this.TargetGO.transform.position).magnitude < this.Distance)
		{
			Level.ActiveLevel.Recording = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITargetCamera>().enabled = true;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITimeRec>().enabled = true;
			this.RecoinssanceTimeLeft -= Time.deltaTime;
		}
		else
		{
			Level.ActiveLevel.Recording = false;
			Level.ActiveLevel.Gui.GetComponentInChildren<GUITargetCamera>().enabled = false;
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
				this.timeLeft = 3f;
			}
		}
	}
}
