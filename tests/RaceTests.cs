/*
 * Exercises the GamePlay race scene end to end through SceneTest's command strings. Each test
 * loads the scene, advances time or sends messages to objects by name, then checks which objects
 * exist, label text, PlayerPrefs, component fields and console output. Most tests begin through
 * StartRace, which picks button controls and waits out the countdown, so the race is already
 * running. The chooser, countdown and rider tests load the scene themselves so they can watch
 * those steps. CurrentEnemy looks the enemy up by tag, so it returns whichever enemy is tagged at
 * that moment.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : SceneTest
{
    /// <summary>
    /// Command prefix that addresses the enemy clone by its quoted name; callers append a message
    /// and its argument, as in Enemy + "OnTriggerExit Hand".
    /// </summary>
    const string Enemy = "send \"Enemy(Clone)\" ";

    /// <summary>
    /// The 4 s wait spans the four one-second countdown steps that the first test reads.
    /// </summary>
    static void StartRace()
    {
        Scenes.Load("GamePlay");
        Do("wait 0.1", "send Countdown ButtonControlClicked", "wait 4");
    }

    /// <summary>
    /// A killed enemy is untagged (see the kill test), so once one is dying this returns the next
    /// enemy.
    /// </summary>
    static EnemyController CurrentEnemy() { return GameObject.FindGameObjectWithTag("Enemy").GetComponent<EnemyController>(); }

    /// <summary>
    /// Choosing buttons stores 1 under BikeControls. The countdown then reads 4, 3, 2, 1 one second
    /// apart, and a second later the chooser and countdown are gone while the HUD, the enabled bike
    /// and an enemy are present.
    /// </summary>
    [Fact]
    public void FirstRunChoosesButtonsCountsDownAndStarts()
    {
        Scenes.Load("GamePlay");
        Do("wait 0.1");
        Assert.True(Shown("BikeControls"));
        Assert.False(Shown("FireButton"));
        Do("send Countdown ButtonControlClicked", "wait 0.1");
        // Each label is read before its 1 s wait, so the readings fall at 0.1, 1.1, 2.1 and 3.1 s
        // after the click.
        foreach (var count in new[] { "4", "3", "2", "1" })
        {
            Assert.Equal(count, Text("Countdown"));
            Do("wait 1");
        }
        Do("wait 1");
        Assert.False(Shown("Countdown") || Shown("BikeControls"));
        Assert.Equal(1, PlayerPrefs.GetInt("BikeControls"));
        Assert.True(new[] { "FireButton", "RocketButton", "Timer", "Target", "TrafficCar" }.All(Shown));
        var controller = Find<CarControllerV2>("Bike");
        // Button play means mobile steering with the accelerometer off; the tilt test expects that
        // flag on.
        Assert.True(controller.enabled && controller.mobileController && !controller.useAccelerometerForSteer);
        Assert.NotNull(CurrentEnemy());
    }

    /// <summary>
    /// Tilt stores 2. A replay then reloads the race without showing the chooser, and the stored
    /// choice alone must restore tilt steering and spawn an enemy.
    /// </summary>
    [Fact]
    public void TiltIsStoredAndALaterRunSkipsTheChooser()
    {
        Scenes.Load("GamePlay");
        Do("wait 0.1", "send Countdown TiltControlClicked", "wait 4");
        Assert.Equal(2, PlayerPrefs.GetInt("BikeControls"));
        Assert.True(Find<CarControllerV2>("Bike").useAccelerometerForSteer);

        // No chooser click follows the replay, so the 4 s wait depends on the stored BikeControls
        // value to start the run.
        Do("send \"UI Root\" PausedBtnClicked", "send PauseMenu Replay", "wait 4");
        Assert.False(Shown("BikeControls"));
        Assert.True(Find<CarControllerV2>("Bike").useAccelerometerForSteer);
        Assert.NotNull(CurrentEnemy());
    }

    /// <summary>
    /// With level 2 selected, the race shows a target of 3 and a timer of 86. Game over must be
    /// absent after 85 s and shown by 86.5 s, with time frozen, the bike disabled and one failure
    /// line printed.
    /// </summary>
    [Fact]
    public void TimeOutFailsTheLevelOnce()
    {
        Game.SelectedLevel = 2;
        StartRace();
        Assert.Equal("3", Text("Target"));
        Assert.Equal("86", Text("Timer"));
        // Driving with the slowed enemy keeps it in reach, so only the timer can end the level.
        Do("drive 15", "wait 85");
        Assert.False(Shown("GameOverText"));
        Do("wait 1.5");
        Assert.True(Shown("GameOverText"));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Find<CarControllerV2>("Bike").enabled);
        // Counting printed lines checks that the failure is reported once rather than on every
        // later frame.
        Assert.Equal(1, Printed("LevelStatus/Failed/"));
    }

    /// <summary>
    /// Attack buttons do nothing while the bike stands still. Once it drives, Rocket enables the
    /// leg collider by 0.9 s and disables it again by 1.1 s. Holding fire for 60 frames of 0.02 s,
    /// which is 1.2 s, must trigger exactly four hand attacks.
    /// </summary>
    [Fact]
    public void AttacksActOnlyWhileDrivingAndEndASecondLater()
    {
        StartRace();
        var ui = Find<InGame>("UI Root");
        var rider = Find<Animator>("Rider");
        Do("send \"UI Root\" Rocket_btn_Clicked", "send \"UI Root\" Fire_btn_Clicked");
        Assert.False(ui.LegColl.enabled || ui.HandColl.enabled);

        Do("drive 10", "wait 0.1", "send \"UI Root\" Rocket_btn_Clicked", "wait 0.9");
        Assert.True(ui.LegColl.enabled);
        Do("wait 0.2");
        Assert.False(ui.LegColl.enabled);

        Do("send \"UI Root\" OnPressedState");
        int shots = 0;
        for (int frame = 0; frame < 60; frame++)
        {
            Do("wait 0.02");
            if (rider.GetBool("canFightHand")) shots++;
            // Clearing the flag every frame makes each new attack count once; otherwise one attack
            // would be counted on every later frame.
            rider.SetBool("canFightHand", false);
        }
        Do("send \"UI Root\" OnReleaseState", "wait 1");
        Assert.Equal(4, shots);
        Assert.False(rider.GetBool("canFightHand"));
    }

    /// <summary>
    /// Two hand hits sent together leave the bar at 0.5, so only one of them counts. A leg hit 3.1
    /// s later kills the enemy: it is untagged, the target drops to 1, and the next enemy appears
    /// 50 lower in z. On the second enemy, hits 3.1 s apart both count, and LevelClearText appears
    /// between 1.9 and 2.1 s after the last hit.
    /// </summary>
    [Fact]
    public void TwoHitsKillTheEnemyUntilTheLastClearsTheLevel()
    {
        StartRace();
        Do("drive 100");
        var enemy = CurrentEnemy();
        // The enemy's bike and rider materials must come from its EnemyTextures lists.
        var skins = enemy.GetComponent<EnemyTextures>();
        Assert.Contains(enemy.transform.FindChild("bike_crb").GetComponent<SkinnedMeshRenderer>().material, skins.BikeMaterial);
        Assert.Contains(enemy.transform.FindChild("biker-v3").GetComponent<SkinnedMeshRenderer>().material, skins.PlayerMaterial);

        Do(Enemy + "OnTriggerExit Hand", Enemy + "OnTriggerExit Hand");
        Assert.Equal(0.5f, enemy.enemyHealthSlider.value);
        Do("wait 3.1");
        Assert.InRange(enemy.speed, 105, 109);
        Do(Enemy + "OnTriggerExit Leg");
        Assert.True(enemy.enemyAnimator.GetBool("canDie"));
        Assert.Equal("Untagged", enemy.tag);
        Assert.Equal("1", Text("Target"));
        Assert.Equal(enemy.transform.position.z - 50, CurrentEnemy().transform.position.z);
        Do("wait 5");
        // Unity's overloaded == treats a destroyed object as null, so this checks that the dead
        // enemy was removed within 5 s.
        Assert.True(enemy == null);

        enemy = CurrentEnemy();
        Do(Enemy + "OnTriggerExit Hand", "wait 3.1", Enemy + "OnTriggerExit Hand", "wait 1.9");
        Assert.Equal("0", Text("Target"));
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy"));
        Assert.False(Shown("LevelClearText"));
        Do("wait 0.2");
        Assert.True(Shown("LevelClearText"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Printed("LevelStatus/Clear/"));
    }

    /// <summary>
    /// While the bike stands still after the start, the enemy runs at 15. After the bike drives
    /// ahead and the enemy leaves a SpeedZone, its speed reads 50 at 6.9 s and 10 by 7.1 s.
    /// </summary>
    [Fact]
    public void EnemySlowsForAPlayerFarBehindAndSpeedZoneSetsItsSpeed()
    {
        StartRace();
        Do("wait 2");
        var enemy = CurrentEnemy();
        Assert.Equal(15, enemy.speed);

        Do("drive 100", "wait 2", "send SpeedZone OnTriggerExit \"Enemy(Clone)\"", "wait 6.9");
        Assert.Equal(50, enemy.speed);
        Do("wait 0.2");
        Assert.Equal(10, enemy.speed);
    }

    /// <summary>
    /// A trigger from a bike that is not tagged Player leaves the pickup group alone. With the
    /// Player tag, the same trigger hides the group, stores one pickup and enables the pickups
    /// button.
    /// </summary>
    [Fact]
    public void PickupIsCountedOnlyByThePlayerAndTurnsItsButtonOn()
    {
        StartRace();
        var group = Find<Pickups>("Pickups").total_Pickups[0];
        var button = Find<BoxCollider>("PickupsButton");
        Assert.False(button.enabled);

        // The group is switched on by hand because pickups show at random (see the random-pickups
        // test).
        group.SetActive(true);
        GameObject.Find("Bike").tag = "Untagged";
        Do("send Bike OnTriggerEnter Pickup");
        Assert.True(group.activeSelf);
        GameObject.Find("Bike").tag = "Player";
        Do("send Bike OnTriggerEnter Pickup");
        Assert.False(group.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("TotalNumberOfPickUps"));
        Assert.True(button.enabled);
    }

    /// <summary>
    /// Entering the second tile moves tiles[1] to z -250 and disables its collider for about a
    /// second. With currentTileIndex set to 5, SetPathAccordingly places tiles[0] at -200, which
    /// shows that the index wraps.
    /// </summary>
    [Fact]
    public void EnteredTileMovesAheadByTheStripAndTheIndexWraps()
    {
        StartRace();
        var path = Find<PathGenerator>("PathGenerator");
        Do("send Bike OnTriggerEnter Tile2");
        Assert.Equal(-250, path.tiles[1].transform.position.z);
        Assert.False(path.tiles[1].GetComponent<BoxCollider>().enabled);
        Do("wait 1.1");
        Assert.True(path.tiles[1].GetComponent<BoxCollider>().enabled);

        path.currentTileIndex = 5;
        path.SetPathAccordingly();
        Assert.Equal(-200, path.tiles[0].transform.position.z);
    }

    /// <summary>
    /// NoEntry is checked 2.1 s after the control choice. Driving sets canDrive, and stopping sets
    /// canStop and clears it. Standing still brings HurryUp within 8 s and game over within 10 s
    /// more, but not before.
    /// </summary>
    [Fact]
    public void RiderFollowsTheSpeedAndDistanceRulesEndTheLevel()
    {
        Scenes.Load("GamePlay");
        Do("wait 0.1", "send Countdown ButtonControlClicked", "wait 2.1");
        Assert.True(Shown("NoEntry"));

        var rider = Find<Animator>("Rider");
        Do("drive 10", "wait 0.1");
        Assert.True(rider.GetBool("canDrive"));
        Do("drive 0", "wait 0.1");
        Assert.True(rider.GetBool("canStop") && !rider.GetBool("canDrive"));

        // Standing still, the bike falls more than 200 and then more than 400 behind the enemy.
        Do("wait 8");
        Assert.True(Shown("HurryUp"));
        Assert.False(Shown("GameOverText"));
        Do("wait 10");
        Assert.True(Shown("GameOverText"));
    }

    [Fact]
    public void PickupsShowOrHideAtRandomEveryTenSeconds()
    {
        // The level fails at 60 s, so a run gives five checks; runs repeat until both outcomes are seen.
        var seen = new System.Collections.Generic.HashSet<bool>();
        // Capped at ten runs so the test ends even if one outcome never comes up.
        for (int run = 0; run < 10 && seen.Count < 2; run++)
        {
            Scenes.Load("GamePlay");
            var group = Find<Pickups>("Pickups").total_Pickups[0];
            Do("wait 0.1");
            // Each check confirms the state holds for 9.8 s, then records it 0.2 s later, just
            // past the ten-second mark.
            for (int i = 0; i < 5; i++)
            {
                bool shown = group.activeSelf;
                Do("wait 9.8");
                Assert.Equal(shown, group.activeSelf);
                Do("wait 0.2");
                seen.Add(group.activeSelf);
            }
        }
        Assert.Equal(2, seen.Count);
    }

    /// <summary>
    /// The car moves 30 in -z over one second. An enemy collision sets its local x to 8.4, and a
    /// bike collision at speed 20 leaves its speed at 23 after 2.1 s.
    /// </summary>
    [Fact]
    public void TrafficCarDrivesAndAnswersHits()
    {
        StartRace();
        var car = Find<TrafficCars>("TrafficCar");
        float z = car.transform.position.z;
        Do("wait 1");
        Assert.Equal(z - 30, car.transform.position.z, 2);

        Do("send TrafficCar OnCollisionEnter \"Enemy(Clone)\"");
        Assert.Equal(8.4f, car.transform.localPosition.x, 3);

        car.speed = 20;
        Do("send TrafficCar OnCollisionEnter Bike", "wait 2.1");
        Assert.Equal(23, car.speed);
    }

    /// <summary>
    /// Pausing shows the menu, freezes time, disables both button colliders and prints one
    /// interstitial line. Two seconds pass between the timer readings of 56 and 55, but the timer
    /// drops by only one, so paused time does not count.
    /// </summary>
    [Fact]
    public void PauseStopsTimeUntilResumed()
    {
        StartRace();
        var ui = Find<InGame>("UI Root");
        Do("send \"UI Root\" PausedBtnClicked", "wait 1");
        Assert.True(Shown("PauseMenuText"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("56", Text("Timer"));
        Assert.False(ui.btnsColl[0].enabled || ui.btnsColl[1].enabled);
        Assert.Equal(1, Printed("StartApp interstitial"));

        Do("send \"UI Root\" ResumeBtn", "wait 1");
        Assert.False(Shown("PauseMenuText"));
        Assert.Equal("55", Text("Timer"));
        Assert.True(ui.btnsColl[0].enabled && ui.btnsColl[1].enabled);
    }
}
