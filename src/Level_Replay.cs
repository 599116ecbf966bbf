/*
 * While the game is playing, each FixedUpdate appends one ObjectFrame per ReplayObjectList entry
 * to replayFrames. Once Master.Replay is set, StartReplay freezes the bodies and applies frame 0
 * through InitReplay, and each later FixedUpdate applies the next frame through SetReplayFrame.
 * Frames are matched to objects by index, so the list must keep its order between recording and
 * playback.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A level that records its ReplayObjectList every fixed step while playing, and plays the
/// recording back after the mission.
/// </summary>
public class Level_Replay : Level
{
    private List<ObjectFrame[]> replayFrames = new List<ObjectFrame[]>();
    private int replayFrame = 0;

    protected virtual void FixedUpdate()
    {
        if (Master.Replay)
        {
            // Past the last frame nothing more is applied, so the objects hold their final pose.
            if (replayFrame < replayFrames.Count)
                SetFrame(replayFrames[replayFrame++], false);
        }
        else if (Master.GameState == eGameState.PLAYING)
        {
            RecordFrame();
        }
    }

    private void RecordFrame()
    {
        ObjectFrame[] frame = new ObjectFrame[ReplayObjectList.Count];
        for (int i = 0; i < frame.Length; i++)
            frame[i] = ReplayObjectList[i].GetComponent<ReplayObject>().RecordReplayFrame();
        replayFrames.Add(frame);
    }

    private void SetFrame(ObjectFrame[] frame, bool init)
    {
        for (int i = 0; i < frame.Length; i++)
        {
            if (init)
                ReplayObjectList[i].GetComponent<ReplayObject>().InitReplay(frame[i]);
            else
                ReplayObjectList[i].GetComponent<ReplayObject>().SetReplayFrame(frame[i]);
        }
    }

    /// <summary>
    /// Called by the end-of-mission menu.
    /// </summary>
    public void StartReplay()
    {
        Master.Replay = true;
        ActiveAircraft.Stato = eAereoState.SPAWNING;
        foreach (GameObject go in ReplayObjectList)
        {
            Rigidbody body = go.GetComponent<Rigidbody>();
            if (body != null)
            {
                body.velocity = Vector3.zero;
                // Kinematic and with zero velocity, so physics does not pull the bodies off the
                // recorded poses.
                body.isKinematic = true;
            }
        }
        SetFrame(replayFrames[0], true);
        replayFrame = 1;
        ReplayCamera replayCamera = FindObjectOfType<ReplayCamera>();
        if (replayCamera != null)
            replayCamera.enabled = true;
    }
}
