/*
 * Readies a camera group for replay: the base applies the recorded pose, then three sibling
 * components are disabled so they stop acting on it.
 */
using UnityEngine;

public class CameraGroupReplayController : ReplayObject {
	
	public override void InitReplay (ObjectFrame Frame) {
		base.InitReplay(Frame);
	transform.GetComponent<CameraBriefing>().enabled = false;
	transform.GetComponent<RotateAR2>().enabled = false;
		transform.GetComponent<CameraSmooth>().enabled = false;
        
		
}
}
