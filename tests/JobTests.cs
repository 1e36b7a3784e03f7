/*
 * Plays the game's scenes through the Play, Host and Engine helpers, one xUnit fact per job, and
 * checks the text those helpers return, the PlayerPrefs values and the scene that ends up loaded.
 * Most facts start a scene with Play.Start, Play.Level or Play.Run, script clicks, key presses,
 * pointer holds and waits through Play.Do, and assert on the text that comes back. Some facts hand
 * Play.Start a delegate that sets PlayerPrefs, such as CurrentCurrentLevel, before their
 * assertions about the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Utility;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>One test a job of the game, as a player meets it.</summary>
public class JobTests
{
    /// <summary>
    /// Empty preferences are saved first so the start sees no stored keys; a second start after
    /// Level2Locked is set to 0 and saved must keep that 0 rather than write the defaults again.
    /// </summary>
    [Fact]
    public void FirstStartWritesTheDefaultsAndLaterStartsKeepProgress()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
        Host.Start("PlayerSelect");
        Assert.Equal(0, PlayerPrefs.GetInt("Level1Locked"));
        // Enumerable.Range(2, 17) yields 2 through 18, so with Level1 this covers eighteen levels,
        // the same count as the Level18Time key read below.
        Assert.All(Enumerable.Range(2, 17), n => Assert.Equal(1, PlayerPrefs.GetInt("Level" + n + "Locked")));
        Assert.Equal(60f, PlayerPrefs.GetFloat("Level1Time"));
        Assert.Equal(25f, PlayerPrefs.GetFloat("Level18Time"));
        PlayerPrefs.SetInt("Level2Locked", 0);
        PlayerPrefs.Save();
        Host.Start("PlayerSelect");
        Assert.Equal(0, PlayerPrefs.GetInt("Level2Locked"));
    }

    /// <summary>
    /// The same MusicManager must be the only one after the move to ModeSelect, so it has to
    /// outlive the scene load without a second copy; after Stop, a 0.1 second wait must find the
    /// menu song playing again, while after pauseMusic it must not, until resumeMusic.
    /// </summary>
    [Fact]
    public void OneMusicPlayerIsKeptAcrossScenesAndStartsItsSongAgain()
    {
        Play.Start("MainMenu");
        var music = Play.Get<MusicManager>("MusicManager");
        Assert.Contains("playing: menu", Play.Do("click Start", "wait 1"));
        Assert.Equal("ModeSelect", Play.Scene);
        Assert.Same(music, Object.FindObjectsOfType<MusicManager>().Single());
        music.GetComponent<AudioSource>().Stop();
        Assert.Contains("playing: menu", Play.Do("wait 0.1"));
        music.pauseMusic();
        Assert.DoesNotContain("menu", Play.Do("wait 0.1"));
        music.resumeMusic();
        Assert.Contains("playing: menu", Play.Do("wait 0.1"));
    }

    /// <summary>
    /// Each click must report its sound at volume 1, as "click (muted)" after pausesound, and at
    /// volume 1 again once sound() is called.
    /// </summary>
    [Fact]
    public void ButtonsClickUnlessTheSoundIsMuted()
    {
        Play.Start("MainMenu");
        Assert.Contains("| click at volume 1", Play.Do("click Settings"));
        Play.Get<SoundManager>("SoundManager").pausesound();
        Assert.Contains("click (muted)", Play.Do("click Close"));
        Play.Get<SoundManager>("SoundManager").sound();
        Assert.Contains("| click at volume 1", Play.Do("click Settings"));
    }

    /// <summary>
    /// After display(), with no click, the message must still show at 2.4 seconds and be gone by
    /// 2.6, so it closes itself between those times.
    /// </summary>
    [Fact]
    public void PopupsShowMessagesCloseByThemselvesAndAskBeforeQuitting()
    {
        Play.Start("PlayerSelect");
        var popup = Play.Get<PopUpManager>("PopupCanvas");
        popup.popUpMessageText.text = "Hello";
        popup.DisplayPopUp();
        Assert.Contains("buttons: OK", Play.Do("wait 0"));
        Assert.DoesNotContain("Hello", Play.Do("click OK"));
        popup.display();
        Assert.Contains("Hello", Play.Do("wait 2.4"));
        Assert.DoesNotContain("Hello", Play.Do("wait 0.2"));
        popup.displayApplicationQuitPopup();
        Assert.DoesNotContain("Are you sure", Play.Do("click QuitNo"));
        popup.displayApplicationQuitPopup();
        Play.Do("click QuitYes");
        Assert.True(Engine.Quitting);
    }

    [Fact]
    public void MainMenuButtonsWork()
    {
        var printed = Play.Start("MainMenu");
        Assert.Contains("the banner ad shows", printed);
        Assert.Contains("the icon shows", printed);
        // Once SoundOn and MusicOn are clicked, the row must list SoundOff, MusicOff and Close, so
        // each click swaps its button for the opposite one.
        Assert.Contains("buttons: SoundOff | MusicOff | Close", Play.Do("click Settings", "click SoundOn", "click MusicOn"));
        Assert.DoesNotContain("menu at", Host.Screen());
        Assert.Contains("playing: menu", Play.Do("click SoundOff", "click MusicOff", "click Close"));
        Assert.Contains("more-games page", Play.Do("click MoreGames"));
        Assert.Contains("rating page", Play.Do("click RateUs"));
        Assert.Contains("privacy policy", Play.Do("click Privacy"));
        Assert.Contains("Are you sure you want to quit", Play.Do("key escape"));
        Play.Do("click QuitNo", "click Start", "wait 1");
        Assert.Equal("ModeSelect", Play.Scene);
    }

    /// <summary>
    /// Half a second after RemoveAds the wait message shows; a second later it must be gone with no
    /// "Removed Ads", inAppPurchased must stay 0 and a fresh MainMenu must still show the banner.
    /// </summary>
    [Fact]
    public void RemovingAdsWaitsForTheStoreWhichAnswersUnpaid()
    {
        Play.Start("MainMenu");
        Assert.Contains("Please wait while processing your purchase", Play.Do("click RemoveAds", "wait 0.5"));
        var answered = Play.Do("wait 1");
        Assert.DoesNotContain("Please wait", answered);
        Assert.DoesNotContain("Removed Ads", answered);
        Assert.Equal(0, PlayerPrefs.GetInt("inAppPurchased"));
        Assert.Contains("the banner ad shows", Play.Run("MainMenu"));
    }

    /// <summary>
    /// A first-instance flag and a timestamp six minutes old, past the five-minute mark, must bring
    /// up the rating prompt; once RateNever stores NeverRate as 1, the same six-minute-old stamp
    /// must not bring it up.
    /// </summary>
    [Fact]
    public void RatingIsAskedFiveMinutesOnUntilNever()
    {
        Play.Start("MainMenu", () =>
        {
            PlayerPrefs.SetInt("GettingFirstInstance", 1);
            // ToString() has no format argument, so the stamp is written in the current culture's
            // default date and time pattern.
            PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-6).ToString());
        });
        Assert.Contains("RATE THIS GAME", Host.Screen());
        Play.Do("click RateNever");
        Assert.Equal(1, PlayerPrefs.GetInt("NeverRate"));
        PlayerPrefs.SetString("oldDateTime", DateTime.Now.AddMinutes(-6).ToString());
        Assert.DoesNotContain("RATE THIS GAME", Play.Run("MainMenu"));
    }

    [Fact]
    public void ModeSelectSavesTheModeAndGoesBackOnEscape()
    {
        Play.Start("ModeSelect");
        Play.Do("click Mode2", "wait 1");
        Assert.Equal(2, PlayerPrefs.GetInt("Currentmode"));
        Assert.Equal("LevelSelect", Play.Scene);
        Play.Run("ModeSelect");
        Play.Do("key escape", "wait 1");
        Assert.Equal("MainMenu", Play.Scene);
    }

    /// <summary>
    /// At first only Medium and Hard carry locks and Medium answers with a message; on Easy, levels
    /// 2 to 6 show lock icons, while Level1 stores 1 in CurrentCurrentLevel and loads prototype.
    /// </summary>
    [Fact]
    public void LevelSelectShowsLocksAndStartsAnOpenLevel()
    {
        Assert.Contains("icons: MediumLock | HardLock", Play.Start("LevelSelect"));
        Assert.Contains("Please Complete the Previous Difficulty Level", Play.Do("click Medium"));
        Assert.Contains("icons: Lock2 | Lock3 | Lock4 | Lock5 | Lock6", Play.Do("click OK", "click Easy"));
        Play.Do("click Level1", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Assert.Equal("prototype", Play.Scene);
    }

    /// <summary>
    /// Engine.Start loads Loading straight after the PlayerSelect start; one Engine.Step must leave
    /// the bar at 0.04, compared to three decimal places, with prototype already active.
    /// </summary>
    [Fact]
    public void LoadingFillsTheBarAndLoadsTheMatch()
    {
        Play.Start("PlayerSelect", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 1));
        Engine.Start("Loading");
        var bar = Play.Get<Image>("LoadingBar");
        Engine.Step();
        Assert.Equal(0.04f, bar.fillAmount, 3);
        Assert.Equal("prototype", Play.Scene);
    }

    /// <summary>
    /// Level 1 runs on timed steps: the objective at 4.5 seconds, Walk by 9, raidClock playing and
    /// a clock reading 00:5x four seconds after Walk, Punch two seconds on, then a tackle and a
    /// stumble; holding the goal button, named by mainGamebutton.goal, for four seconds must score
    /// 01.
    /// </summary>
    [Fact]
    public void ARoundIsWonByHoldingTheGoalButtonAfterTheTrip()
    {
        Assert.Contains("camera: Cutscene", Play.Level(1));
        Assert.Contains("Score 2 points before the Enemy does", Play.Do("wait 4.5"));
        Assert.Contains("Walk", Play.Do("wait 4.5"));
        var raid = Play.Do("click Walk", "wait 4");
        Assert.Contains("playing: raidClock", raid);
        Assert.Contains("Clock \"00:5", raid);
        Assert.Contains("Punch", Play.Do("wait 2"));
        var tripped = Play.Do("wait 4");
        Assert.Contains("tackle", tripped);
        Assert.Contains("stumble", tripped);
        var goal = Play.Get<mainGamebutton>("GameManager").goal.name;
        Assert.Contains("PlayerScore \"01\"", Play.Do("press " + goal, "wait 4", "release"));
    }

    /// <summary>
    /// Escape must show Resume, Replay and MainMenu and set timeScale to 0; Resume hides them and
    /// sets it back to 1, Replay starts the cutscene again and MainMenu loads MainMenu.
    /// </summary>
    [Fact]
    public void EscapePausesTheMatchUntilResumed()
    {
        Play.Level(1);
        Assert.Contains("buttons: Resume | Replay | MainMenu", Play.Do("key escape"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("camera: Cutscene", Play.Do("wait 5"));
        Assert.DoesNotContain("Resume", Play.Do("click Resume"));
        Assert.Equal(1, Time.timeScale);
        Play.Do("wait 9", "key escape", "click Replay", "wait 1");
        Assert.Contains("camera: Cutscene", Host.Screen());
        Play.Do("key escape", "click MainMenu", "wait 1");
        Assert.Equal("MainMenu", Play.Scene);
    }

    /// <summary>
    /// Level 3 must use the Level1 layout with a 60 second LevelTime; after waits of nine and three
    /// seconds, both cameras must sit 2 to 7 units from the player at a lower z, and each Camera
    /// click switches between the two.
    /// </summary>
    [Fact]
    public void FollowCamerasKeepBehindThePlayerAndTheCameraButtonCyclesThem()
    {
        Play.Level(3);
        Assert.NotNull(GameObject.Find("Level1"));
        Assert.Equal(60f, Play.Get<MANGEGAME>("GameManager").LevelTime);
        Assert.Contains("camera: FollowCamera", Play.Do("wait 9", "click Walk", "wait 3"));
        var player = GameObject.Find("Player").transform;
        foreach (var name in new[] { "FollowCamera", "ChaseCamera" })
        {
            var cam = GameObject.Find(name).transform;
            Assert.InRange(Vector3.Distance(cam.position, player.position), 2, 7);
            Assert.True(cam.position.z < player.position.z);
        }
        var chase = Play.Do("click Camera");
        Assert.Contains("camera: ChaseCamera", chase);
        Assert.DoesNotContain("FollowCamera", chase);
        Assert.Contains("camera: FollowCamera", Play.Do("click Camera"));
    }

    /// <summary>
    /// Arriving with level 3 current must show an interstitial and unlock level 4 before any click;
    /// NextMission then stores 4 and loads prototype.
    /// </summary>
    [Fact]
    public void LevelCompleteUnlocksTheNextLevelAndStartsIt()
    {
        var printed = Play.Start("levelComplete", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 3));
        Assert.Contains("interstitial", printed);
        Assert.Equal(0, PlayerPrefs.GetInt("Level4Locked"));
        Play.Do("click NextMission", "wait 1");
        Assert.Equal(4, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Assert.Equal("prototype", Play.Scene);
    }

    [Fact]
    public void LevelFailedOffersReplayMainMenuAndMoreGames()
    {
        Assert.Contains("interstitial", Play.Start("LevelFailed", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 1)));
        Assert.Contains("more-games page", Play.Do("click MoreGames"));
        Play.Do("click Replay", "wait 1");
        Assert.Equal("prototype", Play.Scene);
        Play.Run("LevelFailed");
        Play.Do("click MainMenu", "wait 1");
        Assert.Equal("MainMenu", Play.Scene);
    }

    /// <summary>
    /// The spawn point on level 2 must sit under the Level2 object; the LevelFailed coroutine keeps
    /// prototype at 2.9 seconds and has loaded build index 6 by 3.1.
    /// </summary>
    [Fact]
    public void LevelManagerFindsTheSpawnPointAndLoadsTheResultAfterThreeSeconds()
    {
        Play.Level(2);
        var levels = Play.Get<LevelManager>("GameManager");
        Assert.Equal("Level2", levels.SpawnPoint.transform.parent.name);
        levels.StartCoroutine(levels.LevelFailed());
        Play.Do("wait 2.9");
        Assert.Equal("prototype", Play.Scene);
        Play.Do("wait 0.2");
        Assert.Equal(6, UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex);
    }

    /// <summary>
    /// With level 2 current and no cars to bust, Chase must show Busted: 0/0, move
    /// CurrentCurrentLevel to 3 and unlock level 3 on arrival, then load levelComplete within a
    /// second.
    /// </summary>
    [Fact]
    public void ChaseWithNoCarsLeftSavesAndUnlocksTheNextLevel()
    {
        Assert.Contains("Busted: 0/0", Play.Start("Chase", () => PlayerPrefs.SetInt("CurrentCurrentLevel", 2)));
        Assert.Equal(3, PlayerPrefs.GetInt("CurrentCurrentLevel"));
        Assert.Equal(0, PlayerPrefs.GetInt("Level3Locked"));
        Play.Do("wait 1");
        Assert.Equal("levelComplete", Play.Scene);
    }
}
