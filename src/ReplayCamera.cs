/*
 * When enabled, becomes the viewpoint of the level's main camera: it applies its own near clip
 * plane and field of view, reparents the camera here with zero local position and rotation, and
 * shows ReplayCameraName in the GUICameraTitle text.
 */
using UnityEngine;

public class ReplayCamera : MonoBehaviour {

	public bool AlwaysInclude;
	public bool Important;
	public float InitialNearClipPlane = 1.0f;
	public float InitialFieldOfView = 60.0f;
    public string ReplayCameraName = "";

	private void OnEnable () {
		Level.ActiveLevel.MainCamera.GetComponent<Camera>().nearClipPlane = InitialNearClipPlane;
		Level.ActiveLevel.MainCamera.GetComponent<Camera>().fieldOfView = InitialFieldOfView;
		Level.ActiveLevel.MainCamera.transform.parent = transform;
		Level.ActiveLevel.MainCamera.transform.localPosition = new Vector3( 0, 0, 0);
		Level.ActiveLevel.MainCamera.transform.localEulerAngles = new Vector3( 0, 0, 0);
        GameObject.Find("GUICameraTitle").GetComponent<GUIText>().text = ReplayCameraName;
        GameObject.Find("GUICameraTitle").GetComponent<GUIText>().enabled = true;
	
	}
	
}
