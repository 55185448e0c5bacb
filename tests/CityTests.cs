/*
 * Runs the City scene through short text scripts passed to Do, with steps such as move, wait,
 * press, release, mouse and set. Each test starts from a fresh Load("City") and then checks what
 * the scene's scripts produce: the police chase and its siren, the wandering bot's destinations,
 * minimap clicks and the H hit effect, and the merged building mesh. Checks compare positions,
 * flags and component state against values that the stub physics, camera and input make exact or
 * nearly so.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Harness;

public class CityTests
{
    /// <summary>
    /// The press and release are a tenth of a second apart, so the scripts see mouse0 go down in
    /// one frame and come up in a later one.
    /// </summary>
    const string Click = "press mouse0\nwait 0.1\nrelease mouse0";

    static float PoliceZ { get { return Obj("PoliceCar").transform.position.z; } }
    static NavMeshAgent Police { get { return Get<NavMeshAgent>("PoliceCar"); } }

    [Fact]
    public void C1_TouchStartsChaseAndSiren()
    {
        Load("City");
        // The car first sits at z 3 next to the police car, which starts at z 0 as the other tests
        // assert, and then jumps to z 30, which ends the contact.
        Do("move CarPlayer 0 1 3\nwait 0.1\nmove CarPlayer 0 1 30\nwait 2");
        Assert.True(Police.enabled);
        // Two seconds of chase at the 3.5 units per second that ContactPausesAndLeavingResumes
        // measures take the police from z 0 to about z 7.
        Assert.Equal(7f, PoliceZ, 1);
        Assert.True(SoundManager.instance.police.enabled);
        Assert.True(SoundManager.instance.police.isPlaying);
    }

    [Fact]
    public void C2_BotWalksToRandomGroundPoints()
    {
        Load("City");
        // A fixed seed makes the bot's random destinations repeatable between runs.
        Random.InitState(1);
        Do("wait 0.02");
        NavMeshAgent bot = Get<NavMeshAgent>("RandomBot");
        Vector3 first = bot.destination;
        Do("wait 40");
        Assert.NotEqual(first, bot.destination);
        Assert.NotEqual(new Vector3(40, 0, 40), Obj("RandomBot").transform.position);
    }

    [Fact]
    public void C3_ClickAddsItemAtHitPointAndHShowsHitEffect()
    {
        Load("City");
        // With the stub's 800 by 600 screen and 60 degree view, the point (500, 400) gives a
        // camera-space direction of (0.25·tan30°·4/3, 0.333·tan30°, 1), which is about (0.1925,
        // 0.1925, 1), so the ray leans equally right and up.
        Do("mouse 500 400\n" + Click + "\npress h\nwait 0.1");
        bl_MiniMap map = Get<bl_MiniMap>("MiniMap");
        Vector3 p = Assert.Single(map.items).Position;
        Assert.Equal(9.62f, p.x, 1);
        Assert.Equal(0f, p.y, 3);
        Assert.Equal(9.62f, p.z, 1);
        Assert.True(map.hitEffect);
    }

    [Fact]
    public void C4_PartsBecomeOneWorldMeshAndHide()
    {
        Load("City");
        Do("wait 0.02");
        Mesh mesh = Get<MeshFilter>("buildings").mesh;
        // Each of the three buildings adds one triangle whose x is shifted by 10 per part at z
        // -30, in part order, so the merged vertices are already in world space.
        Vector3[] expected = Enumerable.Range(0, 3).SelectMany(i => new[] { new Vector3(i * 10, 0, -30), new Vector3(i * 10, 1, -30), new Vector3(i * 10 + 1, 0, -30) }).ToArray();
        Assert.Equal(expected, mesh.vertices);
        // Indices 0 to 8 show that each part's triangle indices are shifted by the number of
        // vertices that came before it.
        Assert.Equal(Enumerable.Range(0, 9), mesh.triangles);
        Assert.True(Obj("buildings").activeSelf);
        Assert.All(new[] { "building1", "building2", "building3" }, n => Assert.False(Obj(n).activeSelf));
    }

    [Fact]
    public void ChaseMatchesOnlyTheNameCarPlayer()
    {
        Load("City");
        // After the rename, the same touch-then-leave moves start no chase, so only the exact name
        // CarPlayer counts.
        Obj("CarPlayer").name = "Car";
        Do("move Car 0 1 3\nwait 0.1\nmove Car 0 1 30\nwait 1");
        Assert.False(Police.enabled);
        Assert.Equal(0f, PoliceZ);
        Assert.False(SoundManager.instance.police.enabled);
    }

    [Fact]
    public void ContactPausesAndLeavingResumes()
    {
        Load("City");
        Do("move CarPlayer 0 1 3\nwait 1");
        Assert.False(Police.enabled);
        Assert.Equal(0f, PoliceZ);
        Do("move CarPlayer 0 1 30\nwait 12");
        Assert.False(Police.enabled); // caught up: paused again beside the car
        float stopped = PoliceZ;
        // The car waits at z 30, so the police should stop just short of it.
        Assert.InRange(stopped, 24f, 26.5f);
        Do("wait 1");
        Assert.Equal(stopped, PoliceZ);
        Do("move CarPlayer 0 1 60\nwait 1");
        Assert.True(Police.enabled);
        // One second of renewed chase adds the 3.5 units per second seen since the stop.
        Assert.Equal(stopped + 3.5f, PoliceZ, 1);
    }

    [Fact]
    public void ClickOnEmptySpaceAddsNothing()
    {
        Load("City");
        // With the ground collider off, a ray through the corner of the screen hits nothing, so no
        // minimap item is added.
        Do("set ground enabled false\nmouse 0 0\n" + Click);
        Assert.Empty(Get<bl_MiniMap>("MiniMap").items);
    }

    [Fact]
    public void WithoutActiveMiniMapInputIsIgnored()
    {
        Load("City");
        Obj("MiniMap").SetActive(false);
        Do("mouse 500 400\n" + Click + "\npress h\nwait 0.1");
        Obj("MiniMap").SetActive(true);
        // h was never released after the first press, and Input.Press only marks a key as down
        // when it is not already held, so this press h gives no key-down frame.
        Do("press h\n" + Click);
        bl_MiniMap map = Get<bl_MiniMap>("MiniMap");
        Assert.Empty(map.items);
        Assert.False(map.hitEffect);
    }

    [Fact]
    public void BotPicksNewPointOnlyWhenPathEnded()
    {
        Load("City");
        Random.InitState(2);
        NavMeshAgent bot = Get<NavMeshAgent>("RandomBot");
        Do("wait 0.02");
        int picks = 0;
        // 2000 frames of 0.02 s make 40 seconds. Every change of destination must come in a frame
        // where the bot had no path and stood exactly on the old destination.
        for (int i = 0; i < 2000; i++)
        {
            Vector3 dest = bot.destination;
            bool had = bot.hasPath;
            Vector3 at = Obj("RandomBot").transform.position;
            Engine.Frame(0.02f);
            if (bot.destination == dest) continue;
            Assert.False(had);
            Assert.Equal(dest, at);
            picks++;
        }
        Assert.True(picks >= 2);
    }
}
