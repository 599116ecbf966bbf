/*
 * Idle until Launch sets a target; each fixed step it turns toward the target and closes in, and
 * within HitDistance it stops the alarm Launch started, damages the active aircraft if playing and
 * not wrecked, and destroys itself.
 */
using UnityEngine;

/// <summary>
/// A surface-to-air missile: once launched it chases its target and hits the aircraft on reaching it.
/// </summary>
public class MissileSAM : MonoBehaviour {
	public int Damage = 100;

	private const float HitDistance = 10f;
	private GameObject target;
	private float speed;

	public void Launch(GameObject target, float speed) {
		this.target = target;
		this.speed = speed;
		Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().Play();
	}

	void FixedUpdate() {
		if (target == null)
			return;
		transform.LookAt(target.transform.position);
		// The move is capped at the remaining distance so it never overshoots: speed 300 at a 0.02
		// s step moves 6.
		transform.Translate(0, 0, Mathf.Min(speed * Time.deltaTime, Vector3.Distance(transform.position, target.transform.position)));
		if (Vector3.Distance(transform.position, target.transform.position) < HitDistance) {
			Level.ActiveLevel.ActiveAircraft.goAudioMissileAlarm.GetComponent<AudioSource>().Stop();
			if (Master.GameState == eGameState.PLAYING && !Level.ActiveLevel.ActiveAircraft.Wrecked)
				Level.ActiveLevel.ActiveAircraft.Hit(Damage);
			Destroy(gameObject);
		}
	}
}
