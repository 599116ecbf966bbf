/*
 * Exercises what the aircraft meets in the world: SAM and gun stations, destroyable targets, the
 * patrolling battleship, rescue sites and flying rectangles. Each component is configured first
 * and then made active. Trigger contact is simulated by sending OnTriggerEnter or OnTriggerExit
 * messages, mostly with the aircraft's fuse collider. Hits are read off the aircraft's health,
 * which starts at 500 here and drops by 100 per missile and 10 per bullet.
 */
using UnityEngine;
using Xunit;

public class WorldTests : GameTest
{
    [Fact]
    public void SamStationFiresAfterItsDelaysWhileAmmoLastsAndMissilesHit()
    {
        Fly(100, 100, 0, new LevelStep());
        Ground(Col("field"));
        Scene.Prefab("Weapons/sam").AddComponent<MissileSAM>();
        StationSAM sam = Make<StationSAM>("sam");
        sam.Ammo = 2;
        sam.FirstDelay = 1;
        sam.LaunchDelay = 2;
        sam.WeaponResourceName = "sam";
        sam.gameObject.active = true;
        sam.gameObject.SendMessage("OnTriggerEnter", S.Fuse);
        Assert.True(sam.Acquired);
        // By 3.5 seconds, past the one-second first delay, a missile is in flight and the missile
        // alarm is playing.
        Run(3.5f);
        Assert.NotNull(GameObject.Find("sam(Clone)"));
        Assert.True(Playing(S.Aircraft.goAudioMissileAlarm));
        Run(1.5f);
        // 500 minus 100 for the first hit.
        Assert.Equal(400, S.Aircraft.Health);
        Run(7);
        Assert.Equal(300, S.Aircraft.Health);
        // The second missile brings health to 300, and the station, its two rounds spent, is
        // disabled.
        Assert.False(sam.enabled);
    }

    [Fact]
    public void SamCountdownStartsAgainWhenTheAircraftLeaves()
    {
        Fly(100, 100, 0, new LevelStep());
        Scene.Prefab("Weapons/sam").AddComponent<MissileSAM>();
        StationSAM sam = Make<StationSAM>("sam");
        sam.WeaponResourceName = "sam";
        sam.FirstDelay = 0;
        sam.gameObject.active = true;
        sam.gameObject.SendMessage("OnTriggerEnter", S.Fuse);
        Run(1.5f);
        // Leaving and coming back restarts the countdown: nothing 1.5 seconds after re-entry, a
        // missile by 2.5.
        sam.gameObject.SendMessage("OnTriggerExit", S.Fuse);
        Run(1);
        sam.gameObject.SendMessage("OnTriggerEnter", S.Fuse);
        Run(1.5f);
        Assert.Null(GameObject.Find("sam(Clone)"));
        Run(1);
        GameObject missile = GameObject.Find("sam(Clone)");
        Assert.NotNull(missile);
        // GameOver removes the missile still in flight within two seconds, before it hits, so
        // health stays 500.
        S.Level.GameOver("");
        Run(2);
        // Unity's overloaded == reports a destroyed object as null while the C# reference is not,
        // so Assert.Null would fail here.
        Assert.True(missile == null);
        Assert.Equal(500, S.Aircraft.Health);
    }

    [Fact]
    public void GunStationAimsAheadOfTheAircraftAndBulletsHitOrExpire()
    {
        Fly(0, 100, 100, new LevelStep());
        Scene.Prefab("Weapons/bullet").AddComponent<Bullet>();
        StationGUN gun = Make<StationGUN>("gun");
        gun.transform.position = new Vector3(1500, 100, 0);
        gun.WeaponResourceName = "bullet";
        gun.gameObject.active = true;
        gun.gameObject.SendMessage("OnTriggerEnter", S.Fuse);
        GameObject bullet = null;
        for (int i = 0; i < 100 && bullet == null; i++)
        {
            Run(0.02f);
            bullet = GameObject.Find("bullet(Clone)");
        }
        // The lead point is the aircraft's position 100 further along z, the direction it flies at
        // 100, measured from the gun.
        Vector3 lead = S.AircraftGo.transform.position + new Vector3(0, 0, 100) - gun.transform.position;
        Assert.True(Vector3.Distance(lead.normalized, bullet.transform.forward) < 0.01f);
        // A bullet that hits nothing is gone after 3.1 seconds.
        Run(3.1f);
        Assert.True(bullet == null);

        // The next bullet fired is sent straight into the fuse for 10 damage.
        GameObject.Find("bullet(Clone)").SendMessage("OnTriggerEnter", S.Fuse);
        Assert.Equal(490, S.Aircraft.Health);
        S.Level.Win();
        bullet = GameObject.Find("bullet(Clone)");
        // After a win a bullet still disappears on contact but does no damage.
        bullet.SendMessage("OnTriggerEnter", S.Fuse);
        Assert.Equal(490, S.Aircraft.Health);
        Assert.True(bullet == null);
    }

    [Fact]
    public void StationsWithoutAmmoFireNothing()
    {
        Fly(100, 100, 0, new LevelStep());
        Scene.Prefab("Weapons/bullet").AddComponent<Bullet>();
        Scene.Prefab("Weapons/sam").AddComponent<MissileSAM>();
        StationGUN gun = Make<StationGUN>("gun");
        StationSAM sam = Make<StationSAM>("sam");
        gun.WeaponResourceName = "bullet";
        sam.WeaponResourceName = "sam";
        gun.Ammo = sam.Ammo = 0;
        gun.gameObject.active = sam.gameObject.active = true;
        gun.gameObject.SendMessage("OnTriggerEnter", S.Fuse);
        sam.gameObject.SendMessage("OnTriggerEnter", S.Fuse);
        // With zero ammo neither station fires in 3.5 seconds.
        Run(3.5f);
        Assert.Null(GameObject.Find("bullet(Clone)"));
        Assert.Null(GameObject.Find("sam(Clone)"));
    }

