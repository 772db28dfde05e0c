/*
 * Builds each of the five scenes from plain GameObjects and components when the scene is loaded.
 * Register pairs each scene name with a builder method. Each builder creates the hierarchy, adds
 * the game's scripts and fills their fields. Small helpers create objects and attach button and
 * slider listeners, and sprites, clips and materials are bare objects that carry only a name.
 * Several script fields are filled by child index, and commands find objects by name, so the
 * creation order and names here decide what those fields and commands reach.
 */
using System;
using System.Collections.Generic;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's five scenes in code from blank placeholders, joining the first commit's scripts
/// as the scenes would: every field a script reads is assigned, buttons are named as the string
/// their handler takes, prefabs wait under an inactive Prefabs object.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // Each name is what LoadScene and the scene command use to select the builder paired with
        // it.
        SceneManager.AddScene("MainMenu", MainMenu);
        SceneManager.AddScene("LevelSelection", LevelSelection);
        SceneManager.AddScene("Loading", Loading);
        SceneManager.AddScene("GamePlay", GamePlay);
        SceneManager.AddScene("Drones", Drones);
    }

    // ---- placeholders ----

    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        // Parenting happens before the position is set, so x, y and z are local to the parent
        // rather than world coordinates.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        // Passing active false creates an inactive object whose children are then inactive in the
        // hierarchy.
        go.SetActive(active);
        return go;
    }

    static GameObject Ui(string name, Transform parent, bool active = true)
    {
        // UI objects get a RectTransform and no position, so their layout is never set here.
        var go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// The Image sprite carries the button's own name, and the disabled sprite carries that name
    /// plus "Normal".
    /// </summary>
    static Button Btn(string name, Transform parent, params Action[] onClick)
    {
        GameObject go = Ui(name, parent);
        go.AddComponent<Image>().sprite = Spr(name);
        var b = go.AddComponent<Button>();
        b.spriteState = new SpriteState { disabledSprite = Spr(name + "Normal") };
        // Listeners are added in argument order, so a button given two actions runs them in that
        // sequence on each click.
        foreach (Action a in onClick) b.onClick.AddListener(a);
        return b;
    }

    static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        var t = Ui(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Slider Sld(string name, Transform parent, Action changed)
    {
        var s = Ui(name, parent).AddComponent<Slider>();
        // The starting value of 0.5 is set before the listener is added, so it never reaches
        // changed.
        s.value = 0.5f;
        s.onValueChanged.AddListener(changed);
        return s;
    }

    static Image Img(string name, Transform parent, bool active = true)
    {
        var i = Ui(name, parent, active).AddComponent<Image>();
        i.sprite = Spr(name);
        return i;
    }

    static SphereCollider Sphere(GameObject go, float radius, bool trigger = false)
    {
        // Callers pass a trigger for detection volumes such as checkpoints, ranges and sensors,
        // and a solid collider for bodies and shots.
        var s = go.AddComponent<SphereCollider>();
        s.radius = radius;
        s.isTrigger = trigger;
        if (trigger) go.layer = 2; // Ignore Raycast: the aim lines pass triggers
        return s;
    }

    /// <summary>
    /// These assets carry only a name, which is enough for scripts that compare or assign them.
    /// </summary>
    static Sprite Spr(string name) { return new Sprite { name = name }; }
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }
    static Material Mat(string name) { return new Material { name = name }; }

    static Sprite[] Sprites(string name, int count)
    {
        var s = new Sprite[count];
        // Names are numbered from zero: Sprites("Level", 3) gives Level0, Level1 and Level2.
        for (int i = 0; i < count; i++) s[i] = Spr(name + i);
        return s;
    }

    static GameObject MainCamera()
    {
        // Every scene that calls this gets a camera at (0, 5, -10) tagged MainCamera, with a music
        // source.
        GameObject cam = Make("Main Camera", null, 0, 5, -10);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.AddComponent<AudioSource>().clip = Clip("Music");
        return cam;
    }

    static Image[] Icons(Transform parent)
    {
        var icons = new Image[3];
        // The three images are named Icon0 to Icon2 under the given panel.
        for (int i = 0; i < 3; i++) icons[i] = Img("Icon" + i, parent);
        return icons;
    }

    static AllGameIcons GameIcons(Image[] icons)
    {
        // AllGameIcons receives three display images and five sprites, GameIcon0 to GameIcon4.
        var all = Make("AllGameIcons").AddComponent<AllGameIcons>();
        all.icons = icons;
        all.sprites = Sprites("GameIcon", 5);
        return all;
    }

    // ---- MainMenu ----

    static void MainMenu()
    {
        MainCamera();
        Make("PluginsInitialization").AddComponent<PluginsInitialization>();
        var menu = Make("MainMenu").AddComponent<MainMenu>();
        Transform canvas = Ui("Canvas", null).transform;
        // The panels are created in the order Menu, Settings, Exit, and the panels array below
        // keeps that order.
        Transform main = Ui("Menu", canvas).transform, settings = Ui("Settings", canvas).transform, exit = Ui("Exit", canvas).transform;
        var buttons = new[]
        {
            (main, new[] { "Play", "RateUs", "MoreApp", "Game1", "Game2", "Game3", "Settings", "Exit", "RemoveAds" }),
            (settings, new[] { "Steering", "Tilt", "Buttons", "Sounds", "Music", "Cross" }),
            (exit, new[] { "Yes", "No" }),
        };
        // Each button passes its own name to BtnEvents. The foreach variable is fresh on each
        // pass, so every lambda keeps its own name.
        foreach (var (panel, names) in buttons)
            foreach (string name in names) Btn(name, panel, () => menu.BtnEvents(name));
        GameIcons(Icons(exit));
        menu.panels = new[] { main.gameObject, settings.gameObject, exit.gameObject };
        // The Steering and Tilt buttons are children 0 and 1 of Settings because they are the
        // first names created there.
        menu.steeringControls = new[] { settings.GetChild(0).gameObject, settings.GetChild(1).gameObject };
        menu.ad = menu.gameObject.AddComponent<AudioSource>();
        menu.ac = Clip("ButtonClick");
        menu.pressedSprites = new[] { Spr("SteeringPressed"), Spr("TiltPressed") };
        // Child 8 of Menu is RemoveAds, the ninth name in the list, and the same object is handed
        // to RemoveAdsBtns below.
        menu.btn = main.GetChild(8).gameObject;
        // The sliders are created after the buttons, so the child indices above still hold. The
        // Settings panel holds both a Music button and a Music slider; click reaches the button
        // and slide reaches the slider.
        menu.musics = Sld("Music", settings, menu.onMusicVolumeChange);
        menu.sounds = Sld("Sound", settings, menu.onSoundVolumeChange);
        Make("RemoveAdsBtns").AddComponent<RemoveAdsBtns>().RemoveAllAdsBtns = new[] { menu.btn };
    }

    // ---- LevelSelection ----

    static void LevelSelection()
    {
        MainCamera();
        var select = Make("LevelSelection").AddComponent<LevelSelection>();
        select.ad = select.gameObject.AddComponent<AudioSource>();
        select.btnclick = Clip("ButtonClick");
        Transform canvas = Ui("Canvas", null).transform;
        GameObject content = Ui("Content", canvas);
        // The cast holds because Ui created the object with a RectTransform.
        select.Content = (RectTransform)content.transform;
        select.Content.offsetMin = new Vector2(0, 0);
        select.Content.offsetMax = new Vector2(3100, 0);
        select.AllLevels = Ui("AllLevels", content.transform);
        select.Medals = new GameObject[10];
        select.timmer = new Text[10];
        select.WatchVideoBtns = new GameObject[10];
        // Ten level buttons are built with matching entries in Medals, timmer and WatchVideoBtns
        // at the same index.
        for (int i = 0; i < 10; i++)
        {
            // The for variable is shared by every pass, so each lambda needs its own copy. Without
            // it, every level button would receive 10.
            int level = i;
            Transform button = Btn("Level" + i, select.AllLevels.transform, () => select.makeLevelSelected(level)).transform;
            Img("Padlock", button);
            select.Medals[i] = Ui("Medals" + i, button);
            // Each level gets four medal images, 0Medals to 3Medals, all inactive.
            for (int m = 0; m < 4; m++) Img(m + "Medals", select.Medals[i].transform, false);
            select.timmer[i] = Txt("Time" + i, button, "00:00");
            select.WatchVideoBtns[i] = Btn("Video" + i, button, select.WatchVideo).gameObject;
        }
        select.pressedLevels = Sprites("LevelPressed", 10);
        select.LevelsimpleSprites = Sprites("Level", 10);
        // medal_images is given an empty array rather than null.
        select.medal_images = new GameObject[0];
        Btn("Select", canvas, select.Select);
        Btn("Back", canvas, () => select.ChangeEvents("Back"));
        select.CurrentLevelBestTime = Txt("CurrentLevelBestTime", canvas, "00:00");
        // timeText and CurrentLevelBestTime refer to the same Text object.
        select.timeText = select.CurrentLevelBestTime;
        // The locked notice starts hidden, with its own Cross button that is sent to ChangeEvents.
        select.LevelLocked = Ui("LevelLocked", canvas, false);
        Txt("LockedText", select.LevelLocked.transform, "This level is locked");
        Btn("Cross", select.LevelLocked.transform, () => select.ChangeEvents("Cross"));
    }

    // ---- Loading ----

    static void Loading()
    {
        Transform canvas = Ui("Canvas", null).transform;
        var loading = Make("Loading").AddComponent<Loading>();
        loading.LoadingImage = Img("LoadingBar", canvas);
        // The loading bar starts empty.
        loading.LoadingImage.fillAmount = 0;
        var rings = Ui("PlayRotation", canvas).AddComponent<PlayRotation>();
        // The three rings are children of the PlayRotation object and are passed to it as
        // transforms.
        rings.outer = Img("Outer", rings.transform).transform;
        rings.middle = Img("Middle", rings.transform).transform;
        rings.inner = Img("Inner", rings.transform).transform;
    }

    // ---- GamePlay ----

    static void GamePlay()
    {
        // The root Game object holds Model, View and Controller children. Every sub-model is a
        // separate component on the single Model object, and every controller is a component on
        // the single Controller object.
        GameObject gameObject = Make("Game");
        var game = gameObject.AddComponent<Game>();
        GameObject modelObject = Make("Model", gameObject.transform);
        game.model = modelObject.AddComponent<Model>();
        var general = game.model.general = modelObject.AddComponent<GeneralModel>();
        var ui = game.model.ui = modelObject.AddComponent<UIModel>();
        var levelModel = game.model.level = modelObject.AddComponent<LevelModel>();
        var sounds = game.model.sounds = modelObject.AddComponent<SoundModel>();
        var hints = game.model.hints = modelObject.AddComponent<HintModel>();
        var transformation = game.model.transformation = modelObject.AddComponent<TransformationModel>();
        GameObject viewObject = Make("View", gameObject.transform);
        game.view = viewObject.AddComponent<View>();
        game.view.level = Make("Levels", viewObject.transform);
        GameObject controllerObject = Make("Controller", gameObject.transform);
        var controller = game.controller = controllerObject.AddComponent<Controller>();
        var gc = controller.general = controllerObject.AddComponent<GeneralController>();
        controller.level = controllerObject.AddComponent<LevelController>();
        var sc = controller.sound = controllerObject.AddComponent<SoundController>();
        var tc = controller.tranformation = controllerObject.AddComponent<TransformationController>();
        controller.health = controllerObject.AddComponent<PlayerHealthManager>();

        // Prefabs
        Transform prefabs = Make("Prefabs", null, 0, 0, 0, false).transform;
        GameObject spark = Make("Spark", prefabs);
        spark.AddComponent<FinishSparkEffect>();
        spark.AddComponent<AudioSource>().clip = Clip("Hit");
        spark.AddComponent<HitVolumeSett>();
        // Spark and Blast get trigger spheres, which also moves them to layer 2 through Sphere.
        Sphere(spark, 0.1f, true);
        GameObject blast = Make("Blast", prefabs);
        blast.AddComponent<FinishMissileBlast>();
        blast.AddComponent<AudioSource>().clip = Clip("Blast");
        blast.AddComponent<HitVolumeSett>();
        Sphere(blast, 0.1f, true);
        GameObject playerBullet = Make("PlayerBullet", prefabs);
        playerBullet.AddComponent<DestroyBullets>().SparkPrefab = spark;
        var bulletBody = playerBullet.AddComponent<Rigidbody>();
        bulletBody.useGravity = false;
        // Player bullets have gravity off and start with a velocity of 40 along z.
        bulletBody.velocity = new Vector3(0, 0, 40);
        Sphere(playerBullet, 0.2f);
        GameObject eagleBullet = Make("EagleBullet", prefabs);
        eagleBullet.AddComponent<DestroyEagleBullets>().SparkPrefab = spark;
        Sphere(eagleBullet, 0.2f);
        GameObject missile = Make("Missile", prefabs);
        missile.AddComponent<DestroyMissile>().MissileBlastPrefab = blast;
        Sphere(missile, 0.3f);
        GameObject enemyBullet = Make("EnemyBullet", prefabs);
        enemyBullet.AddComponent<DestroyEnemyBullets>().SparkPrefab = spark;
        Sphere(enemyBullet, 0.2f);
        // All four shot templates go to layer 2, even though their colliders are solid rather than
        // triggers.
        foreach (GameObject shot in new[] { playerBullet, eagleBullet, missile, enemyBullet }) shot.layer = 2;
        GameObject car = Make("Car", prefabs);
        // Traffic cars are tagged traffic, have kinematic bodies, and start with DestroyGameObject
        // disabled.
        car.tag = "traffic";
        Sphere(car, 1f);
        car.AddComponent<Rigidbody>().isKinematic = true;
        car.AddComponent<DestroyGameObject>().enabled = false;
        // The sensor sits 2 units ahead of the car on z, with a 1.5 trigger radius.
        GameObject sensor = Make("Sensor", car.transform, 0, 0, 2);
        sensor.AddComponent<SWTrafficCollisionHandler>();
        Sphere(sensor, 1.5f, true);

        // Canvas and panels
        Transform canvas = Ui("Canvas", null).transform;
        // The order here fixes panel indices: 0 Gameplay, 1 Pause, 2 Complete, 3 GameOver, 4
        // TimeUp, 5 End, 6 Transition, 7 Objective.
        string[] panelNames = { "Gameplay", "Pause", "Complete", "GameOver", "TimeUp", "End", "Transition", "Objective" };
        general.panels = new GameObject[panelNames.Length];
        // Every panel starts inactive.
        for (int i = 0; i < panelNames.Length; i++) general.panels[i] = Ui(panelNames[i], canvas, false);
        Transform play = general.panels[0].transform, pause = general.panels[1].transform, complete = general.panels[2].transform;
        Transform over = general.panels[3].transform, timeUp = general.panels[4].transform, end = general.panels[5].transform;
        // Each button sends its own name to btnEvents. Names repeated on several panels reach the
        // same handler, and commands pick whichever copy is active.
        Action<string, Transform> button = (name, parent) => Btn(name, parent, () => gc.btnEvents(name));

        button("Pause", play);
        general.GamePlayCash = Txt("Cash", play, "0");
        general.GamePlayTotalCash = Txt("TotalCash", play, "0");
        general.AllEnemiesText = Txt("AllEnemies", play, "0");
        general.EnemiesKilledText = Txt("EnemiesKilled", play, "0");
        general.HeathSlider = Ui("Health", play).AddComponent<Slider>();
        general.GamePlaySteers = new[] { Ui("GamePlaySteering", play), Ui("GamePlayTilt", play) };
        hints.HintBox = Ui("HintBox", play, false);
        hints.hintText = Txt("Hint", hints.HintBox.transform);
        hints.CashBox = Ui("CashBox", play, false);
        hints.CashBoxText = Txt("CashBoxText", hints.CashBox.transform);
        Text timerText = Txt("Time", play, "00:00");

        foreach (string b in new[] { "Resume", "Restart", "Home", "Steering", "Tilt", "Buttons", "RemoveAds" }) button(b, pause);
        // Pause children are indexed by creation order: Resume 0, Restart 1, Home 2, Steering 3,
        // Tilt 4, Buttons 5, RemoveAds 6.
        general.steeringControls = new[] { pause.GetChild(3).gameObject, pause.GetChild(4).gameObject };
        general.RemoveAdsBtn = new[] { pause.GetChild(6).gameObject };
        general.pressedSprites = new[] { Spr("SteeringPressed"), Spr("TiltPressed") };
        // The sliders come after the seven buttons, so indices 3, 4 and 6 still point at buttons.
        ui.musics = Sld("Music", pause, sc.onMusicVolumeChange);
        ui.sounds = Sld("Sound", pause, sc.onSoundVolumeChange);

        button("Next", complete);
        general.EarnedCashComplete = Txt("EarnedCashComplete", complete, "0");
        general.TotalCashComplete = Txt("TotalCashComplete", complete, "0");
        levelModel.levelCompleteText = Txt("LevelCompleteText", complete);
        // The rate dialogue starts hidden inside the Complete panel, and its two buttons sit under
        // it.
        general.RateUsDialogue = Ui("RateUsDialogue", complete, false);
        button("LikeIt", general.RateUsDialogue.transform);
        button("Dismiss", general.RateUsDialogue.transform);

        general.EarnedCashFailed = Txt("EarnedCashFailed", over, "0");
        general.TotalCashFailed = Txt("TotalCashFailed", over, "0");
        levelModel.levelFailedText = Txt("LevelFailedText", over);
        general.EarnedCashTimeUp = Txt("EarnedCashTimeUp", timeUp, "0");
        general.TotalCashTimeUp = Txt("TotalCashTimeUp", timeUp, "0");
        // GameOver and TimeUp each get their own Restart and Home buttons.
        foreach (Transform panel in new[] { over, timeUp }) { button("Restart", panel); button("Home", panel); }

        foreach (string b in new[] { "EndHome", "RateUs", "Game1", "Game2", "Game3" }) button(b, end);
        GameIcons(Icons(end));

        general.objText = Txt("ObjectiveText", general.panels[7].transform);
        // Ok is the only button on the Objective panel, index 7.
        button("Ok", general.panels[7].transform);

        general.RewardVideoPanel = Ui("RewardVideo", canvas, false);
        Btn("WatchVideo", general.RewardVideoPanel.transform, gc.WatchVideo);
        // Only the GameObject of each reward text is stored, so scripts can show or hide it.
        general.ForTimeUpReward = Txt("ForTimeUpReward", general.RewardVideoPanel.transform, "Watch a video for more time").gameObject;
        general.ForGameOverReward = Txt("ForGameOverReward", general.RewardVideoPanel.transform, "Watch a video for one more life").gameObject;
        GameObject fade = Ui("Fade", canvas, false);
        levelModel.FadeInAndOut = fade.AddComponent<Animator>();

        // Level flow settings
        levelModel.isLevelEndTime = true;
        levelModel.EndTime = 1f;
        levelModel.isGameOverDelay = true;
        levelModel.GameOverDelay = 1f;
        levelModel.isLevelFailedExtraText = true;
        levelModel.FailedText = "Mission failed";
        levelModel.isLevelCompleteExtraText = true;
        levelModel.CompletedText = "Mission complete";
        general.isCalculateAwardOnFailed = true;
        general.objectives = new string[10];
        // Ten objectives are numbered from 1, so index 0 holds "Level 1: ..." and matches the ten
        // levels built below.
        for (int i = 0; i < 10; i++) general.objectives[i] = "Level " + (i + 1) + ": pass both checkpoints and destroy the enemies";

        // Camera, sounds, timer, locators
        GameObject cam = MainCamera();
        // The camera's music source doubles as the sound model's camera source.
        sounds.CameraSource = cam.GetComponent<AudioSource>();
        cam.AddComponent<BikeCamera>();
        cam.AddComponent<PA_DroneCamera>();
        GameObject soundObject = Make("Sounds");
        // Six AudioSources on one object give the sound model separate channels for panels,
        // levels, buttons, transformation and two others.
        sounds.PanelsSource = soundObject.AddComponent<AudioSource>();
        sounds.LevelsSource = soundObject.AddComponent<AudioSource>();
        sounds.ButtonSource = soundObject.AddComponent<AudioSource>();
        sounds.TransformationSource = soundObject.AddComponent<AudioSource>();
        sounds.OtherSource1 = soundObject.AddComponent<AudioSource>();
        sounds.OtherSource2 = soundObject.AddComponent<AudioSource>();
        sounds.GamePlay = Clip("GamePlay");
        sounds.PauseMenu = Clip("PauseMenu");
        sounds.LevelComplete = Clip("LevelComplete");
        sounds.LevelFailed = Clip("LevelFailed");
        sounds.ButtonClick = Clip("ButtonClick");
        sounds.ObjectiveMenu = Clip("ObjectiveMenu");
        sounds.transformationSound = Clip("Transformation");
        sounds.OtherClip1 = Clip("Other1");
        // The second spare clip is the missile reload sound.
        sounds.OtherClip2 = Clip("MissileReload");
        general.timer = Make("Timer").AddComponent<Timer>();
        // The Time text created on the Gameplay panel is the text the timer writes to.
        general.timer.timerText = timerText;
        // The four locators start inactive.
        general.GreenLocatorBike = Make("GreenLocatorBike", null, 0, 0, 0, false);
        general.RedLocatorBike = Make("RedLocatorBike", null, 0, 0, 0, false);
        general.GreenLocatorEagle = Make("GreenLocatorEagle", null, 0, 0, 0, false);
        general.RedLocatorEagle = Make("RedLocatorEagle", null, 0, 0, 0, false);

        // Vehicles
        GameObject bike = Make("Bike", null, 0, 0, 0, false);
        GameObject eagle = Make("Eagle", null, 0, 0, 0, false);
        // The order is bike then eagle, and both start inactive.
        general.player_vehicles = new[] { bike, eagle };
        foreach (GameObject v in general.player_vehicles)
        {
            v.tag = "Player";
            // Each vehicle gets the Player tag, a solid sphere of radius 1 and a PlayerController.
            Sphere(v, 1f);
            v.AddComponent<PlayerController>();
        }
        GunFireScript bikeGun = Gun(bike, prefabs);
        bike.AddComponent<AudioSource>().clip = Clip("Engine");
        sounds.BikeSources = new[] { bike };
        eagle.AddComponent<Animator>();
        eagle.AddComponent<Rigidbody>().useGravity = false;
        eagle.AddComponent<PA_DroneController>();
        var limit = eagle.AddComponent<PA_DroneDistanceLimit>();
        // The teleport effect script sits on the camera, with an inactive effect child, and the
        // eagle's distance limit refers to it.
        limit.teleportScript = cam.AddComponent<PA_CameraTeleportEffect>();
        limit.teleportScript.effect = Make("TeleportEffect", cam.transform, 0, 0, 0, false);
        GunFireScript eagleGun = Gun(eagle, prefabs);
        var missiles = eagle.AddComponent<MissileFireScript>();
        // The missile launcher shares the eagle gun's muzzle, range and target transforms, so both
        // aim from the same points.
        missiles.startPosition = eagleGun.startPosition;
        missiles.MissileRange = eagleGun.GunRange;
        missiles.EagleFirstTarget = eagleGun.EagleFirstTarget;
        missiles.BikeFirstTarget = eagleGun.BikeFirstTarget;
        missiles.EmptyWorldSpaceObject = Make("MissileWaypoint").transform;
        missiles.MissileNoTarget = Make("MissileNoTarget").transform;
        // Missiles use the same force amount as guns and enemy shots, 100.
        missiles.ForceAmount = 100;
        missiles.MissilePrefab = prefabs.Find("Missile");
        transformation.BikeTransform = bike.transform;
        transformation.EagleTransform = eagle.transform;
        // isStartWithBike is true, so the bike is the starting form.
        transformation.isStartWithBike = true;

        // Gameplay controls, one set a form
        transformation.BikeControls = Controls("BikeControls", play, bikeGun, bikeGun.FireMissile, tc);
        transformation.EagleControls = Controls("EagleControls", play, eagleGun, missiles.FireMissile, tc);

        // Transformation
        GameObject animatorObject = Make("TransformationAnimator", null, 0, 0, 0, false);
        transformation.transformationAnimator = animatorObject.AddComponent<Animator>();
        animatorObject.AddComponent<TransformSignal>();
        animatorObject.AddComponent<TransformationClip>();
        // The transformation camera is an inactive child of the inactive animator object, placed
        // at (0, 2, -6).
        transformation.TransformationCamera = Make("TransformationCamera", animatorObject.transform, 0, 2, -6, false);
        transformation.EagleEffect = Make("EagleEffect", null, 0, 0, 0, false);
        transformation.BikeEffect = Make("BikeEffect", null, 0, 0, 0, false);
        transformation.BikeLauncher = Make("BikeLauncher").AddComponent<HWRWeaponSystem.WeaponLauncher>();
        transformation.BatLauncher = Make("BatLauncher").AddComponent<HWRWeaponSystem.WeaponLauncher>();
        // The chained assignment turns AutoShoot on for both launchers.
        transformation.BikeLauncher.AutoShoot = transformation.BatLauncher.AutoShoot = true;

        // Levels
        for (int i = 0; i < 10; i++) Level(i, game.view.level.transform, prefabs);

        // Traffic
        var spawner = Make("Traffic").AddComponent<SWTrafficSpawner>();
        var path = Make("Path", spawner.transform).AddComponent<PathManager>();
        // The six waypoints run along x = 15 from z = 0 to 80, cross to x = 25, and return to z =
        // 0.
        float[,] points = { { 15, 0 }, { 15, 40 }, { 15, 80 }, { 25, 80 }, { 25, 40 }, { 25, 0 } };
        for (int p = 0; p < 6; p++) Make("Waypoint" + p, path.transform, points[p, 0], 0, points[p, 1]);
        spawner.pathManagers = new[] { path };
        spawner.trafficVehicles = new[] { car };
        // The spawner uses the single car template with a count of three.
        spawner.numberOfCars = 3;
    }

    static GameObject Find(this Transform parent, string name)
    {
        // Only direct children are searched by exact name, and the first match is returned. When
        // no child matches, null is returned.
        for (int i = 0; i < parent.childCount; i++) if (parent.GetChild(i).name == name) return parent.GetChild(i).gameObject;
        return null;
    }

    static GunFireScript Gun(GameObject vehicle, Transform prefabs)
    {
        var gun = vehicle.AddComponent<GunFireScript>();
        // These points are local to the vehicle: muzzle 1.5 ahead, range marker 30 ahead, and
        // targets 5 ahead at heights 1 and 0.5.
        gun.startPosition = Make("Muzzle", vehicle.transform, 0, 0, 1.5f).transform;
        gun.GunRange = Make("GunRange", vehicle.transform, 0, 0, 30).transform;
        gun.EagleFirstTarget = Make("EagleFirstTarget", vehicle.transform, 0, 1, 5).transform;
        gun.BikeFirstTarget = Make("BikeFirstTarget", vehicle.transform, 0, 0.5f, 5).transform;
        gun.ForceAmount = 100;
        // The muzzle flash starts inactive at the muzzle position.
        gun.shotEffect = Make("MuzzleFlash", vehicle.transform, 0, 0, 1.5f, false);
        gun.prefabBullet = prefabs.Find("PlayerBullet");
        gun.Missile = prefabs.Find("Missile");
        gun.EagleBullet = prefabs.Find("EagleBullet");
        return gun;
    }

    static GameObject Controls(string name, Transform play, GunFireScript gun, Action fireMissile, TransformationController tc)
    {
        // Controls start hidden.
        GameObject controls = Ui(name, play, false);
        Button fire = Btn("Fire", controls.transform);
        // Fire works as a hold: pointer down turns firing on and pointer up turns it off. The
        // press and release commands map onto these two events.
        fire.onPointerDown.AddListener(() => gun.fireButton_State(true));
        fire.onPointerUp.AddListener(() => gun.fireButton_State(false));
        Button missileButton = Btn("Missile", controls.transform);
        var cooldown = missileButton.gameObject.AddComponent<MissileButton>();
        cooldown.WaitImage = Img("Wait", missileButton.transform);
        // The cooldown listener is added first, so the button is disabled before fireMissile runs
        // on the same click.
        missileButton.onClick.AddListener(cooldown.ButtonDisabled);
        missileButton.onClick.AddListener(fireMissile);
        Btn("Transform", controls.transform, tc.TranfrmationAction);
        return controls;
    }

    static void Level(int index, Transform levels, Transform prefabs)
    {
        // Each level starts inactive under Levels and is named Level0 to Level9.
        GameObject level = Make("Level" + index, levels, 0, 0, 0, false);
        var view = level.AddComponent<LevelView>();
        view.StartingPoint = Make("StartingPoint", level.transform).transform;
        view.Destinations = Make("Destinations", level.transform).transform;
        // Each level allows 120 seconds in total, with star deduction times of 60 and 90.
        view.TotalTime = 120;
        view.OneStarDeductionTime = 60;
        view.TwoStarDeductionTime = 90;
        view.isStartDelay = true;
        view.StartDelayTime = 0.5f;
        view.StartingEffectObjects = new[] { Make("StartEffect", level.transform, 0, 0, 0, false) };
        view.StartingEffectObjects2 = new[] { Make("StartEffect2", level.transform, 0, 0, 0, false) };
        view.ChangeBetweenObjectsTime = 0.25f;
        view.EnemyDamage = 50;
        view.MissileDamage = 100;
        view.PlayersHealth = 5;
        // Only index 4 uses a second location, and only index 1 starts without the bike.
        view.is2ndLocation = index == 4;
        view.EnemyRemainingRange = 1;
        view.LevelStartActivation = new GameObject[0];
        view.isBikeInStart = index != 1;

        GameObject bridge = Make("Bridge", level.transform, 5, 0, 30, false);
        GameObject roadblock = Make("Roadblock", level.transform, 0, 0, 25);
        Sphere(roadblock, 1f);
        Transform customPosition = Make("CustomVehiclePosition", level.transform, 0, 1, 20).transform;
        GameObject helicopter = Make("Helicopter", level.transform, 0, 10, 20, false);
        for (int c = 0; c < 2; c++)
        {
            // Checkpoint0 at z = 20 starts active. Checkpoint1 at z = 60 starts inactive.
            GameObject point = Make("Checkpoint" + c, view.Destinations, 0, 0, c == 0 ? 20 : 60, c == 0);
            var info = point.AddComponent<DestinationInfo>();
            point.AddComponent<LevelCompleteTrigger>();
            Sphere(point, 2f, true);
            // Only the first checkpoint activates the bridge, deactivates the roadblock and
            // briefly shows the helicopter. The second gets empty arrays rather than null.
            info.Activation = c == 0 ? new[] { bridge } : new GameObject[0];
            info.Deactivation = c == 0 ? new[] { roadblock } : new GameObject[0];
            info.isActivationDeactivationDelay = true;
            info.delayTime = 1f;
            info.TempActivationObjects = c == 0 ? new[] { helicopter } : new GameObject[0];
            info.CustomVehiclePosition = customPosition;
            // The first checkpoint also shows a hint, fades, and awards 100 cash with a cash box.
            if (c == 0)
            {
                info.isDisplayBox = true;
                info.MessageToDisplay = "Checkpoint reached: the enemies are ahead";
                info.HintBoxDisplayTime = 2f;
                info.isFadeOutEffect = true;
                info.FadeInOutTime = 0.5f;
                info.isTempActivation = true;
                info.ActivationDuration = 0.5f;
                info.Cash = 100;
                info.isDisplayCashBox = true;
                info.CashBoxDisplayTime = 2f;
            }
            else if (index == 3)
            {
                info.isCustomVehicle = true;
                info.CustomVehicleNumber = 1;
            }
        }

        var locator = Make("EnemyLocator", level.transform).AddComponent<EnemyLocator>();
        // Both enemy lists start empty. Only AllEnemies is filled below, with two enemies at x =
        // -3 and x = 3.
        locator.AllEnemies = new List<Transform>();
        locator.CurrentEnemies = new List<Transform>();
        locator.AimTarget = Make("AimTarget", locator.transform).transform;
        view.enemyLocator = locator;
        for (int e = 0; e < 2; e++) locator.AllEnemies.Add(Enemy("Enemy" + e, locator.transform, e == 0 ? -3 : 3, prefabs));

        // The fail trigger sits at (-20, 0, 10) with radius 3, off to the side of the route.
        GameObject fail = Make("LevelFailTrigger", level.transform, -20, 0, 10);
        fail.AddComponent<LevelFailTrigger>();
        Sphere(fail, 3f, true);
        var lighting = level.AddComponent<PA_EnviromentLighting>();
        // Each level gets its own sky material, Sky0 to Sky9, with the same brightness and fog
        // settings.
        lighting.skybox = Mat("Sky" + index);
        lighting.brightness = 1.2f;
        lighting.fog = true;
        lighting.fogColor = new Color(0.7f, 0.7f, 0.8f);
    }

    static Transform Enemy(string name, Transform locator, float x, Transform prefabs)
    {
        GameObject enemy = Make(name, locator, x, 0, 45);
        // Turning 180 degrees about y makes the enemies face back along negative z toward the
        // start.
        enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
        GameObject range = Make("Range", enemy.transform);
        range.AddComponent<EnemyTrigger>();
        // The 15-unit detection range is a trigger, so Sphere puts it on layer 2, while the enemy
        // body below is on layer 13.
        Sphere(range, 15f, true);
        enemy.tag = "Enemy";
        // Layer 13 is one of the layers in the minigun's search mask in the Drones scene.
        enemy.layer = 13;
        Sphere(enemy, 1f);
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<EnemyAI>();
        var shooting = enemy.AddComponent<EnemyShooting>();
        shooting.EnemyBullet = prefabs.Find("EnemyBullet");
        shooting.startPosition = Make("Muzzle", enemy.transform, 0, 0, 1.5f).transform;
        shooting.MissileTargetArea = Make("MissileTargetArea", enemy.transform, 0, 0.5f, 0).transform;
        shooting.ForceAmount = 100;
        shooting.shotEffect = Make("ShotEffect", enemy.transform, 0, 0, 1.5f, false);
        var health = enemy.AddComponent<EnemyHealthManager>();
        // The health bar floats 2.5 units above the enemy and turns toward the camera through
        // LookAtCam.
        health.healthBar = Make("HealthBar", enemy.transform, 0, 2.5f, 0).transform;
        health.healthBar.gameObject.AddComponent<LookAtCam>();
        health.BlastEffect = Make("BlastEffect", enemy.transform, 0, 0, 0, false);
        health.AutoAimObject = Make("AutoAim", enemy.transform, 0, 3, 0, false);
        return enemy.transform;
    }

    // ---- Drones ----

    static void Drones()
    {
        MainCamera();
        Transform canvas = Ui("Canvas", null).transform;
        var selector = Make("DroneSelector").AddComponent<PA_DroneSelector>();
        selector.outputText = Txt("DroneName", canvas);
        Transform stand = Make("Turntable").transform;
        stand.gameObject.AddComponent<PA_Turnable>();
        var glows = new List<PA_EnableEmmision>();
        // The drone builder makes a Body and an Arm child, each with its own material, and gives
        // only the Body an emission glow that joins glows. It appends four scheme materials and
        // four inactive night lights to the lists passed in.
        Func<string, List<Material>, List<GameObject>, GameObject> drone = (name, mats, lights) =>
        {
            GameObject d = Make(name, stand);
            foreach (string part in new[] { "Body", "Arm" })
            {
                GameObject p = Make(name + " [" + part + "]", d.transform);
                p.AddComponent<MeshRenderer>().material = Mat(name + part);
                if (part == "Body") { var glow = p.AddComponent<PA_EnableEmmision>(); glow.color = new Color(0, 1, 1); glows.Add(glow); }
            }
            for (int i = 0; i < 4; i++)
            {
                mats.Add(Mat(name + "Scheme" + i));
                lights.Add(Make(name + " NightLight" + i, d.transform, 0, 0, 0, false));
            }
            return d;
        };
        // The lists must exist before drone appends to them.
        selector.toadMats = new List<Material>(); selector.toadNightLights = new List<GameObject>();
        selector.beeMats = new List<Material>(); selector.beeNightLights = new List<GameObject>();
        selector.ufoMats = new List<Material>(); selector.ufoNightLights = new List<GameObject>();
        selector.toadDrone = drone("Toad", selector.toadMats, selector.toadNightLights);
        selector.beeDrone = drone("BumbleBee", selector.beeMats, selector.beeNightLights);
        selector.ufoDrone = drone("UFO", selector.ufoMats, selector.ufoNightLights);
        // The UFO alone gets an extra propeller child with its own material.
        Make("UFO [Propeller] (2)", selector.ufoDrone.transform).AddComponent<MeshRenderer>().material = Mat("UFORotor");

        Btn("NextDrone", canvas, () => selector.CycleDroneIndex("+"));
        Btn("PrevDrone", canvas, () => selector.CycleDroneIndex("-"));
        Btn("NextColour", canvas, () => selector.CycleMatIndex("+"));
        Btn("PrevColour", canvas, () => selector.CycleMatIndex("-"));
        // Each lights button runs two listeners in order: the selector's UpdateLights first, then
        // every collected glow.
        Btn("LightsOn", canvas, () => selector.UpdateLights(true), () => glows.ForEach(g => g.EnableEmission(true)));
        Btn("LightsOff", canvas, () => selector.UpdateLights(false), () => glows.ForEach(g => g.EnableEmission(false)));
        var scenes = Make("SceneManager").AddComponent<PA_SceneManager>();
        // The Menu button returns to MainMenu through PA_SceneManager.
        Btn("Menu", canvas, () => scenes.LoadLevel("MainMenu"));
        var lighting = Make("Lighting").AddComponent<PA_EnviromentLighting>();
        lighting.skybox = Mat("DemoSky");
        lighting.brightness = 1.5f;
        lighting.fog = true;
        lighting.fogColor = new Color(0.5f, 0.6f, 0.7f);

        // Minigun turret facing the Dummy
        Transform robot = Make("Robot").transform;
        GameObject gunObject = Make("MiniGun", robot);
        Make("Muzzle", gunObject.transform, 0, 0, 30);
        var gun = gunObject.AddComponent<MiniGunScript>();
        gun.miniGun_FrontSideRotator = Make("BarrelRotator", gunObject.transform, 0, 0, 1);
        Make("Barrel", gun.miniGun_FrontSideRotator.transform).AddComponent<MeshRenderer>().material = Mat("Barrel");
        gun.emptyShellSpawn_location = Make("ShellSpawn", gunObject.transform, 0.5f, 0, 0);
        gun.emptyShellSpawn_locationForGun2 = Make("ShellSpawn2", gunObject.transform, -0.5f, 0, 0);
        // The minigun templates sit under a separate inactive Prefabs root belonging to this
        // scene.
        Transform minigunPrefabs = Make("Prefabs", null, 0, 0, 0, false).transform;
        gun.emptyshells = Make("Shell", minigunPrefabs);
        // Each empty shell template carries a DecalDestroyer with a lifetime of 2.
        gun.emptyshells.AddComponent<DecalDestroyer>().lifeTime = 2f;
        gun.fireParticle = Make("Impact", minigunPrefabs);
        GameObject tracer = Make("Tracer", gunObject.transform);
        tracer.AddComponent<ParticleSystem>();
        gun.bulletTracer = tracer;
        gun.barrelRotationSpeed = 500;
        gun.startPosition = gunObject.transform;
        gun.greenCrossHair = Img("GreenCrossHair", canvas, false).gameObject;
        gun.redCrossHair = Img("RedCrossHair", canvas, false).gameObject;
        gun.gunOne = true;
        gun.ParentTransform = robot;
        gun.radius = 40;
        gun.robotObject = robot;
        // The mask sets bits 0 and 13, that is 1 + 8192 = 8193, covering the Default layer and
        // layer 13.
        gun.searchLayer = (1 << 0) | (1 << 13);
        // The Dummy is tagged Enemy on layer 13, at (10, 0, 20), about 22.4 units from the robot
        // at the origin. The Wall stays on the Default layer.
        GameObject dummy = Make("Dummy", null, 10, 0, 20);
        dummy.tag = "Enemy";
        dummy.layer = 13;
        Sphere(dummy, 1f);
        Make("DummyAim", dummy.transform, 0, 1, 0);
        Sphere(Make("Wall", null, -10, 0, 10), 1f);
        Button fire = Btn("MiniGun", canvas);
        // The minigun fires while held, using the same pointer down and up pattern as the vehicle
        // fire buttons.
        fire.onPointerDown.AddListener(() => gun.fireButton_State(true));
        fire.onPointerUp.AddListener(() => gun.fireButton_State(false));
        Btn("AutoAim", canvas, gun.AutoAimPressed);
    }
}
