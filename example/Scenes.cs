/*
 * Builds each scene in code the way its scene file would. Load records the scene's index in
 * Application.loadedLevel, registers itself as Engine.loadLevel so that a later
 * Application.LoadLevel from a game script is laid out the same way, and calls that scene's
 * builder. The builders only create objects, set fields and wire references. The scripts' Awake
 * and Start run later, when the engine plays frames and finds those objects active.
 */
using UnityEngine;

/// <summary>
/// The scenes as their scene files would lay them out: objects, tags, parents, components, the
/// Inspector values and the references between them. The road runs toward -z, as the enemy drives.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The order fixes the scene numbers: MainMenu is 0, GamePlay 1 and Rescue 2, both for
    /// loadedLevel and for a LoadLevel by number.
    /// </summary>
    public static readonly string[] Names = { "MainMenu", "GamePlay", "Rescue" };
    /// <summary>
    /// The y of the road surface. The bike, traffic car, pickup, speed zone and start sign stand on
    /// it, and the path tiles sit one unit below it.
    /// </summary>
    const float Road = -14.17854f;

    /// <summary>Lays out the named scene; Application.LoadLevel lays out the one it asks for.</summary>
    public static void Load(string scene)
    {
        // An unknown name gives -1 here, before the ArgumentException below is thrown.
        Application.loadedLevel = System.Array.IndexOf(Names, scene);
        // A string in levelAsked is taken as a scene name; anything else is cast to int and looked
        // up in Names. So LoadLevel(2) lays out Rescue, and a number outside 0 to 2 throws.
        Engine.loadLevel = level => Load(level as string ?? Names[(int)level]);
        if (scene == "GamePlay") GamePlay();
        else if (scene == "Rescue") Rescue();
        else if (scene == "MainMenu") MainMenu();
        else throw new System.ArgumentException("no scene " + scene);
    }

    /// <summary>
    /// Parenting keeps the world position, so a fresh child under a parent at (6, Road, 0) first
    /// gets the local position (-6, -Road, 0). The closing At(0, 0, 0) resets that and the angles,
    /// so the object sits on its parent's origin.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, string tag = "Untagged", bool active = true)
    {
        var o = new GameObject(name) { tag = tag };
        if (parent != null) o.transform.parent = parent.transform;
        o.SetActive(active);
        return o.At(0, 0, 0);
    }

    /// <summary>
    /// Only yaw is set; the x and z angles are zeroed. With a parent, the values are offsets from
    /// it.
    /// </summary>
    static GameObject At(this GameObject o, float x, float y, float z, float yaw = 0)
    {
        o.transform.localPosition = new Vector3(x, y, z);
        o.transform.localEulerAngles = new Vector3(0, yaw, 0);
        return o;
    }

    static UILabel Label(string name, GameObject parent, string text = "", bool active = true)
    {
        // An inactive label is left out of Status and Find until something shows it.
        var label = Make(name, parent, active: active).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    // A popup or screen: hidden, with its script and its text.
    static GameObject Popup<T>(string name, GameObject parent, string text) where T : Component
    {
        // The text label itself stays active, so calling SetActive(true) on the popup is enough to
        // bring its text into Status.
        var popup = Make(name, parent, active: false);
        popup.Add<T>();
        Label(name + "Text", popup, text);
        return popup;
    }

    static T Add<T>(this GameObject o) where T : Component { return o.AddComponent<T>(); }

    /// <summary>
    /// Only GamePlay and Rescue get these; MainMenu has none.
    /// </summary>
    static void Plugins()
    {
        Make("Admob", tag: "Admob").Add<GoogleMobileAdsImplement>();
        Make("Analytics").Add<GoogleAnalyticsV3>();
    }

    static void GamePlay()
    {
        Plugins();
        var manager = Make("GameManager", tag: "GameManager");
        var levels = manager.Add<LevelsController>();
        levels.totalTarget = new[] { 2, 3 };
        levels.totalTimer = new[] { 60, 90 };

        // The enemy starts inactive, so it gets no Awake, Start or Update and Find cannot see it
        // until it is activated. EnemyManager reaches it through EnemyCars.
        var enemy = Make("Enemy", tag: "Enemy", active: false);
        var enemyController = enemy.Add<EnemyController>();
        enemy.Add<AudioSource>();
        enemy.Add<BoxCollider>().isTrigger = true;
        enemyController.enemyAnimator = enemy.Add<Animator>();
        enemyController.enemyHealthSlider = Make("EnemyHealth", enemy).Add<UISlider>();
        // 1 is a full bar: these sliders take a fraction, as UIController's val / 100f shows.
        enemyController.enemyHealthSlider.value = 1;
        // A root object kept inactive as a prefab. Instantiate copies its active flag, so every
        // copy starts inactive too.
        enemyController.fire_prefab = Make("EnemyFire", active: false);
        var skins = enemy.Add<EnemyTextures>();
        skins.BikeMaterial = new[] { new Material { name = "RedBike" }, new Material { name = "BlueBike" } };
        skins.PlayerMaterial = new[] { new Material { name = "RedSuit" }, new Material { name = "BlueSuit" } };
        Make("bike_crb", enemy).Add<SkinnedMeshRenderer>();
        Make("biker-v3", enemy).Add<SkinnedMeshRenderer>();
        manager.Add<EnemyManager>().EnemyCars = new[] { enemy };

        // Yaw 180 turns forward from (0, 0, 1) to about (0, 0, -1), so the host's drive command
        // moves the bike down the road toward -z.
        var bike = Make("Bike", tag: "Player").At(6, Road, 0, 180);
        bike.Add<Rigidbody>();
        bike.Add<CarControllerV2>();
        var player = bike.Add<PlayerController>();
        // While disabled, PlayerController still gets Awake, which does not check enabled, but it
        // gets no Start or Update.
        player.enabled = false;
        var rider = Make("Rider", bike);
        player.guyAnimation = rider.Add<Animator>();
        var hand = Make("Hand", rider, "BikePlayer").Add<BoxCollider>();
        var leg = Make("Leg", rider, "BikePlayer").Add<BoxCollider>();
        // Physics.Raycast skips disabled colliders.
        hand.enabled = leg.enabled = false;

        var root = Make("UI Root");
        var ui = root.Add<InGame>();
        root.Add<Fire>();
        ui.timelbl = Label("Timer", root);
        ui.targetlbl = Label("Target", root);
        ui.levelClearPopUp = Popup<LevelCompleteUi>("LevelClear", root, "Level clear");
        ui.gameOverPopUp = Popup<GameOverUIController>("GameOver", root, "Level failed");
        ui.pauseMenu = Popup<BaseUI>("PauseMenu", root, "Paused");
        ui.pickupsBtn = Make("PickupsButton", root);
        ui.pickupsBtn.Add<BoxCollider>();
        var fireButton = Make("FireButton", root);
        var rocketButton = Make("RocketButton", root);
        ui.btnsColl = new[] { fireButton.Add<BoxCollider>(), rocketButton.Add<BoxCollider>() };
        ui.PlayerBike = rider;
        ui.HandColl = hand;
        ui.LegColl = leg;
        player.ingame = ui;
        player.hurryUplbl = Label("HurryUp", root, "Hurry up!", false).gameObject;
        player.negitiveSignImg = Make("NoEntry", root, active: false);
        player.negitiveSignImg.Add<UISprite>();

        var traffic = Make("Traffic");
        var car = Make("TrafficCar", traffic).At(12, Road, -150, 180);
        car.Add<BoxCollider>();
        car.Add<TrafficCars>().playeCar = bike;

        var timer = Label("Countdown", root).gameObject.Add<GameStarterTimer>();
        timer.playerCar = bike;
        timer.firebtn = fireButton;
        timer.rocketbtn = rocketButton;
        timer.levelTimerlbl = ui.timelbl.gameObject;
        timer.levelTargetlbl = ui.targetlbl.gameObject;
        timer.traffic_panel = traffic;
        timer.bikeControlsPanel = Make("BikeControls", root);

        var path = Make("PathGenerator", tag: "PathGenerator").Add<PathGenerator>();
        // The size is negative, so tile i sits at z = -50 × i: Tile1 at 0, Tile2 at -50, Tile3 at
        // -100 and Tile4 at -150.
        path.sizeOfEachTile = -50;
        path.tiles = new GameObject[4];
        for (int i = 0; i < path.tiles.Length; i++)
        {
            path.tiles[i] = Make("Tile" + (i + 1), tag: "Tiles").At(0, Road - 1, path.sizeOfEachTile * i);
            path.tiles[i].Add<TileIndex>().thisTileIndex = i + 1;
            path.tiles[i].Add<BoxCollider>().isTrigger = true;
        }

        var pickupGroup = Make("PickupGroup");
        Make("Pickup", pickupGroup, "PickUps").At(9, Road, -40).Add<BoxCollider>().isTrigger = true;
        Make("Pickups").Add<Pickups>().total_Pickups = new[] { pickupGroup };

        var speedZone = Make("SpeedZone").At(20, Road, -400);
        speedZone.Add<SpeedController>();
        speedZone.Add<BoxCollider>().isTrigger = true;
        // StartSign is on the bike's line x = 6, so a ray straight ahead from the bike reaches it
        // 300 units on. The pickup at x = 9 is beyond that ray's half-unit reach.
        Make("StartSign", tag: "start").At(6, Road, -300).Add<BoxCollider>();

        var music = Make("Music");
        music.Add<AudioSource>();
        music.Add<AudioOnOff>();
        var camera = Make("Main Camera");
        camera.Add<Camera>();
        camera.Add<CamTest>().val = 1.5f;
    }

    static void Rescue()
    {
        Plugins();
        var uiObject = Make("UIController");
        var ui = uiObject.Add<UIController>();
        ui.loading = Label("Loading", uiObject, "Loading").gameObject;
        // Controls and its widgets start inactive, so until showControls runs, Loading is the only
        // label Status shows.
        ui.controls = Make("Controls", uiObject, active: false);
        ui.timeLabel = Label("Time", ui.controls);
        ui.rescuedLabel = Label("Rescued", ui.controls, "0");
        ui.rescuedBar = Make("RescueBar", ui.controls).Add<UISlider>();
        ui.tutorials = new[] { Label("Tutorial1", uiObject, "Aim the hose", false).gameObject, Label("Tutorial2", uiObject, "Put the fire out", false).gameObject };
        ui.levelComplete = Popup<LevelCompleteUi>("LevelComplete", uiObject, "Level complete");
        ui.gameOver = Popup<GameOverUIController>("GameOverScreen", uiObject, "Game over");

        var heli = Make("Helicopter").At(0, 30, 0);
        var heliController = heli.Add<HeliController>();
        heli.Add<Rigidbody>();
        heli.Add<AudioSource>();
        var hose = Make("Hose", heli);
        heliController.hose = hose.Add<HoseController>();
        heliController.hose.emiiters = new[] { Make("Spray1", hose).Add<ParticleEmitter>(), Make("Spray2", hose).Add<ParticleEmitter>() };
        heliController.arrow = Make("Arrow", heli).transform;
        var crash = heli.Add<RandomForce>();
        crash.rotor = Make("Rotor", heli);
        crash.rotor2 = Make("TailRotor", heli);
        crash.destroyerParticle = Make("Smoke", heli, active: false);
        crash.fireParticle = Make("Flames", heli, active: false);
        crash.blast = new AudioClip { name = "blast" };
        Make("Ground", tag: "Ground").Add<BoxCollider>();

        var scene = Make("SceneController").Add<SceneController>();
        scene.uiController = ui;
        scene.cameraSwitcher = Make("CameraSwitcher");
        scene.cameraSwitcher.Add<CameraSwitcher>();
        scene.firstCam = Make("Main Camera");
        scene.firstCam.Add<Camera>();
        scene.levelMetas = new LevelMetaGamePlay[2];
        // Each level is an inactive root object. Level1 gets levelTime 1, a camera pose at (0, 40,
        // -60) with yaw 10 and a target at (100, 0, 50). Level2 gets levelTime 2, a pose at (0,
        // 40, -120) with yaw 20 and a target at (200, 0, 50).
        for (int n = 1; n <= scene.levelMetas.Length; n++)
        {
            var level = Make("Level" + n, active: false);
            var meta = scene.levelMetas[n - 1] = level.Add<LevelMetaGamePlay>();
            meta.levelTime = n;
            meta.firstcamTransform = Make("CamPose", level).At(0, 40, -60 * n, 10 * n).transform;
            meta.target = Make("FireTarget", level).At(100 * n, 0, 50).transform;
            meta.particles = new[] { Make("BigFire", level).Add<ParticleSystem>(), Make("MidFire", level, active: false).Add<ParticleSystem>(), Make("SmallFire", level, active: false).Add<ParticleSystem>() };
            // Only BigFire starts active and emitting.
            meta.particles[1].enableEmission = meta.particles[2].enableEmission = false;
        }
    }

    /// <summary>
    /// All four level buttons start active; LevelUIController's Start then decides which locks
    /// show.
    /// </summary>
    static void MainMenu()
    {
        var menu = Make("LevelSelect").Add<LevelUIController>();
        menu.levels = new LevelClick[4];
        for (int n = 1; n <= menu.levels.Length; n++)
        {
            var button = Make("Level" + n, menu.gameObject);
            menu.levels[n - 1] = button.Add<LevelClick>();
            menu.levels[n - 1].levelNo = n;
            menu.levels[n - 1].lockImage = Make("Lock", button).Add<UISprite>();
        }
        var description = Make("Description").Add<DescriptionUiController>();
        description.heading = Label("Heading", description.gameObject);
        description.details = Label("Details", description.gameObject);
    }
}
