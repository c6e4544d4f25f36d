/*
 * Drives the Rescue helicopter scene: the level meta wired at load, the loading screen and clock,
 * two one-time tutorials keyed in PlayerPrefs, hosing a fire out in stages, timeouts and crashes.
 * A shown tutorial sets timeScale to 0, so tests that wait past the first seconds call
 * SkipTutorials first. Level endings are counted in console output to check that each is reported
 * once.
 */
using UnityEngine;
using Xunit;

public class RescueTests : SceneTest
{
    /// <summary>
    /// Level1's meta must set a total time of 60, place the first camera from its transform, and
    /// give the helicopter its target. Loading is shown at 1.9 s and gone by 2.1 s. The clock reads
    /// "01:00" at 5.1 s and " 00:59", leading space included, at 6.1 s. Tutorial1 then stops time
    /// at 7.1 s until HideTut stores tut1 and restores timeScale to 1.
    /// </summary>
    [Fact]
    public void LevelStartsWithLoadingControlsAndTheFirstTutorial()
    {
        Scenes.Load("Rescue");
        Do("wait 0.1");
        var scene = Find<SceneController>("SceneController");
        Assert.Same(GameObject.Find("Level1").GetComponent<LevelMetaGamePlay>(), scene.currentLevelsMeta);
        Assert.Equal(60, scene.totalTime);
        Assert.Equal(scene.currentLevelsMeta.firstcamTransform.position.z, scene.firstCam.transform.position.z);
        Assert.Equal(scene.currentLevelsMeta.firstcamTransform.eulerAngles.y, scene.firstCam.transform.eulerAngles.y);
        Assert.Same(scene.currentLevelsMeta.target.gameObject, Find<HeliController>("Helicopter").target);
        Do("wait 1.8");
        Assert.True(Shown("Loading"));
        Do("wait 0.2");
        Assert.False(Shown("Loading"));
        Do("wait 3");
        Assert.Equal(1, Printed("Camera fade"));
        Assert.Equal("01:00", Text("Time"));
        Do("wait 1");
        Assert.Equal(" 00:59", Text("Time"));
        Do("wait 1");
        Assert.True(Shown("Tutorial1"));
        Assert.Equal(0, Time.timeScale);
        Do("send UIController HideTut");
        Assert.Equal(1, PlayerPrefs.GetInt("tut1"));
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Tutorial1"));
    }

    /// <summary>
    /// With tut1 stored, Tutorial2 shows at 7.1 s instead. After HideTut, a reload by build index 2
    /// shows neither tutorial and leaves time running.
    /// </summary>
    [Fact]
    public void LaterRunsShowTheSecondTutorialThenNone()
    {
        PlayerPrefs.SetInt("tut1", 1);
        Scenes.Load("Rescue");
        Do("wait 7.1");
        Assert.True(Shown("Tutorial2"));
        Do("send UIController HideTut");
        Application.LoadLevel(2);
        Do("wait 7.1");
        Assert.False(Shown("Tutorial1") || Shown("Tutorial2"));
        Assert.Equal(1, Time.timeScale);
    }

    /// <summary>
    /// Water totals of 2510, 4010, 4760 and 5070 step the fire from particles[0] to [1], then to
    /// [2], then to none. The last total brings up LevelCompleteText. At 2510 the level already
    /// reads 50 rescued and a half-full bar.
    /// </summary>
    [Fact]
    public void WaterPutsTheFireOutInStepsAndCompletesOnce()
    {
        SkipTutorials();
        Scenes.Load("Rescue");
        Do("wait 5.1", "water 2510");
        var meta = Find<SceneController>("SceneController").currentLevelsMeta;
        Assert.True(meta.particles[1].gameObject.activeSelf && meta.particles[1].enableEmission);
        Assert.False(meta.particles[0].enableEmission || meta.particles[0].loop || meta.particles[2].gameObject.activeSelf);
        Assert.Equal("50", Text("Rescued"));
        Assert.Equal(0.5f, Find<UISlider>("RescueBar").value);
        Do("water 1500");
        Assert.True(meta.particles[2].enableEmission && !meta.particles[1].enableEmission);
        Do("water 750");
        Assert.False(meta.particles[2].enableEmission);
        Do("water 300", "water 10");
        Assert.True(Shown("LevelCompleteText"));
        Assert.False(Shown("Controls"));
        // A further 60 s checks that a completed level cannot also fail on time, and that
        // completion is printed once.
        Do("wait 60");
        Assert.False(Shown("GameOverScreenText"));
        Assert.Equal(1, Printed("LevelStatus/Completed/"));
        Assert.Equal(0, Printed("LevelStatus/Failed/"));
    }