    [Fact]
    public void TargetRammedByTheAircraftIsDestroyedAndScoredButTheWreckLoses()
    {
        GameObject tank = Target("TGT", new Vector3(0, 0, 1000));
        DestroyableTarget target = tank.AddComponent<DestroyableTarget>();
        target.Score = 1500;
        Fly(0, 120, 80, new LevelStep_DestroyTarget { TargetGO = tank });
        // Ramming is simulated through the aircraft's own trigger, with a collider added to the
        // target.
        S.AircraftGo.SendMessage("OnTriggerEnter", tank.AddComponent<BoxCollider>());
        Assert.True(target.Destroyed);
        Assert.Null(GameObject.Find("TGT"));
        // The score text uses a thousands separator.
        Assert.Equal("1,500", Text("GUIScore"));
        Assert.Equal(1500f, S.Level.LevelScore);
        Run(0.02f);
        // The collision also wrecks the aircraft, so the game ends on the next frame even though
        // the target counted.
        Assert.Equal(eGameState.GAMEOVER, Master.GameState);
    }

    [Fact]
    public void WeaponDestroysTheLockedTargetAndATargetGoneBeforeItsStepEndsItAtOnce()
    {
        GameObject tank = Target("TGT", new Vector3(0, 0, 1000)), hut = Target("HUT", new Vector3(0, 0, 2000));
        // The target component sits on the child "hull", so the checks below look for that name.
        Scene.Part("hull", tank).AddComponent<DestroyableTarget>();
        hut.AddComponent<DestroyableTarget>();
        Fly(0, 100, 80, new LevelStep_DestroyTarget { TargetGO = tank }, new LevelStep_DestroyTarget { TargetGO = hut }, new LevelStep());
        // The hut is destroyed before its step starts, so that step ends as soon as it becomes
        // current.
        hut.GetComponent<DestroyableTarget>().DestroyTarget();
        S.Level.Ricarica(true);
        // A range of 500 is short of the tank's 1000 distance, so firing has no effect. At 3000
        // the target is acquired.
        S.Level.ActiveAircraftWeapon.Range = 500;
        Input.keysDown.Add("space");
        Run(0.1f);
        Assert.NotNull(GameObject.Find("hull"));
        S.Level.ActiveAircraftWeapon.Range = 3000;
        Run(0.1f);
        Assert.True(S.Level.TargetAcquired);
        // Fire input is ignored while paused.
        Master.Paused = true;
        Input.keysDown.Add("space");
        Run(0.02f);
        Assert.NotNull(GameObject.Find("hull"));
        Master.Paused = false;
        // Joystick button 3 fires as space does.
        Input.keysDown.Add("joystick button 3");
        Run(0.1f);
        Assert.Null(GameObject.Find("hull"));
        Assert.Equal("2,000", Text("GUIScore"));
        // Both destroy steps finish in one pass, leaving the plain third step current.
        Assert.Same(S.Level.Steps[2], S.Level.CurrentStep);
    }

    [Fact]
    public void BattleshipPatrolsTheSquareButNotInTheMenu()
    {
        Battleship ship = Make<Battleship>("ship");
        ship.MainTransform = ship.transform;
        ship.gameObject.active = true;
        Run(1);
        // With the game not yet PLAYING, as in the menu, the ship is disabled within one second.
        Assert.False(ship.enabled);

        Master.GameState = eGameState.PLAYING;
        ship = Make<Battleship>("ship2");
        ship.MainTransform = ship.transform;
        ship.gameObject.active = true;
        // Distance to the second corner is only tracked once the first is reached. The ship must
        // therefore reach (-1000,0,1000) and afterwards (1000,0,1000) within 400 seconds.
        float first = float.MaxValue, second = float.MaxValue;
        for (int i = 0; i < 200; i++)
        {
            Run(2);
            first = Mathf.Min(first, Vector3.Distance(ship.transform.position, new Vector3(-1000, 0, 1000)));
            if (first < 50)
                second = Mathf.Min(second, Vector3.Distance(ship.transform.position, new Vector3(1000, 0, 1000)));
        }
        Assert.True(first < 50);
        Assert.True(second < 50);
    }

    [Fact]
    public void RescueTimeAddsUpAcrossVisits()
    {
        RescueSite site = Make<RescueSite>("site");
        site.RescueTime = 2;
        site.gameObject.active = true;
        Run(0.02f);
        Collider aircraft = Col("aircraft", null, 8);
        site.gameObject.SendMessage("OnTriggerEnter", aircraft);
        Run(1);
        site.gameObject.SendMessage("OnTriggerExit", aircraft);
        Run(2);
        site.gameObject.SendMessage("OnTriggerEnter", aircraft);
        // Time adds up across visits and the time away does not reset it. 1 plus 0.9 is under the
        // 2 needed; 1 plus 1.1 is over.
        Run(0.9f);
        Assert.False(site.Rescued);
        Run(0.2f);
        Assert.True(site.Rescued);
    }

    [Fact]
    public void FlyingRectIsHitByTheFuselageOnly()
    {
        FlyingRect rect = Make<FlyingRect>("rect");
        rect.gameObject.active = true;
        int hits = 0;
        rect.RectHit += delegate { hits++; };
        rect.gameObject.SendMessage("OnTriggerEnter", Col("wing"));
        rect.gameObject.SendMessage("OnTriggerEnter", Col("FuseCollider"));
        // Only the collider named "FuseCollider" raises RectHit; the "wing" collider is ignored.
        Assert.Equal(1, hits);
    }
}
