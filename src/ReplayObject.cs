/*
 * Base for recorded objects, which join the active level's replay list on Start. Recording samples
 * the pose and takes the queued events; playback writes a frame's pose back onto the transform.
 */
using UnityEngine;

public class ReplayObject : MonoBehaviour {

	protected string PendingReplayEvents = "";
	
	/// <summary>
	/// Ignored during replay; events are joined with ';', so "a" then "b" gives "a;b".
	/// </summary>
	public void AddPendingReplayEvents(string ReplayEvent){
		if(!Master.Replay){
			if(!string.IsNullOrEmpty(PendingReplayEvents)){
					PendingReplayEvents = PendingReplayEvents +";";
			}
			PendingReplayEvents = PendingReplayEvents + ReplayEvent;
		}
	}
	
	protected virtual void Start()
    {
		Level.ActiveLevel.ReplayObjectList.Add(gameObject);
	}
	public virtual void SetReplayFrame(ObjectFrame Frame){
		transform.position =  Frame.Position;
		transform.eulerAngles =  Frame.EulerAngles;
	}
	public virtual void InitReplay(ObjectFrame Frame){
		transform.position =  Frame.Position;
		transform.eulerAngles =  Frame.EulerAngles;
		
	}
	public virtual ObjectFrame RecordReplayFrame(){
		ObjectFrame Frame = new ObjectFrame();
		Frame.Position =  transform.position;
		Frame.EulerAngles =  transform.eulerAngles;
		// The queue is cleared after being handed over, so each event lands in exactly one frame.
		Frame.Events = PendingReplayEvents;
		PendingReplayEvents = "";
		return Frame;
	}
	public static void CreateInstance(string resourceName){
		Instantiate(Resources.Load(resourceName));
	}
}
