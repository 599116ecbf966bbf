using UnityEngine;

/// <summary>
/// Moves its object (the carrier) straight ahead at Speed.
/// </summary>
public class TrajectoryControllerSimple : MonoBehaviour {
	public float Speed = 10f;

	void FixedUpdate() {
		transform.Translate(0, 0, Speed * Time.deltaTime);
	}
}
