using UnityEngine;

/// <summary>
/// Turns its object about the vertical at Speed degrees a second.
/// </summary>
public class RotateAR2 : MonoBehaviour {
	public float Speed = 10f;

	void Update() {
		transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + Speed * Time.deltaTime, transform.eulerAngles.z);
	}
}
