using UnityEngine;

/// <summary>
/// Keeps the camera behind the aircraft at its CameraDistance and CameraHeight. AngleX and AngleY
/// (about -0.5 to 0.5, set by CameraTouch) turn it around the aircraft by up to half a turn.
/// </summary>
public class CameraSmooth : MonoBehaviour {
	[HideInInspector]
	public float AngleX = 0;
	[HideInInspector]
	public float AngleY = 0;

	void LateUpdate() {
		if (Master.GameState != eGameState.PLAYING)
			return;
		Transform aircraft = Level.ActiveLevel.ActiveAircraftGo.transform;
		Quaternion view = Quaternion.Euler(AngleY * 180f, aircraft.eulerAngles.y - AngleX * 360f, 0);
		transform.position = aircraft.position + view * new Vector3(0, Level.ActiveLevel.ActiveAircraft.CameraHeight, -Level.ActiveLevel.ActiveAircraft.CameraDistance);
		transform.LookAt(aircraft.position);
	}
}
