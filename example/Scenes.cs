// The host's scene builders: for each scene, the objects and inspector values the scripts read.
// Engine scenes are not written as files; art and clips are blank placeholders.
using System.Linq;
using EVP;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Masks are built from these layers: 1 &lt;&lt; PlayerLayer is 256 and 1 &lt;&lt; EnemyLayer
    /// is 512. Enemy rockets are given EnemyRocketLayer.
    /// </summary>
    public const int PlayerLayer = 8, EnemyLayer = 9, EnemyRocketLayer = 15;

    /// <summary>
    /// Each builder runs when its scene name is loaded. VehicleSelection needs only one object, so
    /// its builder is inline.
    /// </summary>
    public static void Register()
    {
        SceneManager.builders["Splash"] = Splash;
        SceneManager.builders["MainMenu"] = MainMenu;
        SceneManager.builders["LevelSelection"] = LevelSelection;
        SceneManager.builders["VehicleSelection"] = () => New("VehicleSelection").AddComponent<VehicleSelectionMenu>();
        SceneManager.builders["GamePlayScene"] = GamePlayScene;
        SceneManager.builders["Weapons"] = Weapons;
        SceneManager.builders["City"] = City;
    }

    /// <summary>
    /// The parent is set without keeping world position, so x, y, z are local offsets from the
    /// parent. An inactive object also deactivates its children in the hierarchy.
    /// </summary>
    static GameObject New(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        go.SetActive(active);
        return go;
    }

    static T With<T>(GameObject go) where T : Component { return go.AddComponent<T>(); }

    /// <summary>
    /// Each sound lives on its own child object, and its blank clip carries the same name. A clip
    /// name printed by "show" therefore matches the object that holds it.
    /// </summary>
    static AudioSource Audio(GameObject parent, string name, bool enabled = true)
    {
        AudioSource a = With<AudioSource>(New(name, parent));
        a.clip = new AudioClip { name = name };
        a.enabled = enabled;
        return a;
    }

    static BoxCollider Box(GameObject go, float sx, float sy, float sz)
    {
        BoxCollider b = With<BoxCollider>(go);
        b.size = new Vector3(sx, sy, sz);
        return b;
    }

    /// <summary>
    /// The MainCamera tag is set on each camera made here.
    /// </summary>
    static GameObject Camera(string name, GameObject parent, float x, float y, float z)
    {
        GameObject cam = New(name, parent, x, y, z);
        cam.tag = "MainCamera";
        With<Camera>(cam);
        return cam;
    }

    // Menus ------------------------------------------------------------------------------------

    public static void SoundManagerObject()
    {
        // One child per sound field. Police, cutscene and music start disabled with playOnAwake
        // set, the same pattern the helicopter sound uses, where enabling the source is what
        // starts it.
        GameObject go = New("SoundManager");
        SoundManager s = With<SoundManager>(go);
        s.effectsButton = Audio(go, "effectsButton");
        s.levelComp = Audio(go, "levelComp");
        s.levelFail = Audio(go, "levelFail");
        s.timesUp = Audio(go, "timesUp");
        s.enemydeath = Audio(go, "enemydeath");
        s.writing = Audio(go, "writing");
        s.bullethit = Audio(go, "bullethit");
        s.racerCount = Audio(go, "racerCount");
        s.death = Audio(go, "death");
        s.police = Audio(go, "police", false);
        s.police.playOnAwake = s.police.loop = true;
        s.blast = Audio(go, "blast");
        s.smallblast = Audio(go, "smallblast");
        s.cutscenesound = Audio(go, "cutscenesound", false);
        s.cutscenesound.playOnAwake = true;
        s.musicSource = Audio(go, "music", false);
        s.musicSource.loop = s.musicSource.playOnAwake = true;
    }

    static void Splash()
    {
        // The SoundManager is built here and again in City, so each of those scenes has its own.
        SoundManagerObject();
        With<LoadMainMenu>(New("LoadMainMenu"));
    }

    static void MainMenu()
    {
        MainMenuController m = With<MainMenuController>(New("MainMenu"));
        // The exit panel starts hidden and removeads starts visible.
        m.exitPanel = New("exitPanel", active: false);
        m.removeads = New("removeads");
    }

    static void LevelSelection()
    {
        // Builds ten level buttons named "1" to "10", each with a lock child, plus a matching
        // inactive level image at the root.
        LevelSelectionController l = With<LevelSelectionController>(New("LevelSelection"));
        l.levelPanel1 = New("levelPanel1");
        l.levelPanel2 = New("levelPanel2", active: false);
        l.lockImg = new GameObject[10];
        l.levelImage = new GameObject[10];
        for (int i = 0; i < 10; i++)
        {
            // Buttons 1–5 go under the visible first panel and 6–10 under the hidden second; i = 7
            // gives button "8" under levelPanel2.
            GameObject button = New((i + 1).ToString(), i < 5 ? l.levelPanel1 : l.levelPanel2);
            l.lockImg[i] = New("lock" + (i + 1), button);
            l.levelImage[i] = New("levelImage" + (i + 1), active: false);
        }
        l.vidBtn = New("vidBtn", active: false);
        // The left arrow starts disabled because the first panel is the one showing, while the
        // right arrow stays enabled.
        l.leftArrow = With<Image>(New("leftArrow"));
        l.leftArrow.enabled = false;
        l.rightArrow = With<Image>(New("rightArrow"));
        l.loading = New("loading", active: false);
        // The loading object starts inactive with its AsynchLoadingScene attached.
        With<AsynchLoadingScene>(l.loading);
    }

    // Game play --------------------------------------------------------------------------------

    /// <summary>Gun with its own animator, sound and a barrel child whose animator shows the firing.</summary>
    static T Gun<T>(string name, GameObject parent, float x, string tag = "Untagged") where T : MonoBehaviour
    {
        GameObject go = New(name, parent, x);
        // The tag is "Untagged" unless given, e.g. "dg" on enemy drone guns.
        go.tag = tag;
        With<Animator>(go);
        With<AudioSource>(go);
        // The barrel's animator is separate from the gun's own animator added just above.
        Animator barrel = With<Animator>(New("barrel", go));
        T gun = With<T>(go);
        // Every T used here must declare a public field firingAnimation, or GetField returns null.
        // hasSound is set only when T declares it.
        typeof(T).GetField("firingAnimation").SetValue(gun, barrel);
        var hasSound = typeof(T).GetField("hasSound");
        if (hasSound != null) hasSound.SetValue(gun, true);
        return gun;
    }

    /// <summary>A rack of rockets that wait in place until fired; layer 15 rockets home on the player.</summary>
    static RocketFire Rack(string name, GameObject parent, float x, int count, int layer)
    {
        // Layer 0 is passed for the player's racks and EnemyRocketLayer for enemy racks.
        RocketFire rack = With<RocketFire>(New(name, parent, x));
        for (int i = 0; i < count; i++)
        {
            // Rockets are stacked along z: with count 12 they sit at 0, 0.1, … 1.1 under the rack.
            GameObject r = New("rocket" + (i + 1), rack.gameObject, 0, 0, i * 0.1f);
            r.layer = layer;
            With<AudioSource>(r);
            Rocket rocket = With<Rocket>(r);
            rocket.rocketExhaust = New("rocketExhaust", r, active: false);
            // RocketList holds the rockets in creation order.
            rack.RocketList.Add(rocket);
        }
        return rack;
    }

    static MissileFire MissileRack(GameObject parent, float z)
    {
        // The rack sits one unit up at the given z.
        GameObject go = New("missile", parent, 0, 1, z);
        With<Animator>(go);
        MissileFire rack = With<MissileFire>(go);
        for (int i = 0; i < 4; i++)
        {
            // Each missile is nested under its own body. The bodies are spread at x = -1.5, -0.5,
            // 0.5, 1.5.
            GameObject m = New("missile" + (i + 1), New("missileBody" + (i + 1), go, i - 1.5f));
            With<AudioSource>(m);
            missile ms = With<missile>(m);
            ms.speed = 30;
            // Launch delays are staggered at 1, 1.5, 2 and 2.5 for the four missiles.
            ms.timeToWaitBeforeLaunch = 1 + i * 0.5f;
            ms.missileExhaust = New("missileExhaust", m, active: false);
            ms.missileExhaustBig = New("missileExhaustBig", m, active: false);
            rack.missileList.Add(ms);
        }
        return rack;
    }

    /// <summary>An enemy as the scripts read it: tag, layer, collider, child 0 weapons, child 1
    /// health bar, attack and sinking scripts. Ships sit on a path parent of their own.</summary>
    static GameObject Enemy(string kind, string name, GameObject level, float x, float z)
    {
        GameObject parent = level;
        // A ship is placed on its own path parent at (x, 0, z) inside the level. x and z are then
        // zeroed so the ship sits at that parent's origin.
        if (kind == "ship")
        {
            parent = New(name + "Path", level, x, 0, z);
            splineMove path = With<splineMove>(parent);
            // The waypoints use world position, so in level n the path runs from x = n·1000 + x,
            // 20 units along z.
            path.waypoints = new[] { parent.transform.position, parent.transform.position + new Vector3(0, 0, 20) };
            path.speed = 1;
            x = z = 0;
        }
        // Helicopters and planes are placed 10 units up; other kinds stay on the ground plane.
        GameObject e = New(name, parent, x, kind == "heli" || kind == "plane" ? 10 : 0, z);
        e.tag = kind;
        e.layer = EnemyLayer;
        Box(e, 6, 4, 10);
        GameObject weapons = New("weapons", e);
        // Planes and the m551 get two 12-rocket racks at x = -1 and 1 on the enemy rocket layer.
        // Helicopters get two drone guns tagged "dg". Every other kind gets three flak guns at x =
        // -1, 0 and 1. The weapons object is created before the health bar, so it is child 0 and
        // the bar is child 1.
        if (kind == "plane" || name == "m551")
            for (int i = 0; i < 2; i++) Rack("RocketBarrageParent", weapons, i * 2 - 1, 12, EnemyRocketLayer);
        else if (kind == "heli")
            for (int i = 0; i < 2; i++) Gun<simpleFireDrone>("droneGun" + (i + 1), weapons, i * 2 - 1, "dg");
        else
            for (int i = 0; i < 3; i++) Gun<simpleFireFlak>("flak" + (i + 1), weapons, i - 1);
        GameObject bar = New("healthBar", e, 0, 4);
        With<Image>(bar);
        With<EnemyHealthUI>(bar);
        With<_CustomUtilities.CameraFacingBillboard>(bar);
        if (kind == "heli")
        {
            AudioSource sound = With<AudioSource>(e);
            sound.playOnAwake = true; // plays once EnemyRayCast enables it for the attack
            sound.enabled = false;
            // The helicopter's path runs 20 units along x from its world position.
            splineMove path = With<splineMove>(e);
            path.waypoints = new[] { e.transform.position, e.transform.position + new Vector3(20, 0, 0) };
            path.speed = 1;
        }
        // Ships get an Animation whose clip is 2 long.
        if (kind == "ship") With<Animation>(e).clip = new AnimationClip { length = 2 };
        EnemyRayCast attack = With<EnemyRayCast>(e);
        // The attack mask is 1 << 8 = 256, the player layer.
        attack.mask = 1 << PlayerLayer;
        attack.flakeGun = attack.droneGun = new Component[0]; // serialized arrays: empty, not null
        // Both sinking scripts are attached disabled.
        With<SinkFlyingEnemies>(e).enabled = false;
        With<SinkshipEnemies>(e).enabled = false;
        return e;
    }

    /// <summary>The enemies each level's objective names, as many as its enemy limit.</summary>
    public static readonly string[][] LevelEnemies =
    {
        new[] { "ship" },
        new[] { "ship", "heli" },
        new[] { "ship", "ship", "plane" },
        new[] { "ship", "ship", "ship", "heli", "heli" },
        new[] { "plane", "mvehicle", "mvehicle", "mvehicle" },
        new[] { "ship", "ship", "ship", "ship", "ship" },
        new[] { "plane", "heli", "mvehicle", "mvehicle", "mvehicle", "mvehicle" },
        new[] { "m551" },
        new[] { "ship", "ship", "ship", "ship", "ship", "heli", "heli", "plane" },
        new[] { "mvehicle", "mvehicle", "mvehicle", "ship", "ship", "ship", "ship", "ship", "heli", "heli", "plane" },
    };

    /// <summary>A path mover from (x, y, z) straight along z for the given length.</summary>
    static splineMove Path(GameObject go, float length, float speed)
    {
        // Three waypoints: the start, the midpoint and the end. A length of 40 gives z offsets 0,
        // 20 and 40.
        splineMove path = With<splineMove>(go);
        Vector3 p = go.transform.position;
        path.waypoints = new[] { p, p + new Vector3(0, 0, length / 2), p + new Vector3(0, 0, length) };
        path.speed = speed;
        return path;
    }

    static void GamePlayScene()
    {
        // The white crosshair is applied to the aim first; RayCastToAim gets both textures.
        Texture white = new Texture { name = "whiteCH" }, red = new Texture { name = "redCH" };
        GameObject manager = New("GamePlayManager");
        // The manager, levels and UI components share one object. The lines after this link them
        // to each other.
        GamePlayManager gp = With<GamePlayManager>(manager);
        LevelsManager levels = With<LevelsManager>(manager);
        GamePlayUIController ui = With<GamePlayUIController>(manager);
        gp.lvlmanager = levels;
        gp.gpuictrl = ui;
        ui.gpManager = gp;

        WeaponsController wc = With<WeaponsController>(New("WeaponsController"));
        // All four weapon flags are set true.
        wc.atRockets = wc.atMissile = wc.atDrone = wc.atGatling = true;

        // Player ship with its guns, rockets, missiles and crosshair.
        GameObject ship = New("PlayerShip");
        // The player ship's layer is the one enemy attack masks select.
        ship.layer = PlayerLayer;
        Box(ship, 6, 4, 14);
        With<VehicleController>(ship);
        gp.playership = ship;
        wc.enemyMissileTarget = New("enemyMissileTarget", ship, 0, 0, 80); // missiles fly ahead of the ship
        // The flake emitter sits 7 units behind the ship.
        GameObject flakes = New("flakes", ship, 0, 0, -7);
        With<ParticleAnimator>(flakes);
        With<FlakeParticleEmitter>(flakes);
        gp.machineGuns = New("machineGuns", ship, 0, 2, 3);
        // Four guns under machineGuns: flak guns at x = -1 and 1, Gatling guns at x = -2 and 2.
        Gun<simpleFireFlak>("flakGun1", gp.machineGuns, -1);
        Gun<simpleFireFlak>("flakGun2", gp.machineGuns, 1);
        Gun<simpleFireGatling>("gatlingGun1", gp.machineGuns, -2);
        Gun<simpleFireGatling>("gatlingGun2", gp.machineGuns, 2);
        gp.rocket = New("rocket", ship, 0, 2, -2);
        // Two player racks on layer 0 hold 12 rockets each. The counter and its text both start at
        // 12.
        Rack("rocketRack1", gp.rocket, -1, 12, 0);
        Rack("rocketRack2", gp.rocket, 1, 12, 0);
        gp.rocketCounter = 12;
        // The missile rack sits 5 units behind the ship's origin.
        gp.missile = MissileRack(ship, -5).gameObject;
        GameObject aim = New("aim", ship, 0, 3, 8);
        With<MeshRenderer>(aim).material.mainTexture = white;
        With<MoveCrossHair>(aim);
        RayCastToAim ray = With<RayCastToAim>(New("RayCastToAim", aim));
        ray.redCH = red;
        ray.whiteCH = white;
        // The mask 1 << 9 = 512 selects the enemy layer.
        ray.mask = 1 << EnemyLayer;
        gp.aimPoint = New("aimPoint", ship, 0, 3, 100);
        // The camera sits 8 up and 20 behind the ship.
        gp.main_cam = Camera("Main Camera", ship, 0, 8, -20);

        // Effect prefabs (placeholders).
        GameObject prefabs = New("prefabs");
        gp.hitspark = New("hitspark", prefabs);
        // Three mini explosions named miniexplosion1 to miniexplosion3.
        gp.miniexplosion = Enumerable.Range(1, 3).Select(i => New("miniexplosion" + i, prefabs)).ToArray();
        gp.bigexplosion = New("bigexplosion", prefabs);
        gp.continuesFire = New("continuesFire", prefabs);

        // Game play UI.
        GameObject mainUI = New("mainUI");
        gp.playerHealth = New("playerHealth", mainUI);
        With<Image>(gp.playerHealth);
        With<PlayerHealth>(gp.playerHealth);
        // The timer starts inactive.
        gp.timer = New("timer", mainUI, active: false);
        With<Text>(gp.timer);
        With<Timer>(gp.timer);
        gp.rocketCounterText = With<Text>(New("rocketCounterText", mainUI));
        gp.rocketCounterText.text = "12";
        ui.subObjectives = New("subObjectives", mainUI);
        With<Text>(New("CurrentObjectiveInfo", ui.subObjectives)).text = "";
        // The lookup by name returns the object created on the line above, the only one with that
        // name.
        With<CurrentObjectiveInfo>(GameObject.Find("CurrentObjectiveInfo"));
        With<FPSDisplay>(New("FPSDisplay", mainUI));
        With<SetPlayerStartPosition>(New("SetPlayerStartPosition")).gpManager = gp;
        gp.minimap = New("minimap");
        gp.vmanager = New("vehicleManager");

        GameObject panels = New("panels");
        // Every panel starts hidden.
        ui.pausePanel = New("pausePanel", panels, active: false);
        ui.levelCompletePanel = New("levelCompletePanel", panels, active: false);
        ui.levelFailPanel = New("levelFailPanel", panels, active: false);
        ui.levelTimesUpPanel = New("levelTimesUpPanel", panels, active: false);
        ui.levelRateUsPanel = New("levelRateUsPanel", panels, active: false);
        ui.removeads = New("removeads", panels, active: false);
        ui.helpScreen = New("helpScreen", panels, active: false);
        ui.InfoPanel = New("InfoPanel", panels, active: false);

        GameObject objectivePanel = New("ObjectivePanel");
        GameObject skip = New("skipButton", objectivePanel);
        With<Button>(skip);
        GameObject objectiveText = New("objectiveText", objectivePanel);
        With<Text>(objectiveText);
        UITextTypeWriter writer = With<UITextTypeWriter>(objectiveText);
        writer.skipbtn = skip;
        writer.gpmanager = gp;
        gp.textwriter = writer;

        // Army bases, start points and the ten levels' enemies, each level 1000 units apart; the
        // enemies stand in rows of four, 120 units apart, so only the first row is in range at the start.
        gp.armyBase = new[] { New("armyBase1", active: false), New("armyBase2", active: false) };
        levels.levelsposition = new GameObject[10];
        levels.levelsArray = new GameObject[10];
        for (int n = 0; n < 10; n++)
        {
            // Level positions are active; the level roots that hold the enemies start inactive.
            // Both sit at x = n·1000.
            levels.levelsposition[n] = New("levelPosition" + (n + 1), null, n * 1000, 0, 0);
            levels.levelsArray[n] = New("level" + (n + 1), null, n * 1000, 0, 0, false);
            string[] kinds = LevelEnemies[n];
            for (int i = 0; i < kinds.Length; i++)
            {
                // The m551 is built as an mvehicle but keeps the bare name "m551"; Enemy gives it
                // rocket racks because of that name.
                string kind = kinds[i] == "m551" ? "mvehicle" : kinds[i];
                // Other names join level, kind and index: the second enemy of level 2 is
                // "L2heli2".
                string name = kinds[i] == "m551" ? "m551" : "L" + (n + 1) + kind + (i + 1);
                // x cycles -18, -6, 6, 18 and z is 40 + 120 per row of four. Level 10's tenth
                // enemy (i = 9) sits at local (-6, 280).
                Enemy(kind, name, levels.levelsArray[n], (i % 4) * 12 - 18, 40 + (i / 4) * 120);
            }
        }

        // Level end: cutscene manager with its UI, camera, threat text and four cutscenes.
        GameObject cs = New("csmgr", active: false);
        gp.csmgr = cs;
        CutsceneManager cm = With<CutsceneManager>(cs);
        cm.main_UI = mainUI;
        cm.minimap = gp.minimap;
        cm.vehicleManager = gp.vmanager;
        cm.playership = ship;
        cm.mainCamera = New("cutsceneCamera", cs);
        New("camChild1", cm.mainCamera);
        New("camChild2", cm.mainCamera);
        cm.cutSceneUI = New("cutSceneUI", cs);
        cm.threatText = New("threatText", cm.cutSceneUI, active: false);
        With<Text>(cm.threatText);
        threatText threat = With<threatText>(cm.threatText);
        threat.soldiersImg = Enumerable.Range(1, 3).Select(i => New("soldier" + i, cm.threatText, active: false)).ToArray();
        cm.skipBtn = New("skipCutscene", cm.cutSceneUI, active: false);
        // The cutscene order is L4, L5, L7, L10; the last two share one builder and differ only in
        // name and position.
        cm.cutscenes = new[] { CutsceneL4(cs), CutsceneL5(cs), CutsceneL7(cs, "cutsceneL7"), CutsceneL7(cs, "cutsceneL10") };
    }

    static GameObject SplineCam(GameObject cutscene)
    {
        GameObject cam = New("splineCam", cutscene);
        With<Camera>(cam);
        With<VehicleCameraController>(cam);
        return cam;
    }

    /// <summary>Four vehicles drive through a trigger; each one entering starts the next.</summary>
    static GameObject CutsceneL4(GameObject cs)
    {
        // The cutscene is placed at x = 5000 and starts inactive. Its 10-unit box is a trigger.
        GameObject go = New("cutsceneL4", cs, 5000, 0, 0, false);
        CutSceneL4End l4 = With<CutSceneL4End>(go);
        Box(go, 10, 10, 10).isTrigger = true;
        l4.splineCam = SplineCam(go);
        l4.vehiclesObjects = New("vehicles", go);
        for (int i = 0; i < 4; i++)
        {
            // Vehicles sit at x = -4.5, -1.5, 1.5, 4.5 and z = -20, -25, -30, -35.
            GameObject v = New("vehicle" + (i + 1), l4.vehiclesObjects, i * 3 - 4.5f, 0, -20 - i * 5);
            v.tag = "mvehicle";
            Box(v, 2, 2, 4);
            // Path lengths are 40, 45, 50 and 55 at speed 8. Only the first vehicle's mover starts
            // enabled.
            Path(v, 40 + i * 5, 8).enabled = i == 0;
        }
        l4.camTarget = New("camTarget", go, 0, 0, -30);
        // The camera target runs 60 units at speed 5.
        Path(l4.camTarget, 60, 5);
        return go;
    }

    /// <summary>The base blows up in thirteen blasts while the camera flies a 27 s path.</summary>
    static GameObject CutsceneL5(GameObject cs)
    {
        // The cutscene is placed at x = 6000 and starts inactive.
        GameObject go = New("cutsceneL5", cs, 6000, 0, 0, false);
        CutSceneL5End l5 = With<CutSceneL5End>(go);
        l5.splineCam = SplineCam(go);
        l5.explosionParticles = New("explosionParticles", go);
        // Thirteen inactive explosions stand 5 units apart, from x = 0 to 60, at z = 20.
        for (int i = 0; i < 13; i++) New("explosion" + (i + 1), l5.explosionParticles, i * 5, 0, 20, false);
        l5.camTarget = New("camTarget", go);
        // The camera target covers 54 units at speed 2, which gives the 27 s of the summary if
        // speed is units per second.
        Path(l5.camTarget, 54, 2);
        return go;
    }

    static GameObject CutsceneL7(GameObject cs, string name)
    {
        // cutsceneL7 is placed at x = 7000 and cutsceneL10 at 8000. The path mover goes on the
        // cutscene root itself.
        GameObject go = New(name, cs, name == "cutsceneL7" ? 7000 : 8000, 0, 0, false);
        CutSceneL7End l7 = With<CutSceneL7End>(go);
        l7.splineCam = SplineCam(go);
        Path(go, 50, 5);
        return go;
    }

    // Weapons screen ---------------------------------------------------------------------------

    static T Showcase<T>(string name, float x) where T : MonoBehaviour
    {
        // Each showcase weapon stands at z = 10 with a 3-unit box, an Animator and an AudioSource.
        GameObject go = New(name, null, x, 0, 10);
        Box(go, 3, 3, 3);
        With<Animator>(go);
        With<AudioSource>(go);
        return With<T>(go);
    }

    static void Weapons()
    {
        WeaponsController wc = With<WeaponsController>(New("WeaponsController"));
        // The missile target sits 60 units ahead.
        wc.enemyMissileTarget = New("enemyMissileTarget", null, 0, 0, 60);
        GamePlayManager gp = With<GamePlayManager>(New("GamePlayManager"));
        // Only aimPoint is set on this scene's GamePlayManager.
        gp.aimPoint = New("aimPoint", null, 0, 0, 100);
        Camera("Main Camera", null, 0, 1, -5);
        // A wide collider stands at z = 30 behind the showcase.
        Box(New("backdrop", null, 0, 0, 30), 200, 200, 1);

        Cannon cannon = Showcase<Cannon>("Cannon", -12);
        cannon.hasSound = true;
        cannon.cannonFlash = New("cannonFlash", cannon.gameObject, active: false);
        cannon.grenadeSmoke = With<ParticleSystem>(New("grenadeSmoke", cannon.gameObject));
        GrenadeLauncher grenade = Showcase<GrenadeLauncher>("GrenadeLauncher", -9);
        grenade.hasSound = true;
        grenade.grenadeFlash = New("grenadeFlash", grenade.gameObject, active: false);
        grenade.grenadeSmoke = With<ParticleSystem>(New("grenadeSmoke", grenade.gameObject));
        flameThrower flame = Showcase<flameThrower>("flameThrower", -6);
        flame.hasSound = true;
        flame.flames = With<ParticleSystem>(New("flames", flame.gameObject));
        // Seven guns stand 3 units apart, from x = -3 to 15.
        foreach (var gun in new MonoBehaviour[] {
            Showcase<simpleFireGuardian>("Guardian", -3), Showcase<simpleFireLaser>("Laser", 0),
            Showcase<simpleFireLightning>("Lightning", 3), Showcase<simpleFireGatling>("Gatling", 6),
            Showcase<simpleFireDrone>("Drone", 9), Showcase<simpleFireFlak>("Flak", 12), Showcase<simpleFire>("simpleFire", 15) })
        {
            var t = gun.GetType();
            // Each of these types must declare public fields firingAnimation and hasSound.
            t.GetField("firingAnimation").SetValue(gun, With<Animator>(New("barrel", gun.gameObject)));
            t.GetField("hasSound").SetValue(gun, true);
            // The audio field is filled only where it exists, using the AudioSource Showcase
            // added.
            if (t.GetField("audio") != null) t.GetField("audio").SetValue(gun, gun.GetComponent<AudioSource>());
            // The laser and the lightning gun also get their own Animator as ThisAnim.
            if (gun is simpleFireLaser || gun is simpleFireLightning) t.GetField("ThisAnim").SetValue(gun, gun.GetComponent<Animator>());
        }
        // The rocket rack stands at x = 18 and the missile rack at x = 21.
        Rack("RocketRack", New("rockets", null, 18, 0, 10), 0, 12, 0);
        MissileRack(New("missiles", null, 21, 0, 10), 0);

        LaserBeam beam = With<LaserBeam>(New("LaserBeam"));
        // The laser runs 20 units along z at a height of 1.
        beam.LaserOrigin = New("LaserOrigin", beam.gameObject, 0, 1, 0).transform;
        beam.LaserEnd = New("LaserEnd", beam.gameObject, 0, 1, 20).transform;
        beam.laserBeam = New("beam", beam.gameObject);
        // "show beam" prints the line's first two positions.
        With<LineRenderer>(beam.laserBeam);
        toggleHud hud = With<toggleHud>(New("toggleHud"));
        hud.Canvas = New("Canvas");
        With<Button>(New("textureTest1", hud.Canvas));
        With<Button>(New("textureTest2", hud.Canvas));

        StreetLightFlickerController lights = With<StreetLightFlickerController>(New("StreetLights"));
        lights.FlickerTimeMin = 2;
        lights.flickertimeMax = 5;
        // Three lights stand 10 units apart, each with its own Animator.
        for (int i = 0; i < 3; i++) lights.flickerList.Add(With<Animator>(New("streetLight" + (i + 1), lights.gameObject, i * 10)));
        LedBLink led = With<LedBLink>(New("Led"));
        With<Animator>(led.gameObject);
        led.minBlinkTime = 10;
        led.maxBlinkTime = 20;
    }

    // City -------------------------------------------------------------------------------------

    static void City()
    {
        SoundManagerObject();
        // The camera sits 50 up, pitched 90 degrees to look straight down.
        Camera("Main Camera", null, 0, 50, 0).transform.rotation = Quaternion.Euler(90, 0, 0);
        // The ground's top face is at y = 0: its center is at -0.5 and it is 1 unit high.
        Box(New("ground", null, 0, -0.5f, 0), 400, 1, 400);
        // The player car stands 20 units ahead of the police car.
        GameObject car = New("CarPlayer", null, 0, 1, 20);
        Box(car, 2, 2, 4);
        With<VehicleController>(car);
        GameObject police = New("PoliceCar", null, 0, 1, 0);
        Box(police, 2, 2, 4);
        // The police agent starts disabled; TargetPlayer is pointed at the car.
        With<NavMeshAgent>(police).enabled = false;
        With<TargetPlayer>(police).carPlayer = car;
        With<bl_RandomBot>(New("RandomBot", null, 40, 0, 40));
        // The bot is found by name to add its NavMeshAgent.
        With<NavMeshAgent>(GameObject.Find("RandomBot"));
        With<TrafficDriver>(New("TrafficDriver"));

        GameObject minimap = New("MiniMapManager");
        bl_MMExampleManager maps = With<bl_MMExampleManager>(minimap);
        // The example manager holds a single map.
        maps.maps = new[] { With<bl_MiniMap>(New("MiniMap", minimap)) };
        With<bl_CreateItemExample>(minimap);

        GameObject group = New("buildings");
        // The combining script sits on the parent. Its three children each hold a one-triangle
        // mesh, at x = 0, 10, 20 and z = -30.
        With<combineSkinedMesh>(group);
        for (int i = 0; i < 3; i++)
        {
            GameObject part = New("building" + (i + 1), group, i * 10, 0, -30);
            With<MeshRenderer>(part);
            // The vertices are (0,0,0), (0,1,0) and (1,0,0).
            With<MeshFilter>(part).mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.up, Vector3.right }, triangles = new[] { 0, 1, 2 } };
        }
    }
}
