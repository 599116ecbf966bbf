using UnityEngine;

/// <summary>
/// Turns its object around the aircraft, about the vertical, at Speed degrees a second.
/// </summary>
public class RotateAR2 : MonoBehaviour {
	public float Speed = 10f;

	void Update() {
		Vector3 centre = Level.ActiveLevel.ActiveAircraftGo.transform.position;
		Quaternion turn = Quaternion.Euler(0, Speed * Time.deltaTime, 0);
		transform.position = centre + turn * (transform.position - centre);
		transform.rotation = turn * transform.rotation;
	}
}
