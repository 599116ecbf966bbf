using UnityEngine;

public static class Easing
{
	// Slow at the start: 0.5 gives 0.25.
	public static float EaseIn(float linearStep, EasingType type)
	{
		return linearStep * linearStep;
	}

	// Slow at the end: 0.5 gives 0.75.
	public static float EaseOut(float linearStep, EasingType type)
	{
		return linearStep * (2f - linearStep);
	}
}
