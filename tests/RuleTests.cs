/*
 * Tests drive the game through the Play base's text commands, which also return what was printed,
 * and through the static Game model and controller, checking the resulting PlayerPrefs, panels and
 * objects. Complete is the shared path into a finished level: it picks the level, enters GamePlay,
 * fixes the timer, then calls LevelComplete. Tests seed PlayerPrefs before loading a scene so the
 * scene reads the seeded values.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on, related cases grouped.
/// </summary>
public class RuleTests : Play
{
    /// <summary>Plays a level past its start and completes it after the given seconds.</summary>
    static void Complete(int level, float seconds = 10)
    {
        // The level must be chosen before GamePlay loads, since the scene reads it on start.
        LevelSelection.levelSelected = level;
        Do("scene GamePlay", "click Ok", "wait 0.6");
        // The timer is overwritten after the level starts, so the stored best time comes from the
        // given seconds rather than real play.
        Game.model.general.timer.TimeConsumeInLevel = seconds;
        Do("wait 0.02");
        Game.controller.general.LevelComplete();
        Do("wait 1.1");
    }

    [Fact]
    public void BestTimeAndMedalsAreKeptOnlyWhenBetter()
    {
        // Each case carries on from the previous one: 61s stores 61 with two medals; 91s is
        // slower, so 61 and two stay; 59s stores 59 with three; 42.9s stores 42, because the time
        // is kept as a whole number; 50s is slower, so 42 stays.
        foreach (var (seconds, time, medals) in new[] { (61f, 61, 2), (91f, 61, 2), (59f, 59, 3), (42.9f, 42, 3), (50f, 42, 3) })
        {
            Complete(0, seconds);
            Assert.Equal((time, medals), (PlayerPrefs.GetInt("Time0"), PlayerPrefs.GetInt("Star0")));
        }
        Do("scene LevelSelection");
        // Three medals shown on level selection confirms the stored value reaches that screen.
        Assert.True(Child(Obj("Medals0"), "3Medals").gameObject.activeSelf);
    }

    [Fact]
    public void OnlyTheHighestLevelUnlocksTheNext()
    {
        // With level 3 as the highest unlocked, replaying level 0 leaves it at 3, and only
        // completing level 3 raises it to 4.
        PlayerPrefs.SetInt("Level", 3);
        Complete(0);
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.True(Panel("Complete"));
        Complete(3);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void TheLastLevelShowsTheEndPanelWithIcons()
    {
        // Level 9 is the last: completing it shows End instead of Complete and leaves the unlock
        // count at 9.
        PlayerPrefs.SetInt("Level", 9);
        Complete(9);
        Assert.True(Panel("End") && !Panel("Complete"));
        Assert.Equal(9, PlayerPrefs.GetInt("Level"));
        Assert.StartsWith("GameIcon", Get<Image>("Icon0").sprite.name);
        Do("click EndHome");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void RateUsIsAskedAfterLevelsTwoAndSixUntilRated()
    {
        // Completing level 1 asks nothing and level 2 asks. Dismissing leaves RateUs at 0, so
        // level 6 asks again. LikeIt opens the rate URL and sets RateUs to 1, after which level 2
        // no longer asks.
        Complete(1);
        Assert.False(Shown("RateUsDialogue"));
        Complete(2);
        Assert.True(Shown("RateUsDialogue"));
        Do("click Dismiss");
        Assert.False(Shown("RateUsDialogue"));
        Assert.Equal(0, PlayerPrefs.GetInt("RateUs"));
        Complete(6);
        Assert.Contains("OpenURL " + ConsoliAds.Instance.rateUsURL, Do("click LikeIt"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Complete(2);
        Assert.False(Shown("RateUsDialogue"));
    }

    [Fact]
    public void GameOverKeepsItsPanelAndSparesACompletedLevel()
    {
        Complete(0);
        // A GameOver that comes after completion must not replace the Complete panel or its sound.
        Game.controller.general.GameOver();
        Do("wait 1.1");
        Assert.True(Panel("Complete") && !Panel("Transition") && !Panel("GameOver"));
        Assert.Equal("LevelComplete", Game.model.sounds.LevelsSource.clip.name);

        Do("scene GamePlay", "click Ok", "wait 0.6");
        // With the delay turned off, the GameOver panel is up after 0.1s and time is paused.
        Game.model.level.isGameOverDelay = false;
        Game.controller.general.GameOver();
        Do("wait 0.1");
        Assert.True(Panel("GameOver") && !Panel("Transition"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void CashIsBankedOnFailAndTimeUpOnlyWhenAsked()
    {
        StartLevel(0);
        // Driving 18 before time runs out earns 100, which TimesUp banks. After WatchVideo, a
        // second TimesUp shows 0 earned and leaves the bank at 100.
        Do(Drive(18)); Do("wait 2");
        Game.controller.general.TimesUp();
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("100", TextOf("EarnedCashTimeUp"));
        Assert.Equal("100", TextOf("TotalCashTimeUp"));
        Do("click WatchVideo");
        Game.controller.general.TimesUp();
        Assert.Equal(100, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("0", TextOf("EarnedCashTimeUp"));

        Do("scene GamePlay", "click Ok", "wait 0.6");
        // A failure with 40 earned adds to the bank: 100 + 40 = 140.
        Game.model.level.CurrentLevelInfo.EarnedCash = 40;
        Game.controller.general.GameOver();
        Do("wait 1.1");
        Assert.Equal(140, PlayerPrefs.GetInt("Cash"));
        Assert.Equal("140", TextOf("TotalCashFailed"));

        Do("scene GamePlay", "click Ok", "wait 0.6");
        // With award on failure switched off, a time-up with 40 earned leaves the bank at 140.
        Game.model.general.isCalculateAwardOnFailed = false;
        Game.model.level.CurrentLevelInfo.EarnedCash = 40;
        Game.controller.general.TimesUp();
        Assert.Equal(140, PlayerPrefs.GetInt("Cash"));
    }

    [Fact]
    public void LockedLevelsAreRefused()
    {
        PlayerPrefs.SetInt("Level", 1);
        // Clicking a locked level neither moves the selection off the unlocked level 1 nor changes
        // that level's sprite.
        Do("click Play", "click Level5");
        LevelSelection select = Get<LevelSelection>("LevelSelection");
        Assert.Equal(1, select.index);
        Assert.Equal("Level5", Get<Image>("Level5").sprite.name);
        // The index is forced to 5 so Select is tried on a locked level. Closing the refusal puts
        // the index back to 1.
        select.index = 5;
        Do("click Select");
        Assert.True(Shown("LevelLocked"));
        Assert.Equal("LevelSelection", Scene);
        Do("click Cross");
        Assert.False(Shown("LevelLocked"));
        Assert.Equal(1, select.index);
    }

    [Fact]
    public void TheLevelStripFollowsTheUnlockedLevel()
    {
        // The strip stays 3100 wide and slides left as more levels unlock: 0..3100 at level 1,
        // -300..2800 at level 3, -3100..0 at level 9.
        foreach (var (level, min, max) in new[] { (1, 0f, 3100f), (3, -300f, 2800f), (5, -900f, 2200f), (7, -1800f, 1300f), (9, -3100f, 0f) })
        {
            PlayerPrefs.SetInt("Level", level);
            Do("scene LevelSelection");
            var content = (RectTransform)Obj("Content").transform;
            Assert.Equal((min, max), (content.offsetMin.x, content.offsetMax.x));
        }
    }

    [Fact]
    public void DroneAndSchemeIndexesWrapAround()
    {
        // Going back from the first drone wraps to UFO, and going forward from it wraps back to
        // Toad.
        Do("scene Drones", "click PrevDrone");
        Assert.Equal("UFO", TextOf("DroneName"));
        Do("click NextDrone");
        Assert.Equal("Toad", TextOf("DroneName"));
        // Going back from scheme 0 wraps to material 3, which also tints the UFO propeller yellow.
        // Going forward returns to material 0, and lights then turn on only the first night light.
        Do("click PrevColour");
        PA_DroneSelector selector = Get<PA_DroneSelector>("DroneSelector");
        Assert.Same(selector.toadMats[3], Get<MeshRenderer>("Toad [Body]").material);
        Color tint = Get<MeshRenderer>("UFO [Propeller] (2)").material.GetColor("_TintColor");
        Assert.Equal((1f, 1f, 0f), (tint.r, tint.g, tint.b));
        Do("click NextColour");
        Assert.Same(selector.toadMats[0], Get<MeshRenderer>("Toad [Body]").material);
        Do("click LightsOn");
        Assert.Equal(new[] { true, false, false, false }, selector.toadNightLights.Select(l => l.activeSelf).ToArray());
    }

    [Fact]
    public void ADeadEnemyCountsOnceAndAdvancesTheCheckpointOnce()
    {
        StartLevel(4);
        Do(Drive(10)); Do(Turn(-90)); Do(Drive(3)); Do(Turn(90));
        // Four shots kill one enemy. It is then hidden and leaves exactly one in the list, the
        // kill count shows 1, and the destination moves from 0 to 1 once.
        Do(Fire(4));
        Do("wait 3.5");
        Assert.False(Shown("Enemy0"));
        Assert.Single(Game.model.level.CurrentLevelInfo.enemyLocator.AllEnemies);
        Assert.Equal("1", TextOf("EnemiesKilled"));
        Assert.Equal(1, Game.model.level.CurrentLevelInfo.currentDestination);
        Assert.True(Shown("Checkpoint1") && Panel("Gameplay"));
    }

    [Fact]
    public void RemovedAdsHideTheButtonsAndShowNoAds()
    {
        PlayerPrefs.SetInt("RemoveAds", 1);
        string printed = Do("scene MainMenu");
        Assert.False(Shown("RemoveAds"));
        // The whole path from menu to pause must print no interstitial or banner call.
        printed += Do("click Play", "click Select", "wait 0.1", "click Ok", "click Pause");
        Assert.DoesNotContain("ShowInterstitial", printed);
        Assert.DoesNotContain("ShowBanner", printed);
        Assert.False(Shown("RemoveAds"));
    }

    [Fact]
    public void TheEagleFallsOnceAndIsRestoredByTheLife()
    {
        StartLevel(1);
        Do(Drive(32));
        GameObject eagle = Obj("Eagle");
        // Reaching the eagle ends the game: gravity, the effect, and disabled animation and
        // control mark the fall.
        Until(() => Game.model.general.isGameOver);
        Assert.True(eagle.GetComponent<Rigidbody>().useGravity && Shown("EagleEffect"));
        Assert.False(eagle.GetComponent<Animator>().enabled || eagle.GetComponent<PA_DroneController>().enabled);
        string printed = Do("wait 1.1");
        // Exactly one interstitial line is printed during the fall.
        Assert.Single(printed.Split('\n'), l => l == "ConsoliAds ShowInterstitial 5");
        // The extra life undoes each part of the fall.
        Do("click WatchVideo");
        Assert.False(eagle.GetComponent<Rigidbody>().useGravity || Shown("EagleEffect"));
        Assert.True(eagle.GetComponent<Animator>().enabled && eagle.GetComponent<PA_DroneController>().enabled);
    }

    [Fact]
    public void TheFailTriggerEndsTheGame()
    {
        StartLevel(0);
        // This route runs into the fail trigger, which ends the game and hides itself; the
        // GameOver panel follows after the delay.
        Do(Drive(10)); Do(Turn(-90)); Do(Drive(17));
        Assert.True(Game.model.general.isGameOver);
        Assert.False(Shown("LevelFailTrigger"));
        Do("wait 1.1");
        Assert.True(Panel("GameOver"));
    }

    [Fact]
    public void AutoAimRefusesABlockedSightAndAnEnemyOutOfRange()
    {
        Do("scene Drones");
        Obj("Wall").transform.position = new Vector3(5, 0, 10);
        // With the wall between them, aiming is refused and the robot keeps a yaw of 0, checked to
        // three decimals.
        Assert.Contains("Sight is blocked", Do("click AutoAim"));
        Assert.Equal(0f, Obj("Robot").transform.rotation.eulerAngles.y, 3);
        Obj("Robot").transform.position = new Vector3(20, 0, 0);
        Obj("Wall").transform.position = new Vector3(15, 0, 10);
        Assert.Contains("Sight is blocked", Do("click AutoAim"));
        // Once the dummy is moved 60 away, the range check refuses the aim.
        Obj("Dummy").transform.position = new Vector3(10, 0, 60);
        Assert.Contains("Enemy not in range", Do("click AutoAim"));
    }
}
