/*
 * Covers the screens around the levels: completing a rescue, the level-complete, pause and
 * game-over buttons, level-select locks, sound settings and small helpers. CompleteRescue pours
 * 5100 water, above the 5070 that the rescue water test needs, so the level finishes at once.
 * Before some buttons are pressed, timeScale is set to 0 by hand so the test can show that the
 * button restores it.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class ScreenTests : SceneTest
{
    static void CompleteRescue()
    {
        Scenes.Load("Rescue");
        Do("wait 0.1", "water 5100", "wait 0.1");
    }

    /// <summary>
    /// Finishing level 1 stores 2 as UnlockedStage. Next then selects level 2, restores time, asks
    /// for one interstitial and loads a scene with Level2 and without Level1.
    /// </summary>
    [Fact]
    public void LevelCompleteUnlocksTheNextStageAndNextLoadsIt()
    {
        CompleteRescue();
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedStage"));
        Time.timeScale = 0;
        Do("send LevelComplete NextPressed");
        Assert.Equal(2, Game.SelectedLevel);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Printed("Ads: interstitial"));
        Do("wait 0.1");
        Assert.True(Shown("Level2") && !Shown("Level1"));
    }

    /// <summary>
    /// A stored UnlockedStage of 3 is not lowered by finishing level 1. Resume and Home each leave
    /// timeScale at 1, and Home asks for MainMenu. On a crashed run, Replay asks for build index 2
    /// and one more interstitial.
    /// </summary>
    [Fact]
    public void ReplayHomeAndResumeRestoreTime()
    {
        PlayerPrefs.SetInt("UnlockedStage", 3);
        CompleteRescue();
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedStage"));

        Application.LoadLevel("GamePlay");
        Do("wait 0.1", "send \"UI Root\" PausedBtnClicked", "send PauseMenu Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseMenuText"));

        Do("send \"UI Root\" PausedBtnClicked", "send PauseMenu Home");
        Assert.Equal("MainMenu", Application.levelAsked);
        Assert.Equal(1, Time.timeScale);
        Do("wait 0.1");
        Assert.True(Shown("LevelSelect"));

        SkipTutorials();
        Application.LoadLevel("Rescue");
        Do("wait 0.1", "send Helicopter AddForce", "wait 10.1");
        Time.timeScale = 0;
        // The baseline is taken just before Replay, so only the ad that Replay asks for is
        // counted.
        int asked = Printed("Ads: interstitial");
        Do("send GameOverScreen Replay");
        Assert.Equal(2, Application.levelAsked);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(asked + 1, Printed("Ads: interstitial"));
    }

    /// <summary>
    /// With UnlockedStage at 2, the lock images of the first two entries are off. Clicking Level3
    /// asks for no scene, while Level2 selects level 2, whose race has a target of 3.
    /// </summary>
    [Fact]
    public void LevelSelectOpensOnlyUnlockedLevels()
    {
        PlayerPrefs.SetInt("UnlockedStage", 2);
        Scenes.Load("MainMenu");
        Do("wait 0.1");
        var levels = Find<LevelUIController>("LevelSelect").levels;
        Assert.Equal(new[] { false, false, true, true }, System.Array.ConvertAll(levels, l => l.lockImage.enabled));

        Do("send Level3 ItemClick");
        Assert.Null(Application.levelAsked);
        Do("send Level2 ItemClick", "wait 0.1");
        Assert.Equal(2, Game.SelectedLevel);
        Assert.Equal(3, Find<InGame>("UI Root").totalTarget);
    }

    /// <summary>
    /// Sound and music start on, and setMusic(1) and setSound(2) each turn one of them off. With
    /// sound off, neither the Rescue scene nor a reload of build index 1 adds a helicopter or music
    /// line.
    /// </summary>
    [Fact]
    public void SoundSettingsGateTheSounds()
    {
        Assert.True(Constants.isSoundOn() && Constants.isMusicOn());
        Constants.setMusic(1);
        Assert.False(Constants.isMusicOn());
        Scenes.Load("GamePlay");
        Do("wait 0.1");
        Assert.Equal(1, Printed("Music plays"));

        Constants.setSound(2);
        Assert.False(Constants.isSoundOn());
        Application.LoadLevel("Rescue");
        Do("wait 0.1");
        Application.LoadLevel(1);
        Do("wait 0.1");
        Assert.Equal(0, Printed("Helicopter plays"));
        Assert.Equal(1, Printed("Music plays"));
    }

    /// <summary>
    /// A coroutine that ends after the given seconds; it gives ExecuteAfterCoroutine something to
    /// wait on.
    /// </summary>
    static IEnumerator Wait(float seconds)
    {
        yield return new WaitForSeconds(seconds);
    }

    /// <summary>
    /// The description setter fills both labels. The callback runs between 0.9 and 1.1 s after a 1
    /// s wait. The GamePlay camera's aspect is 1.5.
    /// </summary>
    [Fact]
    public void SmallPartsDoTheirOneThing()
    {
        Scenes.Load("MainMenu");
        Find<DescriptionUiController>("Description").setDescription("Level 2", "Three bikes");
        Assert.Equal("Level 2", Text("Heading"));
        Assert.Equal("Three bikes", Text("Details"));

        bool done = false;
        Game.ExecuteAfterCoroutine(Wait(1), () => done = true);
        Do("wait 0.9");
        Assert.False(done);
        Do("wait 0.2");
        Assert.True(done);

        Application.LoadLevel("GamePlay");
        Do("wait 0.1");
        Assert.Equal(1.5f, Find<Camera>("Main Camera").aspect);
    }
}
