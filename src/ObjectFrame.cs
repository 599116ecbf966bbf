/*
 * One recorded sample of an object's pose plus its semicolon-joined event string.
 */
using UnityEngine;
public class ObjectFrame{
	public Vector3 Position;
	public Vector3 EulerAngles;
	public string Events = "";
}
