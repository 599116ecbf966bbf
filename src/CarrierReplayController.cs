/*
 * Readies the carrier for replay: the base applies the recorded pose, then
 * TrajectoryControllerSimple is disabled.
 */
using UnityEngine;

public class CarrierReplayController : ReplayObject {
	

	public override void InitReplay (ObjectFrame Frame) {
		base.InitReplay(Frame);
	transform.GetComponent<TrajectoryControllerSimple>().enabled = false;
    
		
}
}
