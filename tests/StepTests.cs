/*
 * Drives each level step type through a short simulated flight and checks the game state it ends
 * in. Each test advances time with Run in chunks that land just before and just after the step's
 * deadline, then asserts the state on both sides. The timings in the step code can only move
 * together with these numbers.
 */
using UnityEngine;
using Xunit;

public class StepTests : GameTest
{
    [Fact]
    public void FlyToEndsWithinDistance()
    {
        // The gap closes at the start speed. 600 minus 80 per second is 520 after one second,
        // still outside the 500 radius, and 480 after one and a half, inside it.
        Fly(-600, 120, 80, new LevelStep_FlyTo { TargetGO = Target("wp", new Vector3(0, 120, 0)), Distance = 500, AltLimit = 1000 });
        Run(1);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Run(0.5f);
        Assert.True(S.Level.Steps[0].Accomplished);
        Assert.Equal(eGameState.WIN, Master.GameState);
    }

    [Fact]
    public void FlyToFailsAfterThreeSecondsAboveTheRadarLimit()
    {
        Fly(-5000, 2000, 0, new LevelStep_FlyTo { TargetGO = Target("wp", Vector3.zero), Distance = 500, AltLimit = 1000, Message = "Go", MessageDelay = 5 });
        // 2000 is above the 1000 limit from the first frame, so the state must still be PLAYING at
        // three seconds and GAMEOVER by four.
        Run(3);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Run(1);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        // At six seconds, past the step's five-second message delay, the radar failure text must
        // be showing, not "Go".
        Run(2);
        Assert.Equal("Mission Failed. You've been identified by radar.", Text("GUIMessage"));
        Assert.NotNull(GameObject.Find("gameover(Clone)"));
    }

    [Theory]
    [InlineData(120, eGameState.WIN)]
    [InlineData(300, eGameState.GAMEOVER)]
    public void FlyUnderIsJudgedAfterSixSeconds(float altitude, eGameState result)
    {
        Fly(0, altitude, 80, new LevelStep_FlyUnder { AltLimit = 200 });
        // The checks fall at 5.5 and 6.5 seconds, around the verdict. 120 is under the 200 limit
        // and wins; 300 is above it and loses.
        Run(5.5f);
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Run(1);
        Assert.Equal(result, Master.GameState);
    }

    [Fact]
    public void HangarLandingEndsWhenTheAircraftStopsOnTheHangarRoad()
    {
        GameObject hangar = new GameObject("hangar1");
        Collider road = Col("stradahangar", hangar);
        Fly(0, 0, 0, new LevelStep_LandingHangar { TargetGO = hangar });
        Ground(road);
        Run(0.5f);
        // Grounding on the road records the name of the road's parent, not the road's own name.
        Assert.Equal("hangar1", S.Aircraft.AtterratoIn);
        // The landing state changes on a trigger stay with the road, and the win follows one frame
        // later.
        S.Hook.SendMessage("OnTriggerStay", road);
        Assert.Equal(eAereoState.ATTERRATOHANGAR, S.Aircraft.Stato);
        Run(0.1f);
        Assert.Equal(eGameState.WIN, Master.GameState);
    }

    [Fact]
    public void ReconnaissanceRecordsWithinDistanceForItsDuration()
    {
        Recon(2);
        Run(1);
        Assert.True(S.Level.Recording);
        // About half of the two-second duration remains after one second. The range allows for
        // frame steps.
        Assert.InRange(((LevelStep_Recoinssance)S.Level.CurrentStep).RecoinssanceTimeLeft, 0.9f, 1.1f);
        Run(1.2f);
        Assert.True(S.Level.Steps[0].Accomplished);
        Assert.False(S.Level.Recording);
        // After 2.2 seconds the step is done, recording has stopped and the level has moved on to
        // the second step.
        Assert.Same(S.Level.Steps[1], S.Level.CurrentStep);
    }

    [Fact]
    public void ReconnaissanceRadarGraceIsBackToThreeSecondsAfterADescent()
    {
        Recon(10, 100, 50);
        Run(1);
        S.AircraftGo.transform.position = new Vector3(0, 200, 0);
        Run(3.7f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
    }

    [Fact]
    public void TouchAndGoEndsAfterTheClimb()
    {
        Collider runway = Col("runway");
        Fly(0, 20, 80, new LevelStep_TouchAndGo { Distance = 100 });
        Run(0.5f);
        Ground(runway);
        Run(0.5f);
        // Full up input on the runway must give a climb rate above 10 before the aircraft leaves
        // the ground.
        Input.axes["Vertical"] = 1;
        Run(0.5f);
        Assert.True(Body.velocity.y > 10);
        Ground(null);
        Run(1);
        // The state is still PLAYING one second after lift-off, and WIN comes only after two.
        Assert.Equal(eGameState.PLAYING, Master.GameState);
        Run(1);
        Assert.Equal(eGameState.WIN, Master.GameState);
    }

    [Fact]
    public void TouchAndGoFailsWhenTheGroundSpeedDropsBelowFifty()
    {
        Collider runway = Col("runway");
        Fly(0, 20, 80, new LevelStep_TouchAndGo { Distance = 100 });
        Ground(runway);
        Run(0.5f);
        // Ground speed cut to 30 on the runway fails the mission within half a second.
        Body.velocity = new Vector3(0, 0, 30);
        Run(0.5f);
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
        Assert.Equal("Mission Failed. Ground Speed too low", Text("GUIMessage"));
    }
}
