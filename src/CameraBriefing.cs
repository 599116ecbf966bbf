using UnityEngine;

/// <summary>
/// Keeps the camera on the aircraft while the mission is not being played (briefing, end).
/// </summary>
public class CameraBriefing : MonoBehaviour {

	void LateUpdate() {
		if (Master.GameState != eGameState.PLAYING)
			transform.LookAt(Level.ActiveLevel.ActiveAircraftGo.transform.position);
	}
}
