/*
 * Builds each scene's objects for the engine's build list: Register pairs every scene name with a
 * builder, and the engine calls that builder while loading. Each builder first calls Shared for
 * the managers all scenes need, then adds its own objects, wires button clicks straight to script
 * methods and fills the scripts' fields, using Set for private ones. Objects made inactive are
 * panels meant to be shown later. Prototype also lays out positions, boxes, paths and cameras for
 * the match.
 */
using System.Linq;
using System.Reflection;
using SWS;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

/// <summary>
/// The host's part of each scene, as the Unity editor's scene would hold it: the objects, components,
/// field values and button wiring that the scripts look up or bind. Art is left out.
/// </summary>
public static class Scenes
{
    /// <summary>The build list; MainMenu is build index 1, levelComplete 5 and LevelFailed 6.</summary>
    public static void Register()
    {
        // Start calls this on every new run; the list is filled only once, so the build indices
        // stay 0 to 8.
        if (Engine.Scenes.Count > 0) return;
        Engine.Scenes.Add(("Loading", Loading));
        Engine.Scenes.Add(("MainMenu", MainMenu));
        // PlayerSelect has only the shared objects, nothing of its own.
        Engine.Scenes.Add(("PlayerSelect", Shared));
        Engine.Scenes.Add(("ModeSelect", ModeSelect));
        Engine.Scenes.Add(("LevelSelect", LevelSelect));
        Engine.Scenes.Add(("levelComplete", LevelComplete));
        Engine.Scenes.Add(("LevelFailed", LevelFailed));
        Engine.Scenes.Add(("prototype", Prototype));
        Engine.Scenes.Add(("Chase", Chase));
    }