    /// <summary>
    /// The clock starts about 5 s after load and runs 60 s, so game over is absent at 64.9 s and
    /// shown by 65.1 s. The extra 5 s confirm that the failure is printed only once.
    /// </summary>
    [Fact]
    public void TimeOutEndsTheRescueOnce()
    {
        SkipTutorials();
        Scenes.Load("Rescue");
        Do("wait 64.9");
        Assert.False(Shown("GameOverScreenText"));
        Do("wait 0.2", "wait 5");
        Assert.True(Shown("GameOverScreenText"));
        Assert.Equal(1, Printed("LevelStatus/Failed/"));
    }

    /// <summary>
    /// Hose on and off toggle both emitters. Dividing the dot product of the arrow's unit forward
    /// vector and the offset to the target by that offset's length gives the cosine of the angle
    /// between them, and it must be 1 to three places. With destroy set, the x velocity reads 40
    /// after 1 s and 80 after 2 s.
    /// </summary>
    [Fact]
    public void HelicopterHosesPointsAndIsPushedWhenDestroyed()
    {
        Scenes.Load("Rescue");
        Do("wait 0.1", "hose on", "wait 0.1");
        var heli = Find<HeliController>("Helicopter");
        Assert.True(heli.hose.emiiters[0].emit && heli.hose.emiiters[1].emit);
        Do("hose off", "wait 0.1");
        Assert.False(heli.hose.emiiters[0].emit || heli.hose.emiiters[1].emit);

        var toTarget = heli.target.transform.position - heli.arrow.position;
        var forward = heli.arrow.forward;
        Assert.Equal(1, (forward.x * toTarget.x + forward.y * toTarget.y + forward.z * toTarget.z) / toTarget.magnitude, 3);

        heli.destroy = true;
        Do("wait 1");
        Assert.Equal(40, heli.rigidbody.velocity.x, 2);
        Do("wait 1");
        Assert.Equal(80, heli.rigidbody.velocity.x, 2);
    }

    /// <summary>
    /// Right after a ground hit and AddForce, no blast has played and Controls are hidden. By 3.1 s
    /// the rotor is detached, flames and smoke show and the body moves vertically, and both rotors
    /// are gone a second later. The next ground hit plays the blast once, and game over follows
    /// between 4.2 and 4.4 s.
    /// </summary>
    [Fact]
    public void CrashBreaksTheHelicopterAndGroundHitEndsTheGameOnce()
    {
        SkipTutorials();
        Scenes.Load("Rescue");
        Do("wait 5.1", "send Helicopter OnCollisionEnter Ground", "send Helicopter AddForce");
        Assert.Equal(0, Printed("plays blast"));
        Assert.False(Shown("Controls"));
        var rotor = GameObject.Find("Rotor");
        Do("wait 3.1");
        Assert.Null(rotor.transform.parent);
        Assert.True(Shown("Flames") && Shown("Smoke"));
        Assert.NotEqual(0, Find<Rigidbody>("Helicopter").velocity.y);
        Do("wait 1");
        Assert.False(rotor.activeSelf || Shown("TailRotor"));

        Do("send Helicopter OnCollisionEnter Ground", "wait 4.2");
        Assert.Equal(1, Printed("Helicopter plays blast"));
        Assert.False(Shown("GameOverScreenText"));
        Do("wait 0.2");
        Assert.True(Shown("GameOverScreenText"));
        Do("wait 10");
        Assert.Equal(1, Printed("LevelStatus/Failed/"));
    }

    /// <summary>
    /// Without a ground hit, game over appears between 9.9 and 10.1 s after AddForce, and a later
    /// ground hit must not print a second failure.
    /// </summary>
    [Fact]
    public void CrashWithoutGroundHitEndsTheGameAtTenSeconds()
    {
        SkipTutorials();
        Scenes.Load("Rescue");
        Do("wait 5.1", "send Helicopter AddForce", "wait 9.9");
        Assert.False(Shown("GameOverScreenText"));
        Do("wait 0.2");
        Assert.True(Shown("GameOverScreenText"));
        Do("send Helicopter OnCollisionEnter Ground", "wait 5");
        Assert.Equal(1, Printed("LevelStatus/Failed/"));
    }
}
