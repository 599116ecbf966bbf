using UnityEngine;

/// <summary>
/// A gun round: once launched it flies straight ahead, hits the aircraft it touches, and is gone
/// after LifeTime seconds.
/// </summary>
public class Bullet : MonoBehaviour {
	public int Damage = 10;
	public float Speed = 1500f;
	public float LifeTime = 3f;

	private bool launched = false;

	public void Launch() {
		launched = true;
	}

	void FixedUpdate() {
		if (!launched)
			return;
		transform.Translate(0, 0, Speed * Time.deltaTime);
		LifeTime -= Time.deltaTime;
		if (LifeTime <= 0)
			Destroy(gameObject);
	}

	void OnTriggerEnter(Collider other) {
		if (launched && other.gameObject.layer == 8) {
			if (Master.GameState == eGameState.PLAYING && !Level.ActiveLevel.ActiveAircraft.Wrecked)
				Level.ActiveLevel.ActiveAircraft.Hit(Damage);
			Destroy(gameObject);
		}
	}
}
