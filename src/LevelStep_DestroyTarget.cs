using UnityEngine;

public class LevelStep_DestroyTarget : LevelStep
{
	private DestroyableTarget target;

	public override void Start()
	{
		base.Start();
		// Kept from the start: the target leaves the scene when it is destroyed, and one destroyed
		// before its step is none.
		if (this.TargetGO != null)
			target = this.TargetGO.GetComponentInChildren<DestroyableTarget>();
	}

	public override void Update()
	{
		if (target == null || target.Destroyed)
		{
			this.Accomplished = true;
			Level.ActiveLevel.NextStep();
		}
	}
}
