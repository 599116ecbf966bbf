using UnityEngine;

/// <summary>
/// A target the aircraft can destroy: the score goes to the level once, and the target is gone.
/// </summary>
public class DestroyableTarget : MonoBehaviour {
	public int Score = 1000;

	[HideInInspector]
	public bool Destroyed = false;

	public void DestroyTarget() {
		if (Destroyed)
			return;
		Destroyed = true;
		Level.ActiveLevel.LevelScore += Score;
		GameObject.Find("GUIScore").GetComponent<GUIText>().text = string.Format("{0:#,##0}", Level.ActiveLevel.LevelScore);
		Destroy(gameObject);
	}
}