    /// <summary>
    /// Made during a scene build, an object's behaviours wake only once the engine activates it
    /// after the build; one made with active false stays asleep until it is activated later.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static Text Label(string name, GameObject parent, string text = "")
    {
        var t = Obj(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    /// <summary>
    /// Every button gets an Image as well; with no onClick given, the button has no listener here.
    /// </summary>
    static Button Btn(string name, GameObject parent, UnityAction onClick = null, bool active = true)
    {
        var g = Obj(name, parent, active);
        g.AddComponent<Image>();
        var b = g.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        return b;
    }

    /// <summary>
    /// An image without a button, so Screen lists it under icons.
    /// </summary>
    static GameObject Icon(string name, GameObject parent)
    {
        var g = Obj(name, parent);
        g.AddComponent<Image>();
        return g;
    }

    /// <summary>Sets a private serialized field, as the inspector does.</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>The objects every scene holds; each singleton destroys its own duplicate.</summary>
    static void Shared()
    {
        // Each scene makes all of these again, so every scene has them even when it is the first
        // one loaded.
        Obj("GlobalGameObject").AddComponent<GlobalGameObject>();
        var music = Obj("MusicManager");
        music.AddComponent<AudioSource>();
        music.AddComponent<MusicManager>().songs = new[]
            { new AudioClip("menu", 30), new AudioClip("match", 30), new AudioClip("enemyPoint", 4), new AudioClip("raidClock", 30) };
        var sound = Obj("SoundManager");
        sound.AddComponent<AudioSource>();
        sound.AddComponent<SoundManager>().soundToPlay = new AudioClip("click", 0.2f);
        var canvas = Obj("PopupCanvas");
        var popup = canvas.AddComponent<PopUpManager>();
        // The popup panel starts inactive, and its heading, message and buttons are made inside
        // it, so they stay hidden until the panel is activated.
        var panel = popup.popUpCanvas = Obj("PopUp", canvas, false);
        popup.popUpHeadingText = Label("Heading", panel);
        popup.popUpMessageText = Label("Message", panel);
        // PopUpManager keeps the buttons' Images, not the Buttons; OKPressed also serves the
        // QuitNo and RateLater answers.
        popup.okButton = Btn("OK", panel, popup.OKPressed).GetComponent<Image>();
        popup.appQuitYesButton = Btn("QuitYes", panel, popup.quitGame).GetComponent<Image>();
        popup.appQuitNoButton = Btn("QuitNo", panel, popup.OKPressed).GetComponent<Image>();
        popup.rateYesButton = Btn("RateYes", panel, popup.RatingYesPressed).GetComponent<Image>();
        popup.rateLaterButton = Btn("RateLater", panel, popup.OKPressed).GetComponent<Image>();
        popup.rateNeverButton = Btn("RateNever", panel, popup.RatingNeverPressed).GetComponent<Image>();
        Obj("AdsInAppManager").AddComponent<AdsInappManager>();
        Obj("CrossPromotion").AddComponent<CrossPromotion>();
    }

    static void MainMenu()
    {
        Shared();
        Obj("RatingManager").AddComponent<RatingManager>();
        var menu = Obj("MainMenuUI").AddComponent<MainMenuUIManager>();
        menu.mode = true;
        var game = menu.GAMEPanel = Obj("GamePanel");
        Btn("Start", game, menu.StartGame);
        Btn("Settings", game, menu.Setting);
        Btn("MoreGames", game, menu.MoreGames);
        Btn("RateUs", game, menu.RateUs);
        Btn("Privacy", game, menu.PrivacyButtonPressed);
        Btn("RemoveAds", game, menu.removeAdsClicked);
        Btn("RestorePurchases", game, menu.restorePurchaseClicked);
        // The settings panel starts hidden; of each on and off pair only the On button starts
        // active.
        var settings = menu.SettingPanel = Obj("SettingPanel", null, false);
        menu.SoundOnBtn = Btn("SoundOn", settings, menu.SoundOn).gameObject;
        menu.SoundOFFBtn = Btn("SoundOff", settings, menu.SoundOFF, false).gameObject;
        menu.MusicOnBtn = Btn("MusicOn", settings, menu.MusicOn).gameObject;
        menu.MusicOFFBtn = Btn("MusicOff", settings, menu.MusicOFF, false).gameObject;
        Btn("Close", settings, menu.Cross);
    }

    static void ModeSelect()
    {
        Shared();
        var mode = Obj("ModeSelect").AddComponent<modeselect>();
        // The lambdas fix the mode number, since a click listener takes no argument.
        Btn("Mode1", null, () => mode.select(1));
        Btn("Mode2", null, () => mode.select(2));
        Btn("Back", null, mode.BackToMain);
    }

    static void LevelSelect()
    {
        Shared();
        var select = Obj("LevelSelect").AddComponent<SelectLevel>();
        var modes = select.modeobject = Obj("Difficulty");
        Btn("Easy", modes, select.easybut);
        Btn("Medium", modes, select.midbut);
        Btn("Hard", modes, select.hardbut);
        Btn("Back", modes, select.LevelBackPressed);
        select.midlock = Icon("MediumLock", modes);
        select.higlock = Icon("HardLock", modes);
        // Panels are easy, medium and hard at indices 0, 1 and 2, all hidden until a difficulty is
        // chosen.
        var panels = new[] { select.easy = Obj("EasyLevels", null, false), select.medium = Obj("MediumLevels", null, false), select.Hard = Obj("HardLevels", null, false) };
        select.levelObjects = new GameObject[18];
        select.levelLocks = new GameObject[18];
        for (int i = 0; i < 18; i++)
        {
            int level = i + 1;
            // level is a fresh copy on each pass, so every lambda keeps its own number: Level7 is
            // i = 6, goes on panel 6 / 6 = 1 (medium) and calls LevelSelected(7).
            select.levelObjects[i] = Btn("Level" + level, panels[i / 6], () => select.LevelSelected(level)).gameObject;
            // Each lock icon is a child of its level button.
            select.levelLocks[i] = Icon("Lock" + level, select.levelObjects[i]);
        }
        // All three back buttons share one name, so a click by name reaches the first enabled one
        // found.
        foreach (var panel in panels) Btn("BackToDifficulty", panel, select.backbut);
    }

    static void Loading()
    {
        Shared();
        var bar = Obj("LoadingBar").AddComponent<Image>();
        // A Filled image at 0 appears as an empty bar on the screen until Loading fills it.
        bar.type = Image.Type.Filled;
        bar.fillAmount = 0;
        Obj("Loading").AddComponent<Loading>().loadingBar = bar;
    }

    static void LevelComplete()
    {
        Shared();
        var done = Obj("LevelCompleted").AddComponent<LevelCompleted>();
        Btn("NextMission", null, done.nextMissionClicked);
        Btn("Replay", null, done.replayClicked);
        Btn("MainMenu", null, done.mainMenuClicked);
    }

    static void LevelFailed()
    {
        Shared();
        var failed = Obj("LevelFailed").AddComponent<LevelFailed>();
        Btn("Replay", null, failed.replayClicked);
        Btn("MainMenu", null, failed.mainMenuClicked);
        Btn("MoreGames", null, failed.MoreGamesPressed);
    }

    static void Chase()
    {
        Shared();
        var chase = Obj("ScriptManager").AddComponent<ScriptManager>();
        chase.timerText = Label("Timer", null);
        chase.bustedCarsText = Label("Busted", null);
        // Pause and Resume share TooglePauseScreen, with true or false.
        Btn("Pause", null, () => chase.TooglePauseScreen(true));
        Btn("Objective", null, chase.Objective);
        // The objective popup and the pause panel are both made active.
        chase.objectivePopup = Obj("ObjectivePopup");
        chase.objectiveText = Label("ObjectiveText", chase.objectivePopup);
        Btn("ObjectiveOK", chase.objectivePopup, chase.OK);
        chase.pausedScreen = Obj("PausePanel");
        Btn("Resume", chase.pausedScreen, () => chase.TooglePauseScreen(false));
        Btn("Replay", chase.pausedScreen, chase.ReplayGame);
        Btn("MainMenu", chase.pausedScreen, chase.MainMenu);
    }

    /// <summary>
    /// The match, on ground at height 430 (the height CameraFollow climbs to). The player's half is
    /// z &lt; 0: the WALK path runs up the middle, where the timestart box starts the raid clock and
    /// the sidestepswitch box turns the player onto the right side path. Its stepswitch box sends the
    /// player across to the left side path, whose sidestepopen box sends it back on a diagonal that
    /// brings the hand onto the defender in the middle. That defender chases the player home through
    /// the trip box and, while the goal button is held, the finish box.
    /// </summary>
    static void Prototype()
    {
        Shared();
        // Every position goes through here, so the ground height 430 is added in one place; height
        // lifts the object above the ground.
        GameObject At(string name, float x, float z, GameObject parent = null, float height = 0)
        {
            var g = Obj(name, parent);
            g.transform.position = new Vector3(x, 430 + height, z);
            return g;
        }
        // A box at ground level, named and tagged alike; with on false its collider starts
        // disabled, as trip and finish do.
        GameObject Box(string tag, float x, float z, bool on = true)
        {
            var g = At(tag, x, z);
            g.tag = tag;
            var box = g.AddComponent<BoxCollider>();
            box.center = new Vector3(0, 1, 0);
            // Boxes on the middle line are 2 wide, others 1: timestart at (0, -5) spans x -1 to 1,
            // z -5.3 to -4.7 and, with the center lifted by 1, y 430 to 432.
            box.size = new Vector3(x == 0 ? 2 : 1, 2, 0.6f);
            box.enabled = on;
            return g;
        }
        // Waypoints become children of the path object, named by the path and index, so WALK0 lies
        // at (0, 430, -8).
        PathManager Path(string name, params (float x, float z)[] points)
        {
            var path = Obj(name).AddComponent<PathManager>();
            path.waypoints = points.Select((p, i) => At(name + i, p.x, p.z, path.gameObject).transform).ToArray();
            return path;
        }
        // Adds an Animation holding an empty clip for each name, keyed by that name, so scripts
        // can play it by name and Screen can report it.
        void Clips(GameObject g, params string[] names)
        {
            var animation = g.AddComponent<Animation>();
            foreach (var n in names) animation.AddClip(new AnimationClip(n), n);
        }

        // Made first, so that its Update runs before the defenders' in each frame.
        var manager = Obj("GameManager");
        var match = manager.AddComponent<mainGamebutton>();
        var ui = manager.AddComponent<MainGameUIManager>();
        var cams = manager.AddComponent<MANGEGAME>();
        // Eighteen inactive level objects, each holding a SpawnPoint at (0, -8), where the player
        // starts.
        var levels = new GameObject[18];
        manager.AddComponent<LevelManager>().Level = levels;
        for (int i = 0; i < 18; i++)
        {
            levels[i] = Obj("Level" + (i + 1), null, false);
            At("SpawnPoint", 0, -8, levels[i]);
        }
        // The order timestart, sidestepswitch, stepswitch, sidestepopen is the order
        // mainGamebutton gets in cube1.
        var cubes = new[] { Box("timestart", 0, -5), Box("sidestepswitch", 0, -2), Box("stepswitch", 1.5f, 2.5f), Box("sidestepopen", -1.5f, 3.5f) };
        // trip at z -1 and finish at z -4 start with their colliders off.
        Box("trip", 0, -1, false);
        Box("finish", 0, -4, false);

        var player = At("Player", 0, -8);
        player.tag = "Player";
        var body = player.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(0.6f, 2, 0.6f);
        Clips(player, "idle", "walk", "sidestepLeft", "sidestepRight", "punchLeft", "punchRight", "taunt", "runBack", "stumble", "crawl", "defeat", "victory");
        player.AddComponent<splineMove>();
        var raider = player.AddComponent<playerscript>();
        // WALK starts at the player's spot (0, -8), passes timestart at z -5 and sidestepswitch at
        // z -2, and ends at (0, 2).
        raider.WALKCont = Path("WALK", (0, -8), (0, -2), (0, 2));
        // SideRight runs along x = 1.5 from z -0.5 to 3.5, through stepswitch at (1.5, 2.5).
        raider.sidecont = Path("SideRight", (1.5f, -0.5f), (1.5f, 3.5f));
        // SideLeft runs along x = -1.5 from z 2.5 to 4.5, through sidestepopen at (-1.5, 3.5).
        raider.side2cont = Path("SideLeft", (-1.5f, 2.5f), (-1.5f, 4.5f));
        // The hand is placed at 0.4 across and 0.5 ahead of the player, 1.2 up, and as the
        // player's child it moves with it.
        var hand = At("hand", 0.4f, -7.5f, player, 1.2f);
        hand.tag = "hand";
        hand.AddComponent<SphereCollider>().radius = 0.25f;

        // Four defenders; Defender2 at (0, 1.5) stands on the middle line, just short of WALK's
        // end at z 2.
        foreach (var (x, z, i) in new[] { (-3f, 4f, 1), (0f, 1.5f, 2), (3f, 4f, 3), (4.5f, 1.5f, 4) })
        {
            var defender = At("Defender" + i, x, z);
            defender.tag = "enemy";
            // Turned 180 degrees about y, to face the player's half at negative z.
            defender.transform.rotation = Quaternion.Euler(0, 180, 0);
            Clips(defender, "sidestepLeft", "sidestepRight", "chase", "tackle", "cheer", "fall", "watch", "sigh");
            defender.AddComponent<CharacterController>().center = new Vector3(0, 0.79f, 0);
            defender.AddComponent<AISCRIPT>();
            defender.AddComponent<NavMeshAgent>();
        }

        // Both player cameras sit under an inactive parent, so neither wakes until that parent is
        // activated.
        var cameras = Obj("PlayerCameras", null, false);
        // At z -12 and 2 up, it starts 4 behind and 2 above the player at z -8, the distance and
        // height given to SmoothFollow below.
        var follow = At("FollowCamera", 0, -12, cameras, 2);
        follow.AddComponent<Camera>();
        follow.AddComponent<AudioListener>();
        var smooth = follow.AddComponent<SmoothFollow>();
        smooth.target = player.transform;
        smooth.distance = 4;
        smooth.height = 2;
        // Both dampings are 3, set through Set since the fields are private.
        Set(smooth, "rotationDamping", 3f);
        Set(smooth, "heightDamping", 3f);
        // The chase camera's Camera and AudioListener start disabled, so only the follow camera's
        // listener is live at first.
        var chase = At("ChaseCamera", 0, -12, cameras, 4.5f);
        chase.AddComponent<Camera>().enabled = false;
        chase.AddComponent<AudioListener>().enabled = false;
        var chaser = chase.AddComponent<CameraFollow>();
        // A child of the player 1.95 up, so the chase camera's target moves with the player.
        chaser.target = At("CameraTarget", 0, -8, player, 1.95f).transform;
        chaser.smoothing = 2;
        chaser.MaxDistance = 5;
        chaser.MinDistance = 3;
        // The cutscene camera is outside PlayerCameras and is active from the start.
        var cutscene = At("Cutscene", 0, -16, null, 5);
        cutscene.AddComponent<Camera>();

        // The HUD starts hidden, both scores showing 00.
        var hud = Obj("HUD", null, false);
        match.ourscore = Label("PlayerScore", hud, "00");
        match.enemyscore = Label("EnemyScore", hud, "00");
        // The clock label goes into a private field, hence Set.
        Set(match, "TimerText", Label("Clock", hud));
        Btn("Pause", hud, ui.pauseClicked);
        cams.Camera = Btn("Camera", hud, cams.CHANGECAM);
        var controls = Obj("Controls", null, false);
        // Walk and Punch start inactive with no listener here; mainGamebutton holds them.
        match.walk = Btn("Walk", controls, null, false);
        match.punch = Btn("Punch", controls, null, false);
        // Four goal buttons, inactive at first, each with an EventTrigger whose entry 0 is
        // PointerDown and entry 1 PointerUp; Host's press and release call these.
        for (int i = 1; i <= 4; i++)
        {
            var goal = Btn("Goal" + i, controls, null, false);
            var trigger = goal.gameObject.AddComponent<EventTrigger>();
            trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerDown });
            trigger.triggers.Add(new EventTrigger.Entry { eventID = EventTriggerType.PointerUp });
            trigger.triggers[0].callback.AddListener(match.OnPointerDown);
            trigger.triggers[1].callback.AddListener(match.OnPointerUP);
            match.goallist.Add(goal);
        }
        // The first goal button is the current one at the start.
        match.goal = match.goallist[0];
        match.starup = Obj("RoundBanner", null, false);
        match.starttext = Label("Round", match.starup);
        ui.pauseCanvas = Obj("PausePanel", null, false);
        Btn("Resume", ui.pauseCanvas, ui.resumeClicked);
        Btn("Replay", ui.pauseCanvas, ui.replayClicked);
        Btn("MainMenu", ui.pauseCanvas, ui.mainMenuClicked);

        // The same 18 level objects go to LevelManager and to the private Level fields of
        // mainGamebutton and MANGEGAME; attack starts as Level1.
        Set(match, "Level", levels);
        match.attack = levels[0];
        match.playersList.Add(player);
        match.Hand = new[] { hand };
        match.cube1 = cubes;
        match.cuTSCENE = cutscene;
        match.adedo = hud;
        match.gameobj = controls;
        match.Playercamera = cameras;
        Set(cams, "Level", levels);
        cams.playersList.Add(player);
        // Came holds the follow camera first and the chase camera second.
        cams.Came = new[] { follow, chase };
    }
}
