/*
 * Each fact plays the example game through the Play base class's helpers. Do runs text commands
 * such as clicks, waits, slider moves, button presses, scene loads and mouse or axis input, and
 * returns what was printed while they ran. Tests then check panels, the scene name, PlayerPrefs,
 * component fields and that printed text. Game.model and Game.controller give direct access to
 * game state where clicking alone cannot reach it. Several tests run two levels in a row by going
 * Home from the pause menu and calling StartLevel again, so the second half starts from whatever
 * the first half left in static state such as PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of ../shared/jobs.md, played as a person would through example/.
/// </summary>
public class JobTests : Play
{
    [Fact]
    public void Job01_MenuNavigation()
    {
        Do("click Settings");
        Assert.True(Panel("Settings") && !Panel("Menu"));
        Do("click Cross");
        Assert.True(Panel("Menu") && !Panel("Settings"));
        // The exit panel's icons are read only after a 0.1 s wait.
        Do("click Exit", "wait 0.1");
        Image icon = Get<Image>("Icon0");
        Assert.True(Panel("Exit"));
        Assert.StartsWith("GameIcon", icon.sprite.name);
        Do("click No");
        Assert.True(Panel("Menu") && !Panel("Exit"));
        // Records the three icon sprite names, then checks that they are still the same after
        // three seconds with the exit panel closed.
        string[] before = Enumerable.Range(0, 3).Select(i => Get<Image>("Icon" + i).sprite.name).ToArray();
        Do("wait 3");
        Assert.Equal(before, Enumerable.Range(0, 3).Select(i => Get<Image>("Icon" + i).sprite.name).ToArray());
        // Application.Quit prints Quit and sets quitRequested, and the process carries on, so the
        // test can keep clicking afterwards.
        Assert.Contains("Quit", Do("click Exit", "click Yes"));
        Assert.True(Application.quitRequested);
        Do("click No", "click Play");
        Assert.Equal("LevelSelection", Scene);
    }

    [Fact]
    public void Job02_MenuAudio()
    {
        AudioSource music = Obj("Main Camera").GetComponent<AudioSource>(), sound = Obj("MainMenu").GetComponent<AudioSource>();
        // Both sources start at half volume before any volume has been saved.
        Assert.Equal(0.5f, music.volume);
        Assert.Equal(0.5f, sound.volume);
        // Moving the sliders saves MusicVolume and SoundVolume and sets the StartMusicVolume and
        // StartSoundVolume flags to 1.
        Do("click Settings", "slide Music 0.2", "slide Sound 0.7");
        Assert.Equal(1, PlayerPrefs.GetInt("StartMusicVolume"));
        Assert.Equal(1, PlayerPrefs.GetInt("StartSoundVolume"));
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("MusicVolume"));
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(0.7f, sound.volume);
        // Reloading the menu checks that the saved values come back into the Music slider and into
        // both sources.
        Do("scene MainMenu");
        Assert.Equal(0.2f, Get<Slider>("Music").value);
        Assert.Equal(0.2f, Obj("Main Camera").GetComponent<AudioSource>().volume);
        Assert.Equal(0.7f, Obj("MainMenu").GetComponent<AudioSource>().volume);
        // Sounds and then Music set SoundSystem to 1 and mute both sources; the reload after that
        // checks that the mute lasts.
        Do("click Settings", "click Sounds", "click Music");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundSystem"));
        Assert.True(Obj("MainMenu").GetComponent<AudioSource>().mute);
        Assert.True(Obj("Main Camera").GetComponent<AudioSource>().mute);
        Do("scene MainMenu");
        Assert.True(Obj("MainMenu").GetComponent<AudioSource>().mute && Obj("Main Camera").GetComponent<AudioSource>().mute);
        // Clicking Sounds again sets SoundSystem back to 0, and only the menu source is checked
        // for unmuting.
        Do("click Settings", "click Sounds");
        Assert.Equal(0, PlayerPrefs.GetInt("SoundSystem"));
        Assert.False(Obj("MainMenu").GetComponent<AudioSource>().mute);
    }

    [Fact]
    public void Job03_SteeringChoice()
    {
        // Tilt stores Steer = 1 and swaps the two button sprites to TiltPressed and
        // SteeringNormal.
        Do("click Settings", "click Tilt");
        Assert.Equal(1, PlayerPrefs.GetInt("Steer"));
        Assert.Equal("TiltPressed", Get<Image>("Tilt").sprite.name);
        Assert.Equal("SteeringNormal", Get<Image>("Steering").sprite.name);
        // After Buttons is clicked, the level opens with GamePlayTilt active rather than
        // GamePlaySteering.
        Do("click Steering");
        Assert.Equal(0, PlayerPrefs.GetInt("Steer"));
        Do("click Buttons", "click Cross");
        StartLevel(0);
        Assert.True(Obj("GamePlayTilt").activeSelf && !Obj("GamePlaySteering").activeSelf);
        // The pause panel offers the same choice, and Steering there switches the live layout at
        // once.
        Do("click Pause", "click Steering");
        Assert.Equal(0, PlayerPrefs.GetInt("Steer"));
        Assert.True(Obj("GamePlaySteering").activeSelf && !Obj("GamePlayTilt").activeSelf);
        Assert.Equal("SteeringPressed", Get<Image>("Steering").sprite.name);
    }

    [Fact]
    public void Job04_LinksAndAds()
    {
        // started holds what was printed while the first scene came up, which includes the first
        // interstitial and banner calls.
        Assert.Contains("ConsoliAds ShowInterstitial 0", started);
        Assert.Contains("ConsoliAds ShowBanner 0", started);
        Assert.Contains("OpenURL " + ConsoliAds.Instance.rateUsURL, Do("click RateUs"));
        Assert.Contains("OpenURL " + ConsoliAds.Instance.moreFunURL, Do("click MoreApp"));
        // This link is checked against a fixed store address written in the test, not against a
        // field.
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.uphill", Do("click Game2"));
        // The number after ShowInterstitial goes from 0 at start to 2 on Play, 3 after the short
        // wait that leaves Loading, and 4 on the first pause.
        Assert.Contains("ConsoliAds ShowInterstitial 2", Do("click Play"));
        Assert.Contains("ConsoliAds HideBanner", Do("click Select"));
        Assert.Contains("ConsoliAds ShowInterstitial 3", Do("wait 0.1"));
        Assert.Contains("ConsoliAds ShowInterstitial 4", Do("click Ok", "wait 1", "click Pause"));
        // With Level and levelSelected both at 9, completing the level offers RateUs; after level
        // 0 no rate dialogue appears (see the level-complete test).
        PlayerPrefs.SetInt("Level", 9);
        LevelSelection.levelSelected = 9;
        Do("scene GamePlay", "click Ok", "wait 1");
        // LevelComplete is called directly instead of playing the level through, and the 1.1 s
        // wait comes before the RateUs click.
        Game.controller.general.LevelComplete();
        Do("wait 1.1");
        Assert.Contains("OpenURL " + ConsoliAds.Instance.rateUsURL, Do("click RateUs"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
    }

    [Fact]
    public void Job05_LevelSelection()
    {
        // Progress is set to Level 2, with three stars and 135 s on level 0 and one star on level
        // 1.
        PlayerPrefs.SetInt("Level", 2);
        PlayerPrefs.SetInt("Star0", 3);
        PlayerPrefs.SetInt("Time0", 135);
        PlayerPrefs.SetInt("Star1", 1);
        Do("click Play");
        Transform levels = Obj("AllLevels").transform;
        // Child 0 of each level button is its padlock: with Level = 2, levels 0 to 3 have theirs
        // hidden and levels 4 to 9 show them.
        bool[] padlocks = Enumerable.Range(0, 10).Select(i => levels.GetChild(i).GetChild(0).gameObject.activeSelf).ToArray();
        Assert.Equal(new[] { false, false, false, false, true, true, true, true, true, true }, padlocks);
        Assert.True(Shown("Video3") && !Shown("Video2") && !Shown("Video4"));
        Assert.True(Shown("3Medals") && Obj("Medals1").transform.GetChild(1).gameObject.activeSelf);
        // 135 s is shown as minutes and seconds padded to two digits: 2 min 15 s gives 02:15.
        Assert.Equal("02:15", TextOf("Time0"));
        Assert.Equal("LevelPressed2", Get<Image>("Level2").sprite.name);
        // Level 2 starts pressed and has no saved time, so it shows 00:00; pressing Level0 then
        // shows its 02:15.
        Assert.Equal("00:00", TextOf("CurrentLevelBestTime"));
        var content = (RectTransform)Obj("Content").transform;
        // The scroll content's horizontal offsets are -300 and 2800 while level 2 is selected.
        Assert.Equal((-300f, 2800f), (content.offsetMin.x, content.offsetMax.x));
        Do("click Level0");
        Assert.Equal("LevelPressed0", Get<Image>("Level0").sprite.name);
        Assert.Equal("02:15", TextOf("CurrentLevelBestTime"));
        Do("click Select");
        Assert.Equal(0, LevelSelection.levelSelected);
        Assert.Equal("Loading", Scene);
        // Back from level selection returns to the main menu.
        Do("scene LevelSelection", "click Back");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Job06_VideoUnlock()
    {
        Do("click Play");
        // Video1 plays a rewarded video and raises Level from 0 to 1, which hides Level1's padlock
        // and moves the video offer to Video2.
        string printed = Do("click Video1");
        Assert.Contains("ConsoliAds ShowRewardedVideo 2", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.False(Obj("Level1").transform.GetChild(0).gameObject.activeSelf);
        Assert.True(Shown("Video2") && !Shown("Video1"));
        Do("click Video2");
        Assert.Equal(2, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void Job07_Loading()
    {
        Do("click Play");
        Assert.Contains("ConsoliAds HideBanner", Do("click Select"));
        Assert.Equal("Loading", Scene);
        Image bar = Get<Image>("LoadingBar");
        // Right after Select, the loading bar has only just started to fill, between 0.1% and 1%.
        Assert.InRange(bar.fillAmount, 0.001f, 0.01f);
        // After 0.05 s the GamePlay scene has loaded.
        Do("wait 0.05");
        Assert.Equal("GamePlay", Scene);
    }

    [Fact]
    public void Job08_LevelStart()
    {
        // With ok: false the objective panel stays up and the game is paused at timeScale 0.
        StartLevel(0, ok: false);
        Assert.True(Panel("Objective") && !Panel("Gameplay"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Level 1: pass both checkpoints and destroy the enemies", TextOf("ObjectiveText"));
        Do("click Ok");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Panel("Transition") && Shown("StartEffect"));
        // The start transition and its effect are gone within 0.6 s.
        Do("wait 0.6");
        Assert.True(Panel("Gameplay") && !Panel("Transition") && !Shown("StartEffect"));
        Assert.True(Shown("Bike") && !Shown("Eagle"));
        // The bike starts at the origin, checked to three decimals.
        Assert.Equal(0f, Obj("Bike").transform.position.magnitude, 3);
        // Level index 0 activates only the Level0 layout, and the objective text calls it Level 1.
        Assert.Equal(new[] { true, false, false }, new[] { "Level0", "Level1", "Level9" }.Select(Shown).ToArray());
        Assert.True(Shown("Checkpoint0") && All("Checkpoint1").All(c => !c.activeInHierarchy));
        // Level index 0 has two enemies, and none are killed yet.
        Assert.Equal("2", TextOf("AllEnemies"));
        Assert.Equal("0", TextOf("EnemiesKilled"));
    }

    [Fact]
    public void Job09_PauseMenu()
    {
        StartLevel(0);
        Do("click Pause");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Panel("Pause") && !Panel("Gameplay"));
        // Pausing switches the panel clip to PauseMenu.
        Assert.Equal("PauseMenu", Game.model.sounds.PanelsSource.clip.name);
        Do("click Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Panel("Gameplay"));
        // Restart returns to the objective panel, so Ok and a 1 s wait are needed before the level
        // is won.
        Do("click Pause", "click Restart");
        Assert.True(Panel("Objective"));
        Do("click Ok", "wait 1");
        // Win completes the level; Next then selects index 1 and reloads GamePlay with the Level1
        // layout.
        Win();
        Assert.True(Panel("Complete"));
        Do("click Next", "wait 0.1");
        Assert.Equal(1, LevelSelection.levelSelected);
        Assert.True(Scene == "GamePlay" && Shown("Level1"));
        Do("click Ok", "wait 1", "click Pause", "click Home");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Job10_Checkpoints()
    {
        StartLevel(0);
        // Driving 18 units reaches the first checkpoint, which shows the hint and cash boxes, the
        // fade, the transition and the helicopter, and 100 cash.
        Do(Drive(18));
        Assert.True(Obj("HintBox").activeSelf && Obj("CashBox").activeSelf && Panel("Fade") && Panel("Transition") && Shown("Helicopter"));
        Assert.Equal("Checkpoint reached: the enemies are ahead", TextOf("Hint"));
        Assert.Equal("100", TextOf("Cash"));
        Assert.Equal("100", TextOf("CashBoxText"));
        // Checkpoint0 gives way to Checkpoint1, and the roadblock stays until the transition ends.
        Assert.True(Shown("Checkpoint1") && !Shown("Checkpoint0") && !Shown("Bridge") && Shown("Roadblock"));
        // After 1.1 s the bridge replaces the roadblock, and the fade and the helicopter are gone.
        Do("wait 1.1");
        Assert.True(Shown("Bridge") && !Shown("Roadblock") && !Panel("Fade") && !Shown("Helicopter"));
        Assert.True(Panel("Gameplay") && Shown("HintBox"));
        // One more second hides both boxes, and currentDestination has moved to 1.
        Do("wait 1");
        Assert.False(Shown("HintBox") || Shown("CashBox"));
        Assert.Equal(1, Game.model.level.CurrentLevelInfo.currentDestination);

        Do("click Pause", "click Home");
        // Level index 3 starts on the bike; at its 18-unit checkpoint the eagle takes over near z
        // 20 to 21.5, and the drone camera follows 1.1 s later.
        StartLevel(3);
        Assert.True(Shown("Bike") && !Shown("Eagle") && !Shown("Checkpoint1"));
        Do(Drive(18));
        Assert.True(Shown("Checkpoint1") && Shown("Eagle") && !Shown("Bike"));
        Assert.InRange(Obj("Eagle").transform.position.z, 20f, 21.5f);
        Do("wait 1.1");
        Assert.True(Shown("EagleControls") && Camera.main.GetComponent<PA_DroneCamera>().enabled);
    }

    [Fact]
    public void Job11_LevelComplete()
    {
        StartLevel(0);
        Win();
        Assert.True(Panel("Complete"));
        // The saved time for level 0 is between 10 and 20 s; it earns three stars, unlocks Level 1
        // and banks 100 cash.
        Assert.InRange(PlayerPrefs.GetInt("Time0"), 10, 20);
        Assert.Equal(3, PlayerPrefs.GetInt("Star0"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("100", TextOf("EarnedCashComplete"));
        Assert.Equal("100", TextOf("TotalCashComplete"));
        Assert.Equal("Mission complete", TextOf("LevelCompleteText"));
        Assert.Equal("LevelComplete", Game.model.sounds.LevelsSource.clip.name);
        // After completion the bike launcher stops shooting on its own, while the bat launcher
        // keeps auto shooting on.
        Assert.False(Game.model.transformation.BikeLauncher.AutoShoot);
        Assert.True(Game.model.transformation.BatLauncher.AutoShoot);
        Assert.False(Shown("RateUsDialogue"));
    }

    [Fact]
    public void Job12_TimerAndTimeUp()
    {
        StartLevel(0);
        // The clock shows 01:58 by the time StartLevel returns.
        Assert.Equal("01:58", TextOf("Time"));
        // The waits add up to 58.5 s (3 medals), 59.5 s (2 medals), 89.5 s (1 medal) and 119.5 s
        // (time up, paused at 00:00).
        Do("wait 58.5");
        Assert.Equal(3, Game.model.general.timer.currentMedals);
        Do("wait 1");
        Assert.Equal(2, Game.model.general.timer.currentMedals);
        Do("wait 30");
        Assert.Equal(1, Game.model.general.timer.currentMedals);
        Do("wait 30");
        Assert.True(Panel("TimeUp") && Panel("RewardVideo") && Shown("ForTimeUpReward") && !Shown("ForGameOverReward"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("00:00", TextOf("Time"));
        // Watching the reward video resumes play with the clock at 01:59.
        Do("click WatchVideo");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Panel("Gameplay") && !Panel("RewardVideo"));
        Assert.Equal("01:59", TextOf("Time"));
    }

    [Fact]
    public void Job13_GameOverAndRevive()
    {
        StartLevel(0);
        // After driving 32 units, Until waits for the Health slider to reach 5, and then the bike
        // effect, the transition and the failed clip are checked.
        Do(Drive(32));
        Slider health = Get<Slider>("Health");
        Until(() => health.value == 5f);
        Assert.Equal(5f, health.value);
        Assert.True(Shown("BikeEffect") && Panel("Transition"));
        Assert.Equal("LevelFailed", Game.model.sounds.LevelsSource.clip.name);
        Do("wait 1.1");
        Assert.True(Panel("GameOver") && Shown("ForGameOverReward") && !Shown("ForTimeUpReward"));
        Assert.Equal("Mission failed", TextOf("LevelFailedText"));
        Assert.Equal(0, Time.timeScale);
        // The revive video sets health to 0 and brings the sound back: camera music plays,
        // OtherSource1 is unmuted and the failed clip stops.
        Do("click WatchVideo");
        Assert.Equal(0f, health.value);
        Assert.True(Panel("Gameplay") && !Shown("BikeEffect"));
        Assert.False(Game.model.general.isGameOver);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Game.model.sounds.CameraSource.isPlaying && !Game.model.sounds.OtherSource1.mute && !Game.model.sounds.LevelsSource.isPlaying);

        Do("click Pause", "click Home");
        // Level index 1 starts on the eagle; after a revive there, driving back 12 units leaves
        // its height unchanged to three decimals.
        StartLevel(1);
        Do(Drive(32));
        Until(() => Panel("GameOver"));
        Do("click WatchVideo");
        float y = Obj("Eagle").transform.position.y;
        Do(Drive(-12));
        Assert.Equal(y, Obj("Eagle").transform.position.y, 3);
    }

    [Fact]
    public void Job14_Transformation()
    {
        StartLevel(0);
        // Transform is pressed 5 units down the road, so the transformation animator is placed at
        // z 5.
        Do(Drive(5));
        Do("click Transform");
        Assert.False(Shown("Bike"));
        Assert.True(Shown("TransformationAnimator") && Shown("TransformationCamera"));
        Assert.Equal(5f, Obj("TransformationAnimator").transform.position.z, 3);
        Assert.Same(Game.model.sounds.transformationSound, Game.model.sounds.TransformationSource.lastOneShot);
        // Within one second the printed text holds the signal naming the change from Bike to
        // Eagle.
        Assert.Contains("Signal from Bike to Eagle", Do("wait 1"));
        Vector3 eagle = Obj("Eagle").transform.position;
        Assert.True(Shown("Eagle") && !Shown("Bike") && !Shown("TransformationAnimator"));
        // The bike stood at (0, 0, 5), and the eagle appears 3 units above it at (0, 3, 5).
        Assert.Equal((0f, 3f, 5f), ((float)Math.Round(eagle.x, 3), (float)Math.Round(eagle.y, 3), (float)Math.Round(eagle.z, 3)));
        Assert.True(Shown("EagleControls") && !Shown("BikeControls"));
        Assert.True(Obj("Main Camera").GetComponent<PA_DroneCamera>().enabled && !Obj("Main Camera").GetComponent<BikeCamera>().enabled);
        // The enemy locator's green locator is switched to the eagle's.
        Assert.Same(Game.model.general.GreenLocatorEagle, Game.model.level.CurrentLevelInfo.enemyLocator.GreenLocator);
        Assert.Contains("Signal from Eagle to Bike", Do("click Transform", "wait 1"));
        Assert.True(Shown("Bike") && Shown("BikeControls") && !Shown("Eagle"));
        Assert.False(Obj("TransformationCamera").activeSelf);
    }

    [Fact]
    public void Job15_PlayerGuns()
    {
        StartLevel(0);
        // Pressing Fire spawns one bullet at once and shows the muzzle flash.
        Do("press Fire");
        Assert.Single(All("PlayerBullet(Clone)"));
        Assert.True(Shown("MuzzleFlash"));
        // Bullets still alive plus printed lines starting with Not an Enemy Roadblock must add up
        // to 3 shots over 1.1 s of holding Fire.
        string printed = Do("wait 1.1", "release Fire");
        Assert.Equal(3, All("PlayerBullet(Clone)").Count() + printed.Split('\n').Count(l => l.StartsWith("Not an Enemy Roadblock")));
        Assert.True(Shown("RedLocatorBike") && !Shown("GreenLocatorBike"));
        Do("click Missile");
        // With no enemy targeted, the missile aims at the bike's GunRange child.
        Assert.Same(Child(Obj("Bike"), "GunRange"), Get<DestroyMissile>("Missile(Clone)").target);
        Assert.False(Get<Button>("Missile").interactable);
        // While disabled, a click prints No active button; the button is still off at 4.8 s and
        // back on by 5.1 s.
        Assert.Contains("No active button", Do("click Missile"));
        Do("wait 4.8");
        Assert.False(Get<Button>("Missile").interactable);
        Do("wait 0.3");
        Assert.True(Get<Button>("Missile").interactable);

        Do("click Pause", "click Home");
        StartLevel(1);
        // In level index 1, after 30 units an enemy is targeted: the locator turns green, and the
        // eagle bullets and missile aim at it.
        Do(Drive(30));
        Transform enemy = Game.model.level.CurrentLevelInfo.CurrentEnemyTarget;
        Assert.NotNull(enemy);
        Do("press Fire");
        Assert.True(Shown("GreenLocatorBike") && !Shown("RedLocatorBike"));
        Assert.Same(enemy, Get<DestroyEagleBullets>("EagleBullet(Clone)").target);
        Do("click Missile");
        Assert.Same(enemy.GetComponent<EnemyShooting>().MissileTargetArea, Get<MissileFireScript>("Eagle").target);
        // MissileWaypoint sits on the eagle's EagleFirstTarget child, checked to three decimals.
        Vector3 waypoint = Obj("MissileWaypoint").transform.position, first = Child(Obj("Eagle"), "EagleFirstTarget").position;
        Assert.Equal(0f, Vector3.Distance(waypoint, first), 3);
    }

    [Fact]
    public void Job16_Hits()
    {
        StartLevel(0);
        // Following the movement test's signs, this ends at about (-3, 0, 20) facing +z, in line
        // with Enemy0.
        Do(Drive(20)); Do(Turn(-90)); Do(Drive(3)); Do(Turn(90));
        Transform bar = Child(Obj("Enemy0"), "HealthBar");
        // One bullet hit takes the health bar from 1 to 0.75 and leaves one spark; the missile
        // then takes it to 0.25, twice a bullet's share.
        Do("press Fire", "release Fire", "wait 0.7");
        Assert.Equal(0.75f, bar.localScale.x, 3);
        Assert.Single(All("Spark(Clone)"));
        Do("click Missile", "wait 1");
        Assert.Equal(0.25f, bar.localScale.x, 3);
        Assert.Single(All("Blast(Clone)"));
        // The blast is parented to the enemy, and the spark has gone by then.
        Assert.Same(Obj("Enemy0").transform, Obj("Blast(Clone)").transform.parent);
        Assert.Empty(All("Spark(Clone)"));

        // After 5 s the bike is placed 4 units ahead of a car and turned to face it before firing
        // the missile.
        Do("wait 5");
        GameObject car = Obj("Car(Clone)");
        Transform bike = Obj("Bike").transform;
        bike.position = car.transform.position + car.transform.rotation * new Vector3(0, 0, 4);
        bike.rotation = car.transform.rotation * Quaternion.Euler(0, 180, 0);
        Do("click Missile", "wait 1");
        // The hit car loses its splineMove, becomes non-kinematic and is set to destroy itself;
        // car == null uses Unity's destroyed-object equality.
        Assert.Null(car.GetComponent<SWS.splineMove>());
        Assert.False(car.GetComponent<Rigidbody>().isKinematic);
        Assert.True(car.GetComponent<DestroyGameObject>().enabled);
        Do("wait 3.2");
        Assert.True(car == null);
    }

    [Fact]
    public void Job17_Enemies()
    {
        StartLevel(0);
        // At 31 units both enemies are listed: the first is the target with AutoAim shown,
        // Enemy0's agent stops and both show ShotEffect.
        Do(Drive(31));
        EnemyLocator locator = Game.model.level.CurrentLevelInfo.enemyLocator;
        Assert.Equal(2, locator.CurrentEnemies.Count);
        Assert.Same(locator.CurrentEnemies[0], Game.model.level.CurrentLevelInfo.CurrentEnemyTarget);
        Assert.True(Child(locator.CurrentEnemies[0].gameObject, "AutoAim").gameObject.activeSelf);
        Assert.False(Child(locator.CurrentEnemies[1].gameObject, "AutoAim").gameObject.activeSelf);
        Assert.True(Obj("Enemy0").GetComponent<EnemyShooting>().ifinRange);
        Assert.True(Obj("Enemy0").GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped);
        Assert.True(Child(Obj("Enemy0"), "ShotEffect").gameObject.activeSelf && Child(Obj("Enemy1"), "ShotEffect").gameObject.activeSelf);
        // Backing off 16 units clears the list and the target; a second later Enemy0 is out of
        // range and its z has dropped by more than 2.
        Do(Drive(-16));
        Assert.Empty(locator.CurrentEnemies);
        Assert.Null(Game.model.level.CurrentLevelInfo.CurrentEnemyTarget);
        float z = Obj("Enemy0").transform.position.z;
        Do("wait 1");
        Assert.False(Obj("Enemy0").GetComponent<EnemyShooting>().ifinRange);
        Assert.True(Obj("Enemy0").transform.position.z < z - 2);

        Do("click Pause", "click Home");
        StartLevel(0);
        Do(Drive(31));
        EnemyHealthManager dead = Obj("Enemy0").GetComponent<EnemyHealthManager>();
        // Two missile-damage calls, each worth half the bar as in the hits test, kill Enemy0; it
        // then stays at z 45 and is left out of the list.
        dead.EnemyHealthBarMissile(); dead.EnemyHealthBarMissile();
        Do(Drive(-3)); Do("wait 0.5");
        Assert.Equal(45f, dead.transform.position.z, 3);
        Do(Drive(3));
        Assert.Equal(new[] { Obj("Enemy1").transform }, Game.model.level.CurrentLevelInfo.enemyLocator.CurrentEnemies);
        Assert.False(dead.GetComponent<EnemyShooting>().ifinRange);
    }

    [Fact]
    public void Job18_Traffic()
    {
        StartLevel(0);
        var cars = All("Car(Clone)").ToList();
        // Three cars spawn, each from a different spline start point.
        Assert.Equal(3, cars.Count);
        Assert.Equal(3, cars.Select(c => c.GetComponent<SWS.splineMove>().startPoint).Distinct().Count());
        GameObject car = cars[0];
        Vector3 before = car.transform.position;
        Do("wait 0.5");
        Assert.True(Vector3.Distance(before, car.transform.position) > 2);
        // A bike 3 units ahead of a car stops it to three decimals for a second, and the car moves
        // more than 1 unit within 0.5 s once the bike is moved away.
        Obj("Bike").transform.position = car.transform.position + car.transform.rotation * new Vector3(0, 0, 3);
        Do("wait 0.1");
        before = car.transform.position;
        Do("wait 1");
        Assert.Equal(0f, Vector3.Distance(before, car.transform.position), 3);
        Obj("Bike").transform.position = new Vector3(-10, 0, 0);
        Do("wait 0.5");
        Assert.True(Vector3.Distance(before, car.transform.position) > 1);

        // A copy of Traffic with numberOfCars set to 8 adds 6 cars within 0.02 s, each from a
        // different start point.
        SWTrafficSpawner more = UnityEngine.Object.Instantiate(Obj("Traffic")).GetComponent<SWTrafficSpawner>();
        more.numberOfCars = 8;
        Do("wait 0.02");
        var added = All("Car(Clone)").Except(cars).ToList();
        Assert.Equal(6, added.Count);
        Assert.Equal(6, added.Select(c => c.GetComponent<SWS.splineMove>().startPoint).Distinct().Count());
    }

    [Fact]
    public void Job19_GameplaySound()
    {
        // While the objective panel is up, the panel source plays ObjectiveMenu, the camera music
        // is off and the bike source is muted.
        StartLevel(0, ok: false);
        SoundModel sounds = Game.model.sounds;
        Assert.True(sounds.PanelsSource.isPlaying && sounds.PanelsSource.clip.name == "ObjectiveMenu");
        Assert.False(sounds.CameraSource.isPlaying);
        Assert.True(Obj("Bike").GetComponent<AudioSource>().mute);
        Do("click Ok");
        Assert.True(sounds.CameraSource.isPlaying && sounds.CameraSource.clip.name == "GamePlay");
        Assert.False(sounds.PanelsSource.isPlaying);
        Assert.False(Obj("Bike").GetComponent<AudioSource>().mute);
        // Sound 0.3 gives the bike 0.3 and the transformation source 0.6; Music 0.4 goes to both
        // the camera and panel sources.
        Do("wait 1", "click Pause", "slide Sound 0.3", "slide Music 0.4");
        Assert.Equal("PauseMenu", sounds.PanelsSource.clip.name);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundVolume"));
        Assert.Equal(0.6f, sounds.TransformationSource.volume);
        Assert.Equal(0.3f, Obj("Bike").GetComponent<AudioSource>().volume);
        Assert.Equal(0.4f, sounds.CameraSource.volume);
        Assert.Equal(0.4f, sounds.PanelsSource.volume);
        Do("click Resume");
        Do(Drive(20)); Do(Turn(-90)); Do(Drive(3)); Do(Turn(90));
        Do("press Fire", "release Fire", "wait 0.6");
        // A spark spawned later picks up the saved sound volume of 0.3.
        Assert.Equal(0.3f, Obj("Spark(Clone)").GetComponent<AudioSource>().volume);
    }

    [Fact]
    public void Job20_Movement()
    {
        StartLevel(0);
        // Turn(90) gives a yaw of 90 degrees, and Drive(5) then moves the bike 5 units along +x.
        Do(Turn(90));
        Assert.Equal(90f, Obj("Bike").transform.rotation.eulerAngles.y, 2);
        Do(Drive(5));
        Assert.Equal(5f, Obj("Bike").transform.position.x, 2);

        Do("click Pause", "click Home");
        StartLevel(1);
        // The eagle reaches z -99, yet driving 2 more units back leaves its z between -1.5 and 0,
        // not near -101.
        Do(Drive(-99));
        Assert.Equal(-99f, Obj("Eagle").transform.position.z, 2);
        Do(Drive(-2));
        Assert.InRange(Obj("Eagle").transform.position.z, -1.5f, 0f);
    }

    [Fact]
    public void Job21_DroneDemo()
    {
        Do("scene Drones");
        // The demo opens on Toad; the first NextDrone shows BumbleBee, and the second is followed
        // by the UFO and Toad colour checks.
        Assert.Equal("Toad", TextOf("DroneName"));
        Do("click NextDrone");
        Assert.Equal("BumbleBee", TextOf("DroneName"));
        Assert.True(Shown("BumbleBee") && !Shown("Toad") && !Shown("UFO"));
        Do("click NextDrone", "click NextColour");
        PA_DroneSelector selector = Get<PA_DroneSelector>("DroneSelector");
        Assert.Same(selector.ufoMats[1], Get<MeshRenderer>("UFO [Body]").material);
        Assert.Same(selector.toadMats[1], Get<MeshRenderer>("Toad [Arm]").material);
        Color tint = Get<MeshRenderer>("UFO [Propeller] (2)").material.GetColor("_TintColor");
        Assert.Equal((0f, 1f, 1f, 0.2f), (tint.r, tint.g, tint.b, tint.a));
        // LightsOn turns on only the second UFO night light and makes the body emission green;
        // LightsOff turns all of them off and clears the green.
        Do("click LightsOn");
        Assert.Equal(new[] { false, true, false, false }, selector.ufoNightLights.Select(l => l.activeSelf).ToArray());
        Assert.Equal(0f, Get<MeshRenderer>("UFO [Body]").sharedMaterial.GetColor("_EmissionColor").r);
        Assert.Equal(1f, Get<MeshRenderer>("UFO [Body]").sharedMaterial.GetColor("_EmissionColor").g);
        Do("click LightsOff");
        Assert.All(selector.ufoNightLights, l => Assert.False(l.activeSelf));
        Assert.Equal(0f, Get<MeshRenderer>("UFO [Body]").sharedMaterial.GetColor("_EmissionColor").g);
        // Mouse button 1 is held with Mouse X at 1 for 0.5 s, then released for 0.5 s, leaving the
        // turntable at yaw 210.
        Do("mouse 1", "axis Mouse X 1", "wait 0.5", "mouse 0", "wait 0.5");
        Assert.Equal(210f, Obj("Turntable").transform.rotation.eulerAngles.y, 1);
        Assert.True(RenderSettings.fog);
        Assert.Equal("DemoSky", RenderSettings.skybox.name);
        Do("click Menu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void Job22_Minigun()
    {
        Do("scene Drones", "click AutoAim");
        // AutoAim turns the robot to a yaw of 26.57 degrees, the angle whose tangent is 0.5.
        Assert.Equal(26.57f, Obj("Robot").transform.rotation.eulerAngles.y, 1);
        Transform barrel = Obj("BarrelRotator").transform;
        // Half a second of fire prints hits on Dummy, leaves impacts and 4 or 5 shells, and spins
        // the barrel; 2.1 s after release there are no hits, shells or impacts.
        string printed = Do("press MiniGun", "wait 0.5");
        Assert.Contains("GunBulletsFired Dummy", printed);
        Assert.NotEmpty(All("Impact(Clone)"));
        Assert.InRange(All("Shell(Clone)").Count(), 4, 5);
        Assert.True(barrel.localRotation.eulerAngles.z > 1);
        printed = Do("release MiniGun", "wait 2.1");
        Assert.DoesNotContain("GunBulletsFired", printed);
        Assert.Empty(All("Shell(Clone)"));
        Assert.Empty(All("Impact(Clone)"));
    }

    [Fact]
    public void Job23_EffectLifetimes()
    {
        Do("click Play", "click Select");
        PlayRotation rings = Get<PlayRotation>("PlayRotation");
        // The middle ring's z has wrapped to above 355, so it has turned the opposite way to the
        // outer and inner rings.
        Assert.True(rings.outer.rotation.eulerAngles.z > 0.5f && rings.middle.rotation.eulerAngles.z > 355f && rings.inner.rotation.eulerAngles.z > 1f);
        Do("wait 0.1", "click Ok", "wait 1");
        Transform bar = Child(Obj("Enemy0"), "HealthBar");
        Vector3 toCamera = (Obj("Main Camera").transform.position - bar.position).normalized;
        // The enemy health bar faces the camera: its forward dotted with the direction to the
        // camera is 1.
        Assert.Equal(1f, Vector3.Dot(bar.rotation * Vector3.forward, toCamera), 3);
        Do(Drive(20)); Do(Turn(-90)); Do(Drive(3)); Do(Turn(90));
        Do("press Fire", "release Fire");
        // Counted from when Until first sees it, a spark is still there at 0.45 s and gone by 0.55
        // s.
        Until(() => Shown("Spark(Clone)"));
        Do("wait 0.45");
        Assert.Single(All("Spark(Clone)"));
        Do("wait 0.1");
        Assert.Empty(All("Spark(Clone)"));
        Do("click Missile");
        Until(() => Shown("Blast(Clone)"));
        // Counted the same way, a blast is still there at 3.9 s and gone by 4.1 s.
        Do("wait 3.9");
        Assert.Single(All("Blast(Clone)"));
        Do("wait 0.2");
        Assert.Empty(All("Blast(Clone)"));
    }
}
