/*
 * Plays numbered levels through Play and Do scripts that click a named method, aim one object at
 * another, set fields, move objects and wait. The tests check combat end to end: crosshair
 * targeting and gun damage per frame, the rocket and missile racks, each enemy kind's death and
 * the dead-enemy count, fire effects at health bands, enemy fire on the player, the player's
 * explosion and the fail panel, flake sizes and the HUD. The helpers read the player's bar fill,
 * an enemy's bar as the Image on its second child, and the first rocket of a rack under Gp.rocket.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Harness;

public class CombatTests
{
    static GamePlayManager Gp => GamePlayManager.instance;
    static float PlayerBar => Get<Image>("playerHealth").fillAmount;

    static Image Bar(string enemy) => Obj(enemy).transform.GetChild(1).GetComponent<Image>();
    /// <summary>
    /// Inactive children are included, so effects parked under the object are counted too.
    /// </summary>
    static int Count(GameObject go, string name) => go.GetComponentsInChildren<Transform>(true).Count(t => t.name == name);
    /// <summary>
    /// The bound is the cosine of the largest allowed angle, with 1.001 leaving room for rounding.
    /// For example, 0.98 allows about 11.5°, 0.9998 about 1.1° and 0.99999 about 0.26°.
    /// </summary>
    static void Along(Vector3 a, Vector3 b, float cos) => Assert.InRange(Vector3.Dot(a.normalized, b.normalized), cos, 1.001f);
    static Rocket FirstRocket(int rack) => Gp.rocket.transform.GetChild(rack).GetComponent<RocketFire>().RocketList[0];

    [Theory]
    [InlineData(1, "L1ship1", 0.05f)]
    [InlineData(8, "m551", 0.005f)]
    public void AimPicksEnemyAndGunsTakeTheirShareEachFrame(int level, string enemy, float damage)
    {
        Play(level);
        Do("click GamePlayManager firePlayerShipGunsDown\nlook aim " + enemy + "\nwait 0.1"); // the first frame on it hits too
        Assert.Equal("redCH", Get<MeshRenderer>("aim").material.mainTexture.name);
        Assert.Same(Obj(enemy), Gp.currentEnemy);
        Transform barrel = Gp.machineGuns.transform.GetChild(3).GetChild(0);
        Along(barrel.forward, Obj(enemy).transform.position - barrel.position, 0.98f);
        // Five 0.02 s frames land in 0.1 s, so the bar drops by five shares: 1 − 5·0.05 = 0.75 for
        // L1ship1 and 1 − 5·0.005 = 0.975 for m551.
        Assert.Equal(1 - 5 * damage, Bar(enemy).fillAmount, 3);
        Assert.True(Get<Animator>("gatlingGun1").GetBool("Firing"));
        Assert.NotNull(Obj("hitspark(Clone)"));
        // Once the ship is 100 units further back, aiming at the same enemy turns the crosshair
        // back to whiteCH.
        Gp.playership.transform.position += new Vector3(0, 0, -100);
        Do("look aim " + enemy + "\nwait 0.02");
        Assert.Equal("whiteCH", Get<MeshRenderer>("aim").material.mainTexture.name);
    }

    [Theory]
    [InlineData(1, "L1ship1", 0.5f)]
    [InlineData(8, "m551", 0.7f)]
    public void RocketsLaunchAfterTwoSecondsAndHomeOnTheEnemy(int level, string enemy, float left)
    {
        Play(level);
        Do("look aim " + enemy + "\nwait 0.02\nclick GamePlayManager rocketLaunchPlayerShip\nwait 1.9");
        Rocket r = FirstRocket(0);
        // The counter text falls by one for the launch. The rocket is still unlaunched 1.92 s
        // after the click and launched by 2.12 s.
        Assert.Equal("11", Gp.rocketCounterText.text);
        Assert.False(r.launched);
        Do("wait 0.2");
        Assert.True(r.launched);
        Do("wait 2");
        Assert.Equal(left, Bar(enemy).fillAmount, 3);
        // Both racks' first rockets must have been destroyed by now, which the Unity-style null
        // comparison detects.
        Assert.True(r == null && FirstRocket(1) == null);
    }

    [Fact]
    public void RocketWithNoEnemyFliesAtTheAimPointAndIsGoneAfterEightSeconds()
    {
        Play(1);
        Do("click GamePlayManager rocketLaunchPlayerShip\nwait 2.1");
        Rocket r = FirstRocket(0);
        Along(r.transform.forward, Gp.aimPoint.transform.position - r.transform.position, 0.9998f);
        // The rocket launched at about 2 s must still exist at 9.9 s and be gone by 10.1 s, which
        // is about eight seconds of flight.
        Do("wait 7.8");
        Assert.True(r != null);
        Do("wait 0.2");
        Assert.True(r == null);
    }

    [Fact]
    public void NoRocketFiresOnceTheCounterIsAtZero()
    {
        Play(1);
        // With the counter already at zero, neither rack's first rocket may start firing.
        Do("set GamePlayManager rocketCounter 0\nclick GamePlayManager rocketLaunchPlayerShip\nwait 0.1");
        Assert.False(FirstRocket(0).fire || FirstRocket(1).fire);
    }

    [Fact]
    public void MissilesFireUpToFourEachAfterItsDelayAtTheTarget()
    {
        Play(2);
        MissileFire rack = Gp.missile.GetComponent<MissileFire>();
        Do("click missile demoFire\nwait 3.1");
        Assert.True(rack.GetComponent<Animator>().GetBool("RaiseMissileRack"));
        Assert.True(rack.missileList[0].fire);
        // Five clicks on a rack of four show that the extra launch is ignored, since all four fire
        // and no more.
        for (int i = 0; i < 5; i++) Do("click GamePlayManager missileLaunchPlayerShip");
        Assert.All(rack.missileList, m => Assert.True(m.fire));
        Transform body = rack.missileList[3].transform.parent;
        Vector3 start = body.position;
        Do("wait 2.4");
        // The fourth missile's body stays still through its delay and has moved once 2.6 s have
        // passed.
        Assert.Equal(start, body.position);
        Do("wait 0.2\nclick missile lowerRack");
        Assert.NotEqual(start, body.position);
        Assert.False(rack.GetComponent<Animator>().GetBool("RaiseMissileRack"));
        Do("wait 5");
        // Every missile ends within one unit of the point 80 units ahead of the ship along z.
        Assert.All(rack.missileList, m => Assert.InRange(Vector3.Distance(m.transform.parent.position, Gp.playership.transform.position + new Vector3(0, 0, 80)), 0, 1));
    }

    [Fact]
    public void LevelTwoShipByGunsHeliByRocketsCountEachDeathOnceThenCutsceneManager()
    {
        Play(2);
        Do("look aim L2ship1\nwait 0.02\nclick GamePlayManager firePlayerShipGunsDown\nwait 1\nclick GamePlayManager firePlayerShipGunsUp\nwait 10");
        // After the gun burst the ship counts once, and Gp.csmgr stays inactive until a second
        // enemy dies.
        Assert.Equal(1, LevelsManager.instance.currentdeadEnemy);
        Assert.False(Gp.csmgr.activeSelf);
        Do("look aim L2heli2\nwait 0.02\nclick GamePlayManager rocketLaunchPlayerShip\nclick GamePlayManager rocketLaunchPlayerShip\nwait 8");
        Assert.Equal(2, LevelsManager.instance.currentdeadEnemy);
        Assert.True(Gp.csmgr.activeSelf);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void HealthBandsSpawnEachFireOnceAndNoneOnTheEdges(bool player)
    {
        Play(1);
        Do("look aim L1ship1\nwait 0.02");
        GameObject owner = player ? Gp.playership : Obj("L1ship1");
        System.Action<float> hit = player ? Get<PlayerHealth>("playerHealth").applyDamage : Bar("L1ship1").GetComponent<EnemyHealthUI>().applyDamage;
        float[] damage = { 0.25f, 0.125f, 0.0625f, 0.0625f, 0.125f, 0.0625f }; // 0.75 0.625 0.5625 0.5 0.375 0.3125
        // Landing exactly on 0.75 or 0.5 spawns nothing. The first fire comes at 0.625, below
        // 0.75, and the second at 0.375, below 0.5. Further hits inside a band (0.5625, 0.5,
        // 0.3125) add none.
        int[] fires = { 0, 1, 1, 1, 2, 2 };
        for (int i = 0; i < damage.Length; i++)
        {
            hit(damage[i]);
            Assert.Equal(fires[i], Count(owner, "continuesFire(Clone)"));
        }
    }

    [Theory]
    [InlineData(2, "L2ship1", 10.5f)]
    [InlineData(2, "L2heli2", 4f)]
    [InlineData(3, "L3plane3", 4f)]
    [InlineData(5, "L5mvehicle2", 2f)]
    public void EachKindDiesItsOwnWayAndIsCountedOnce(int level, string name, float gone)
    {
        Play(level);
        GameObject e = Obj(name);
        float y = e.transform.position.y;
        Do("look aim " + name + "\nwait 0.02\nclick GamePlayManager firePlayerShipGunsDown\nwait 0.5");
        Assert.False(e.GetComponent<EnemyRayCast>().enabled);
        // Only the mvehicle kind gets a BoxCollider once it is hit.
        Assert.Equal(e.CompareTag("mvehicle"), e.GetComponent<BoxCollider>() != null);
        // Just before the kind's time is up, the enemy is still active and uncounted. Ships and
        // flyers have sunk more than 3 units, and vehicles have not.
        Do("wait " + (gone - 0.4f));
        Assert.True(e.activeSelf);
        Assert.Equal(0, LevelsManager.instance.currentdeadEnemy);
        bool sinks = e.GetComponent<SinkshipEnemies>().enabled || e.GetComponent<SinkFlyingEnemies>().enabled;
        Assert.Equal(!e.CompareTag("mvehicle"), sinks && e.transform.position.y < y - 3);
        Do("wait 0.4");
        // A dead ship is shown by its Path object being gone, and every other kind is shown by
        // being deactivated.
        Assert.True(e.CompareTag("ship") ? Obj(name + "Path") == null : !e.activeSelf);
        Assert.Equal(1, LevelsManager.instance.currentdeadEnemy);
        Assert.False(Gp.csmgr.activeSelf);
    }

    [Fact]
    public void EnemiesInRangeAimPauseAndFireThenStopOutOfRange()
    {
        Play(2);
        Vector3 ship = Obj("L2ship1").transform.position, heli = Obj("L2heli2").transform.position;
        Assert.False(Get<AudioSource>("L2heli2").isPlaying);
        Do("wait 1");
        Assert.True(Get<AudioSource>("L2heli2").isPlaying);
        Assert.Equal(ship, Obj("L2ship1").transform.position);
        Assert.Equal(heli, Obj("L2heli2").transform.position);
        // Within the first second, only the first two flak guns are firing.
        Assert.Equal(new[] { true, true, false }, new[] { "flak1", "flak2", "flak3" }.Select(g => Get<Animator>(g).GetBool("Firing")));
        Assert.True(Get<Animator>("droneGun1").GetBool("Firing"));
        Transform flak = Obj("flak1").transform;
        Along(flak.forward, Gp.playership.transform.position - flak.position, 0.9998f);
        // 0.96 is four enemy hits of 0.01 each.
        Assert.Equal(0.96f, PlayerBar, 3);
        // Far out of range, the guns stop, the ship resumes its path and the bar takes no more
        // damage.
        Do("move PlayerShip 1000 0 -200\nwait 1");
        Assert.False(Get<Animator>("flak1").GetBool("Firing") || Get<Animator>("droneGun1").GetBool("Firing"));
        Assert.NotEqual(ship, Obj("L2ship1").transform.position);
        Assert.Equal(0.96f, PlayerBar, 3);
    }

    [Fact]
    public void HeliWithoutAPathFiresWhenThePlayerIsWithinTenUnits()
    {
        Play(2);
        Object.Destroy(Obj("L2heli2").GetComponent<SWS.splineMove>());
        Vector3 heli = Obj("L2heli2").transform.position;
        // With its path removed, the heli stays put, and the player is placed right above it at
        // height 5, well inside ten units.
        Do("wait 0.02\nmove PlayerShip " + heli.x + " 5 " + heli.z + "\nwait 0.5");
        Assert.True(Get<Animator>("droneGun1").GetBool("Firing"));
    }

    [Theory]
    [InlineData(1, 0.48f)]
    [InlineData(8, 3f)]
    public void EnemyFirePeriodTakesOneHundredthOfThePlayerBar(int level, float period)
    {
        Play(level);
        GameObject deck = new GameObject("deck"); // a second collider on the player's layer counts once
        deck.AddComponent<BoxCollider>();
        deck.layer = Gp.playership.layer;
        deck.transform.SetParent(Gp.playership.transform, false);
        // The bar is untouched 0.1 s before the period ends and shows exactly one hit of 0.01 at
        // 0.1 s after it.
        Do("wait " + (period - 0.1f));
        Assert.Equal(1f, PlayerBar);
        Do("wait 0.2");
        Assert.Equal(0.99f, PlayerBar, 3);
    }

    [Fact]
    public void EnemyRocketOnLayerFifteenHitsThePlayer()
    {
        Play(8);
        Rocket r = Obj("m551").GetComponentInChildren<Rocket>();
        Do("wait 6.5");
        Assert.True(r == null);
        // In 6.5 s on level 8, the two fire periods at 3 s and 6 s take 0.01 each and the rocket
        // takes 0.15.
        Assert.Equal(1 - 0.02f - 0.15f, PlayerBar, 3);
        // The fire effect is spawned at the player ship's position.
        Assert.Equal(Gp.playership.transform.position, Obj("continuesFire(Clone)").transform.position);
    }

    [Fact]
    public void PlayerAtZeroBlowsUpAndFailsThreeSecondsLater()
    {
        Play(2);
        // At 0.01, one enemy hit empties the bar.
        Gp.playerHealth.GetComponent<Image>().fillAmount = 0.01f;
        Do("wait 0.6");
        Assert.Equal(3, Enumerable.Range(1, 3).Sum(i => Count(Gp.playership, "miniexplosion" + i + "(Clone)")));
        Assert.NotNull(Obj("bigexplosion(Clone)"));
        Assert.True(SoundManager.instance.blast.isPlaying);
        Do("wait 2.7");
        // The fail panel is still hidden 3.3 s in and showing by 3.7 s, while the times-up panel
        // never shows.
        Assert.False(Obj("levelFailPanel").activeSelf);
        Do("wait 0.4");
        Assert.True(Obj("levelFailPanel").activeSelf);
        Assert.False(Obj("levelTimesUpPanel").activeSelf);
    }

    [Theory]
    [InlineData(2, 0.2f)]
    [InlineData(3, 0.75f)]
    [InlineData(8, 1.5f)]
    [InlineData(15, 2f)]
    [InlineData(25, 2.5f)]
    [InlineData(35, 3f)]
    public void FlakeSizeFollowsTheShipSpeedBands(int speed, float size)
    {
        Play(1);
        Do("set PlayerShip speed " + speed + "\nwait 0.02");
        // Sizes follow the ship's speed: 2 gives 0.2, 3 gives 0.75, 8 gives 1.5, 15 gives 2, 25
        // gives 2.5 and 35 gives 3.
        Assert.Equal(size, Get<ParticleAnimator>("flakes").sizeGrow);
    }

    [Fact]
    public void HudShowsFrameTimeSweepsTheCrosshairAndTurnsBarsToTheCamera()
    {
        Play(1);
        // The sweep's progress is static and outlives the scene.
        typeof(MoveCrossHair).GetField("t", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, 0f);
        Do("look PlayerShip L1ship1\npress mouse0\nwait 1");
        Assert.Equal(0, Obj("aim").transform.localPosition.y, 1);
        Do("wait 1.5\nrelease mouse0\nwait 1");
        Assert.Equal(0.5f, Obj("aim").transform.localPosition.y, 1);
        // 0.02 s frames read as 20.0 ms, and 1 / 0.02 = 50 fps.
        Assert.Contains("20.0 ms (50 fps)", GUI.labels);
        Transform bar = Bar("L1ship1").transform;
        Along(bar.forward, Camera.main.transform.forward, 0.99999f);
        // The bar faces the camera's forward direction, which differs from world forward, so it
        // really was turned.
        Assert.NotEqual(Vector3.forward, bar.forward);
    }
}
