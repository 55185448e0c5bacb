/*
 * Exercises the weapons showcase scene: each weapon reacts only while its own WeaponsController
 * at-flag is set, the demo plays on a weapon's first view only, spinning stops when its screen is
 * left, and the racks fire their next unfired rocket or missile. The laser beam, the HUD toggle,
 * the scene buttons and the lights are checked too. Yaw and Acted read results straight from scene
 * objects, and Acted counts a weapon's children, so a barrel animator or a rack's rockets count
 * for their parent.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Harness;

/// <summary>Weapons screen: showcase weapons, racks, laser beam, HUD toggle, lights.</summary>
public class WeaponsTests
{
    /// <summary>
    /// Unity reports euler angles in the 0 to 360 range, so the expected yaws here are written in
    /// that range.
    /// </summary>
    static float Yaw(string name) { return Obj(name).transform.eulerAngles.y; }

    /// <summary>Anything a fire call leaves behind: animator flags, sound, a rocket or missile marked to fire.</summary>
    static bool Acted(string name)
    {
        GameObject go = Obj(name);
        return go.GetComponentsInChildren<Animator>().Any(a => a.setFlags.Any())
            || go.GetComponentsInChildren<AudioSource>().Any(a => a.isPlaying)
            || go.GetComponentsInChildren<Rocket>().Any(r => r.fire)
            || go.GetComponentsInChildren<missile>().Any(m => m.fire);
    }

    [Fact]
    public void W1_GuardianDemosFiresTurnsSpinsAndPatrols_DroneFiresOnCall()
    {
        Load("Weapons", false);
        // The barrel is the Guardian's first child and has its own animator.
        Animator anim = Get<Animator>("Guardian"), barrel = Obj("Guardian").transform.GetChild(0).GetComponent<Animator>();
        Do("set WeaponsController atGuardian true\nwait 0.1");
        Assert.True(anim.GetBool("DemoFire") && anim.GetBool("Patrol"));
        // Dragging with the mouse held turns the Guardian to 45 degrees; holding f fires body and
        // barrel with a looping sound, and after release a rotate click spins it to 105 within a
        // second.
        Do("press mouse0\nmouse 400 300 -4.5 0\nwait 0.02\nrelease mouse0");
        Assert.Equal(45, Yaw("Guardian"), 1);
        Do("press f\nwait 0.5");
        Assert.True(anim.GetBool("Firing") && barrel.GetBool("Firing") && Get<AudioSource>("Guardian").loop);
        Do("release f\nwait 0.02\nclick Guardian rotate\nwait 1");
        Assert.False(anim.GetBool("Firing") || barrel.GetBool("Firing"));
        Assert.Equal(105, Yaw("Guardian"), 1);
        // Leaving the screen turns patrol off.
        Do("set WeaponsController atGuardian false\nwait 0.1");
        Assert.False(anim.GetBool("Patrol"));

        Do("set WeaponsController atDrone true\nclick Drone fireDrone");
        Assert.True(Get<Animator>("Drone").GetBool("Firing"));
        Do("click Drone stopFiringDrone");
        Assert.False(Get<Animator>("Drone").GetBool("Firing"));
    }

    [Fact]
    public void W2_FFiresTheNextRocketAndMissile()
    {
        Load("Weapons", false);
        // One press of f with both rack flags on marks only the first rocket and the first
        // missile.
        Do("set WeaponsController atRockets true\nset WeaponsController atMissile true\npress f\nwait 0.02\nrelease f");
        Assert.True(Get<Rocket>("rocket1").fire && Get<missile>("missile1").fire);
        Assert.False(Get<Rocket>("rocket2").fire || Get<missile>("missile2").fire);
        Do("wait 2.5");
        Assert.True(Get<Rocket>("rocket1").launched && Get<missile>("missile1").launched);
        // After 2.5 seconds both have launched, the rocket within 80 units of the aim point and
        // the missile body within 20 of its target, while the second missile body is still at
        // (20.5, 1, 10).
        Assert.True(Vector3.Distance(Obj("rocket1").transform.position, Obj("aimPoint").transform.position) < 80);
        Assert.True(Vector3.Distance(Obj("missileBody1").transform.position, Obj("enemyMissileTarget").transform.position) < 20);
        Assert.Equal(new Vector3(20.5f, 1, 10), Obj("missileBody2").transform.position);
    }

    [Theory]
    [InlineData("loadTextureLevel1", "DesignTest")]
    [InlineData("loadTextureLevel2", "designTest2")]
    public void W3_LaserJoinsItsPoints_XTogglesCanvas_ButtonsLoadTestScenes(string button, string scene)
    {
        Load("Weapons", false);
        // The beam's first point follows the laser origin and its second the moved end point.
        Do("move LaserEnd 5 2 30\nwait 0.02");
        LineRenderer line = Get<LineRenderer>("beam");
        Assert.Equal(Obj("LaserOrigin").transform.position, line.GetPosition(0));
        Assert.Equal(new Vector3(5, 2, 30), line.GetPosition(1));
        // x toggles the canvas: one press hides it and the next shows it again.
        Do("press x\nwait 0.02\nrelease x");
        Assert.False(Obj("Canvas").activeSelf);
        Do("press x\nwait 0.02");
        Assert.True(Obj("Canvas").activeSelf);
        Do("click toggleHud " + button + "\nwait 0.02");
        Assert.Equal(scene, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void W4_LightsFlickerAndLedGetsABlinkSpeed()
    {
        // The seed is set before loading so the light randomness repeats; after 10 seconds at
        // least one street light is on and the LED animator speed lies between 10 and 19.
        Random.InitState(1);
        Load("Weapons", false);
        Do("wait 10");
        Assert.Contains(Get<StreetLightFlickerController>("StreetLights").flickerList, a => a.GetBool("On"));
        Assert.InRange(Get<Animator>("Led").speed, 10, 19);
    }

    [Theory]
    [InlineData("Cannon", "atCannon", "Fire")]
    [InlineData("GrenadeLauncher", "atGrenade", "Fire")]
    [InlineData("flameThrower", "atFlame", "DemoFire")]
    [InlineData("Guardian", "atGuardian", "DemoFire")]
    [InlineData("Laser", "atLaser", "DemoFire")]
    [InlineData("Lightning", "atLightning", "DemoFire")]
    public void FirstViewDemoHappensOnce(string weapon, string flag, string trigger)
    {
        Load("Weapons", false);
        Animator anim = Get<Animator>(weapon);
        // Showing a weapon's screen sets its demo or fire flag within three seconds; after
        // leaving, clearing the flag by hand and coming back, the flag stays off.
        Do($"set WeaponsController {flag} true\nwait 3");
        Assert.True(anim.GetBool(trigger));
        Do($"set WeaponsController {flag} false\nwait 0.1");
        anim.SetBool(trigger, false);
        Do($"set WeaponsController {flag} true\nwait 3");
        Assert.False(anim.GetBool(trigger));
    }

    [Theory]
    [InlineData("Cannon", "FireGrenade", "atCannon")]
    [InlineData("GrenadeLauncher", "FireGrenade", "atGrenade")]
    [InlineData("flameThrower", "shootFire", "atFlame")]
    [InlineData("Guardian", "fireGuardian", "atGuardian")]
    [InlineData("Laser", "fireLaser", "atLaser")]
    [InlineData("Lightning", "fireLightning", "atLightning")]
    [InlineData("Gatling", "fireGuardian", "atGatling")]
    [InlineData("Drone", "fireDrone", "atDrone")]
    [InlineData("RocketRack", "fireRocket", "atRockets")]
    [InlineData("missile", "fireMissile", "atMissile")]
    [InlineData("Flak", "fireFlak", null)]
    [InlineData("simpleFire", "fireGuardian", null)]
    public void FireActsOnlyWhileItsOwnScreenFlagIsOn(string weapon, string method, string flag)
    {
        Load("Weapons", false);
        // Every at-flag but the weapon's own is turned on, so a click must still do nothing; with
        // a null flag all of them are on, and those weapons must act regardless.
        foreach (var f in typeof(WeaponsController).GetFields().Where(f => f.Name.StartsWith("at") && f.Name != flag))
            f.SetValue(WeaponsController.instance, true);
        Do($"wait 0.02\nclick {weapon} {method}");
        Assert.Equal(flag == null, Acted(weapon));
        if (flag == null) return;
        // Setting the weapon's own flag then makes the same click act.
        Do($"set WeaponsController {flag} true\nclick {weapon} {method}");
        Assert.True(Acted(weapon));
    }

    [Theory]
    [InlineData("Cannon", "atCannon", false)]
    [InlineData("GrenadeLauncher", "atGrenade", false)]
    [InlineData("flameThrower", "atFlame", true)]
    [InlineData("Guardian", "atGuardian", true)]
    [InlineData("Laser", "atLaser", false)]
    public void SpinningStopsWhenTheScreenIsLeft(string weapon, string flag, bool clickRotate)
    {
        Load("Weapons", false);
        // flameThrower and Guardian need a rotate click to start spinning; the others spin on
        // their screen flag alone.
        Do($"set WeaponsController {flag} true" + (clickRotate ? $"\nclick {weapon} rotate" : "") + "\nwait 3");
        Assert.NotEqual(0, Yaw(weapon), 1);
        Do($"set WeaponsController {flag} false\nwait 0.1");
        // Once the flag is off, the yaw must hold still to 3 decimals over the next second.
        float stopped = Yaw(weapon);
        Do("wait 1");
        Assert.Equal(stopped, Yaw(weapon), 3);
    }

    [Fact]
    public void RocketRackFiresAtMostTwelveAndMissileRackFour()
    {
        Load("Weapons", false);
        int errors = 0;
        // The previous log handlers are kept and put back, so the exception counter lives only for
        // this test.
        var log = Application.logMessageReceived;
        Application.logMessageReceived += (m, s, type) => { if (type == LogType.Exception) errors++; };
        Do("set WeaponsController atRockets true\nset WeaponsController atMissile true");
        // Fourteen rounds go beyond both racks; only 12 rockets and 4 missiles get marked, and no
        // exception may be logged.
        for (int i = 0; i < 14; i++) Do("click RocketRack fireRocket\nclick missile fireMissile");
        Application.logMessageReceived = log;
        Assert.Equal(12, Get<RocketFire>("RocketRack").RocketList.Count(r => r.fire));
        Assert.Equal(4, Get<MissileFire>("missile").missileList.Count(m => m.fire));
        Assert.Equal(0, errors);
    }
}
