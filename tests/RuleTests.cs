using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using VoxelBusters.NativePlugins;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    /// <summary>
    /// Index 2 steps to raidClock, and stepping once more wraps it to 0 and menu. With the source
    /// stopped and index 5, the next frame still plays match.
    /// </summary>
    [Fact]
    public void MusicStepsToTheNextSongWrapsAndKeepsTheIndexInRange()
    {
        Play.Start("PlayerSelect");
        var music = Play.Get<MusicManager>("MusicManager");
        var source = music.GetComponent<AudioSource>();
        music.currentSong = 2;
        music.changeMusic();
        Assert.Equal("raidClock", source.clip.name);
        music.changeMusic();
        Assert.Equal(0, music.currentSong);
        Assert.Equal("menu", source.clip.name);
        music.currentSong = 1;
        music.changeMusic11();
        Assert.Equal("match", source.clip.name);
        music.currentSong = 5;
        source.Stop();
        Assert.Contains("playing: match", Play.Do("wait 0"));
    }

    /// <summary>
    /// Disabling the music source before a frame makes the screen list MusicOff next to MusicOn, so
    /// the buttons follow the sources' enabled state.
    /// </summary>
    [Fact]
    public void MainMenuStartGoesToPlayerSelectWithoutModeAndOffButtonsMirrorTheSources()
    {
        Play.Start("MainMenu");
        Play.Do("click Settings");
        Play.Get<AudioSource>("MusicManager").enabled = false;
        Assert.Contains("buttons: SoundOn | MusicOn | MusicOff | Close", Play.Do("wait 0"));
        // With mode false, Start leads to PlayerSelect, not the other scene.
        Play.Get<MainMenuUIManager>("MainMenuUI").mode = false;
        Play.Do("click Close", "click Start", "wait 1");
        Assert.Equal("PlayerSelect", Play.Scene);
    }

    /// <summary>
    /// Play.Start resets the store to unpaid, so a purchase happens only after AnswerPaidForTests
    /// is set.
    /// </summary>
    [Fact]
    public void StoreAnswersPaidOnlyWhenTheTestSaysSo()
    {
        Play.Start("MainMenu");
        Billing.AnswerPaidForTests = true;
        var bought = Play.Do("click RemoveAds", "wait 1.5");
        Assert.Contains("Message \"Removed Ads Successfully!\"", bought);
        Assert.Contains("the banner ad is hidden", bought);
        Assert.Equal(1, PlayerPrefs.GetInt("inAppPurchased"));
        // A new run reads inAppPurchased as 1 and shows no banner.
        Assert.DoesNotContain("banner ad shows", Play.Run("MainMenu"));

        // Play.Start clears the purchase, so the unpaid restore prints no success message.
        Play.Start("MainMenu");
        Assert.DoesNotContain("Removed Ads", Play.Do("click RestorePurchases", "wait 1.5"));
        Billing.AnswerPaidForTests = true;
        Assert.Contains("Removed Ads Successfully!", Play.Do("click RestorePurchases", "wait 1.5"));
        Assert.Equal(1, PlayerPrefs.GetInt("inAppPurchased"));
    }

    /// <summary>
    /// oldDateTime holds the first-launch time; the prompt opens once at least five minutes have
    /// passed, so four minutes is too early.
    /// </summary>
    [Fact]
    public void RatingWaitsFiveMinutesAndLaterOrYesCloseThePrompt()
    {
        Play.Start("MainMenu", () =>
        {
            PlayerPrefs.SetInt("GettingFirstInstance", 1);
            PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-4).ToString());
        });
        // Screen shows the run that Play.Start just finished.
        Assert.DoesNotContain("RATE THIS GAME", Host.Screen());
        PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-5).ToString());
        PlayerPrefs.Save();
        Assert.Contains("RATE THIS GAME", Play.Run("MainMenu"));
        Assert.DoesNotContain("RATE THIS GAME", Play.Do("click RateLater"));
        PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-6).ToString());
        PlayerPrefs.Save();
        // A six-minute-old time opens the prompt again in this new run, so Yes has a prompt to
        // close.
        Play.Run("MainMenu");
        var yes = Play.Do("click RateYes");
        Assert.Contains("rating page", yes);
        Assert.DoesNotContain("RATE THIS GAME", yes);
    }

    /// <summary>
    /// Unlocking level 7 leaves only the Hard icon locked on the first page, while Medium shows
    /// locks on levels 8 to 12.
    /// </summary>
    [Fact]
    public void LevelLocksFollowTheSavedProgress()
    {
        Assert.Contains("icons: HardLock", Play.Start("LevelSelect", () => PlayerPrefs.SetInt("Level7Locked", 0)));
        Assert.Contains("icons: Lock8 | Lock9 | Lock10 | Lock11 | Lock12", Play.Do("click Medium"));
        Assert.Contains("This level is locked", Play.Do("click Level8"));
        // Clicking a locked level leaves the saved level unchanged.
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Assert.Contains("Please Complete the Previous Difficulty!", Play.Do("click OK", "click BackToDifficulty", "click Hard"));
        PlayerPrefs.SetInt("Level13Locked", 0);
        Assert.Contains("Level13", Play.Do("click OK", "click Hard"));
        // With playerselect set, picking a level saves it and moves to PlayerSelect.
        Play.Get<SelectLevel>("LevelSelect").playerselect = true;
        Play.Do("click Level13", "wait 1");
        Assert.Equal(13, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Assert.Equal("PlayerSelect", Play.Scene);
    }

    [Fact]
    public void NextMissionStopsAtLevel18AndReplayKeepsTheLevel()
    {
        // Level 18 is the last, so NextMission leaves it at 18.
        Play.Start("levelComplete", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 18));
        Play.Do("click NextMission", "wait 1");
        Assert.Equal(18, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Play.Start("levelComplete", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 5));
        Play.Do("click Replay", "wait 1");
        Assert.Equal(5, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Assert.Equal("prototype", Play.Scene);
        // Run keeps the saved level 5 from the start above.
        Play.Run("levelComplete");
        Play.Do("click MainMenu", "wait 1");
        Assert.Equal("MainMenu", Play.Scene);
    }

    /// <summary>
    /// The target is 3 points on level 3 and 7 on level 15. The 5-second wait lets the objective
    /// print first.
    /// </summary>
    [Fact]
    public void TheLevelsTargetScoreEndsTheMatch()
    {
        Assert.Contains("Score 3 points before the Enemy does", Play.Level(3) + Play.Do("wait 5"));
        var match = Play.Get<mainGamebutton>("GameManager");
        match.scoreADD();
        match.scoreADD();
        // Two of three points keep the match going.
        Play.Do("wait 5");
        Assert.Equal("prototype", Play.Scene);
        match.scoreADD();
        Play.Do("wait 4.5");
        Assert.Equal("levelComplete", Play.Scene);

        Assert.Contains("Score 7 points", Play.Level(15) + Play.Do("wait 5"));
        match = Play.Get<mainGamebutton>("GameManager");
        for (int i = 0; i < 7; i++) match.scoreENEMY();
        Play.Do("wait 4.5");
        Assert.Equal("LevelFailed", Play.Scene);
    }

    /// <summary>
    /// The raid clock shows 01:00 after 9 seconds and runs down to 00:00 during the 83-second wait.
    /// Running out counts as an enemy point, and Round 2 starts 4 seconds later.
    /// </summary>
    [Fact]
    public void RaidClockRunsOutToTimesUpAndAnEnemyPoint()
    {
        Play.Level(1);
        Assert.Contains("Clock \"01:00\"", Play.Do("wait 9"));
        Play.Do("click Walk", "wait 6", "click Punch");
        var timesUp = Play.Do("wait 83");
        Assert.Contains("Message \"Times Up\"", timesUp);
        Assert.Contains("EnemyScore \"01\"", timesUp);
        Assert.Contains("Clock \"00:00\"", timesUp);
        Assert.Contains("Round \"Round 2\"", Play.Do("wait 4"));

        Play.Level(1);
        // After a walk of 10 seconds Defender2 reaches the player and tackles. When the clock runs
        // out, Defender1 watches and Defender2 cheers.
        Assert.Contains("Defender2 at (-0.4, 430.0, 0.8) tackle", Play.Do("wait 9", "click Walk", "wait 10"));
        var hitTimesUp = Play.Do("wait 79");
        Assert.Contains("Defender1 at (-3.0, 430.0, 4.0) watch", hitTimesUp);
        Assert.Contains("Defender2 at (-0.4, 430.0, 0.8) cheer", hitTimesUp);
    }

    /// <summary>
    /// Joins the running ScriptManager's Cars as it starts, so the chase has a loose car.
    /// </summary>
    class Thief : MonoBehaviour
    {
        void Start() => FindObjectOfType<ScriptManager>().Cars.Add(gameObject);
    }

    [Fact]
    public void ChaseClockCountsDownWhileACarIsLooseAndRunsOutToLevelFailedAndAReplayedChaseHasStarted()
    {
        // Starts the Chase scene straight through the engine, keeping the saved level 2, and adds
        // one thief.
        void Chase()
        {
            Engine.Start("Chase");
            new GameObject("Thief").AddComponent<Thief>();
        }
        Play.Start("PlayerSelect", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 2));
        int index = Engine.Scenes.FindIndex(s => s.name == "Chase");
        var build = Engine.Scenes[index].build;
        // The scene builder is swapped for one that gives Cars a fresh one-car list, so the
        // counter reads 0/1. The finally block restores the builder so the later chases use the
        // real scene.
        Engine.Scenes[index] = ("Chase", () => { build(); Object.FindObjectOfType<ScriptManager>().Cars = new List<GameObject> { new GameObject("Car") }; });
        try { Assert.Contains("Busted \"Busted: 0/1\"", Play.Run("Chase")); }
        finally { Engine.Scenes[index] = ("Chase", build); }
        Chase();
        // On level 2 the timer shows 0:55 at the first frame and 0:9 after 45 more seconds.
        // Seconds are not padded to two digits.
        Assert.Contains("Timer \"Time: 0:55\"", Play.Do("wait 0"));
        Assert.Contains("Resume | Replay | MainMenu", Play.Do("key escape"));
        // Pausing stops time, so Resume must be clicked before the waits.
        Assert.Equal(0, Time.timeScale);
        Play.Do("click Resume", "click Objective");
        Assert.Contains("Catch 1 Thieves", Play.Get<Text>("ObjectiveText").text);
        Assert.Contains("Timer \"Time: 0:9\"", Play.Do("click ObjectiveOK", "wait 45"));
        Play.Do("wait 11");
        Assert.Equal("LevelFailed", Play.Scene);
        Chase();
        var replayed = Play.Do("key escape", "click Replay");
        // Only the text after the last Chase marker is checked, so the replayed chase shows no
        // pause menu.
        Assert.DoesNotContain("Resume", replayed.Substring(replayed.LastIndexOf("[Chase]")));
        new GameObject("Thief").AddComponent<Thief>();
        Assert.DoesNotContain("error:", Play.Do("key escape", "click MainMenu", "wait 1"));
        Assert.Equal("MainMenu", Play.Scene);
    }
}
