/*
 * Shows a damage overlay from the active aircraft's health fraction: hidden at 60% or more,
 * Broken1 from 20% up to 60%, and Broken2 below 20%.
 */
using UnityEngine;

public class GUIHealth : MonoBehaviour {

	public Texture Broken1;
	public Texture Broken2;

	public void UpdateHealth()
	{
		// The cast avoids integer division; e.g. 30 of 100 gives 0.3, which selects Broken1.
		float healthLeft = Level.ActiveLevel.ActiveAircraft.Health / (float)Level.ActiveLevel.ActiveAircraft.InitialHealth;

		if (healthLeft >= 0.6f)
		{
			GetComponent<GUITexture>().enabled = false;
		}
		else if (healthLeft >= 0.2f && healthLeft < 0.6f)
		{
			GetComponent<GUITexture>().texture = Broken1;
			GetComponent<GUITexture>().enabled = true;
		}
		else
		{
			GetComponent<GUITexture>().texture = Broken2;
			GetComponent<GUITexture>().enabled = true;
		}

	}

}
