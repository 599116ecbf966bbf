/*
 * Finishes the step once the RescueSite under TargetGO reports Rescued, checked every frame.
 */
using UnityEngine;

public class LevelStep_Rescue : LevelStep
{
	public override void Update()
	{
		if (this.TargetGO.GetComponentInChildren<RescueSite>().Rescued)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
