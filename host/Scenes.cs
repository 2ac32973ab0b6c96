// The Menu and Game scenes and the prefabs the scripts load, built in code as Unity's editor would
// hold them: every object and value the scripts read, blank placeholders for art, audio and effects.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the Menu and Game scenes and every prefab the scripts load by name, registering each
/// builder with Engine, which calls it when the scene loads or the prefab is requested. Each scene
/// builder first clears the command registry. It then creates objects through Go and its helpers
/// and fills the scripts' public fields as the inspector would. Btn and Wire record every button
/// under the command text that Commands accepts, so a typed tap works only while its button is
/// active. Mission, Target and Enemies derive the fifteen challenges from their index, so the
/// menu's challenge labels and the Game scene's mission data come from one formula.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Game", Game);
        // Player and enemy cars share one builder. The nine NewCar names and the eight enemy names
        // all register under NewCars/, and each closure keeps its own name because foreach gives a
        // fresh variable on each pass.
        foreach (var name in Enumerable.Range(1, 9).Select(i => "NewCar" + i).Concat(BasicEnemies).Concat(MainEnemies))
            Engine.RegisterPrefab("NewCars/" + name, () => Car(name));
        // n copies i so that each closure keeps its own number; capturing the loop variable itself
        // would give every Vehicle prefab the final value 11.
        for (int i = 1; i <= 10; i++) { int n = i; Engine.RegisterPrefab("Prefabs/Vehicle" + n, () => Vehicle(n)); }
        // Same copy as above; obstacle prefabs have no folder prefix.
        for (int i = 1; i <= 8; i++) { int n = i; Engine.RegisterPrefab("ObstacleType" + n, () => Obstacle(n)); }
        // The standalone health bar has no parent; each car builds its own bar through the same
        // method.
        Engine.RegisterPrefab("PlayerHealth", () => Healthbar(null, "PlayerHealth"));
        Engine.RegisterPrefab("Coinset", Coinset);
        Engine.RegisterPrefab("Coinobj", () => Pickup("Coinobj", "Dummycoin"));
        Engine.RegisterPrefab("Booster", Booster);
        Engine.RegisterPrefab("MultiplayerCheckpoint", Checkpoint);
    }

    static readonly string[] BasicEnemies = { "Enemycar1", "Enemycar2", "Enemycar3" };
    /// <summary>
    /// Order matters: Enemies picks MainEnemies[i % 3], so only the first three are chosen by
    /// index. Policecar and Petroltank come in through UI indices 8 and 9.
    /// </summary>
    static readonly string[] MainEnemies = { "Maincar1", "Maincar2", "Maincar3", "Policecar", "Petroltank" };

    // ---- building blocks

    static GameObject Go(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        // Position is set after parenting, so x, y and z are relative to the parent; deactivating
        // comes last.
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        if (!active) go.SetActive(false);
        return go;
    }

    static Text Txt(GameObject parent, string name, string text = "", bool active = true)
    {
        var t = Go(name, parent, active).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(GameObject parent, string name, bool filled = false, bool active = true)
    {
        var image = Go(name, parent, active).AddComponent<Image>();
        // Every image gets a placeholder sprite named after its object, which the show tree prints
        // in parentheses unless the image is filled.
        image.sprite = Art(name);
        if (filled) image.type = Image.Type.Filled;
        return image;
    }

    /// <summary>A button; action is "Class.Method" (with arg, where it passes one) or "open Class".</summary>
    static GameObject Btn(GameObject parent, string name, string action, string arg = null, bool active = true)
    {
        var go = Go(name, parent, active);
        go.AddComponent<Button>();
        // A null action makes a button with no command, so no typed line can tap it; the unlock
        // and buy buttons are built this way.
        if (action != null) Wire(go, action, arg);
        return go;
    }

    static void Wire(GameObject button, string action, string arg = null)
    {
        // An "open X" action is stored unchanged; any other action gets a "tap " prefix and its
        // argument after a space. ("Missionselectionpage.Challengeclicked", "3") becomes "tap
        // Missionselectionpage.Challengeclicked 3", the text that Commands.Tap checks.
        Commands.Wire(button, (action.StartsWith("open ") ? "" : "tap ") + action + (arg == null ? "" : " " + arg));
    }

    static T Page<T>(GameObject canvas, string name) where T : MonoBehaviour, new()
    {
        var go = Go(name, canvas);
        // Each page gets an Animator beside its script, which the scene builders copy into
        // Setanim.
        go.AddComponent<Animator>();
        return go.AddComponent<T>();
    }

    static GameObject Effect(string name, GameObject parent, float seconds)
    {
        var go = Go(name, parent, false);
        // Effects start inactive and carry a Disableit holding the given number of seconds.
        go.AddComponent<Disableit>().Timedelay = seconds;
        return go;
    }

    static BoxCollider Box(GameObject go, float sx, float sy, float sz, float cy = 0, float cz = 0, bool trigger = false)
    {
        // cy and cz move the centre up and along z; x always stays centred.
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(sx, sy, sz);
        box.center = new Vector3(0, cy, cz);
        box.isTrigger = trigger;
        return box;
    }

    static T[] Many<T>(int count, Func<int, T> make) { return Enumerable.Range(0, count).Select(make).ToArray(); }
    /// <summary>
    /// A placeholder sprite that carries only a name, which is what show can print.
    /// </summary>
    static Sprite Art(string name) { return new Sprite { name = name }; }
    /// <summary>
    /// Clip names take a one-based suffix, so Clips("Voice", 11) gives Voice1 to Voice11.
    /// </summary>
    static AudioClip[] Clips(string name, int count) { return Many(count, i => new AudioClip { name = name + (i + 1) }); }
    static AudioSource Sound(GameObject parent, string name) { return Go(name, parent).AddComponent<AudioSource>(); }

    // ---- the data the inspector holds

    static UIcontrol.Missiondata Mission(int i)
    {
        // Every value follows from the index i (0 to 14). The type cycles every four challenges,
        // time and basic target rise every four, the main target every eight, and the reward by
        // 100 each. For i = 5: type value 1, time 60 + 10 = 70, basic target 2 + 1 = 3, main
        // target 1 + 0 = 1, reward 500 + 500 = 1000.
        return new UIcontrol.Missiondata
        {
            Currentmissintype = (UIcontrol.Missiondata.Missiontype)(i % 4),
            Missiontime = 60 + 10 * (i / 4),
            EnemyBasicTargetValue = 2 + i / 4,
            EnemyMainTargetValue = 1 + i / 8,
            Missionrewardvalue = 500 + 100 * i
        };
    }

    static string Target(int i)
    {
        var m = Mission(i);
        // The labels read the same Mission values, so a challenge's menu text matches its Game
        // data; the default case covers the type value that has no case of its own.
        switch (m.Currentmissintype)
        {
            case UIcontrol.Missiondata.Missiontype.DestroyBasic: return "Destroy " + m.EnemyBasicTargetValue + " enemies";
            case UIcontrol.Missiondata.Missiontype.DestoryMain: return "Destroy " + m.EnemyMainTargetValue + " main enemies";
            case UIcontrol.Missiondata.Missiontype.Survive: return "Survive " + m.Missiontime + " seconds";
            default: return "Destroy " + m.EnemyBasicTargetValue + " enemies in " + m.Missiontime + " seconds";
        }
    }

    /// <summary>Two enemies a challenge; the destroy-main ones bring the car their picture names.</summary>
    static CreateAIplayer.EnemyGenerationHandler Enemies(int i)
    {
        // When i % 4 == 1 the UI index cycles 8, 9, 2 over successive such challenges; otherwise
        // it is i % 8. So i = 1 gives 8, i = 5 gives 9, i = 9 gives 2, i = 13 gives 8 again, and i
        // = 6 gives 6.
        int ui = i % 4 == 1 ? new[] { 8, 9, 2 }[i / 4 % 3] : i % 8;
        // Index 8 picks Policecar and 9 Petroltank; anything else takes MainEnemies[i % 3]. For i
        // = 9 that gives ui 2 and Maincar1, because 9 % 3 = 0.
        string name = ui == 8 ? "Policecar" : ui == 9 ? "Petroltank" : MainEnemies[i % 3];
        // Both enemies are the same car, and delays and spawn positions pair by index: the first
        // at 10 with position 1, the second at 30 with position 0.
        return new CreateAIplayer.EnemyGenerationHandler
        {
            TotalEnemies = 2,
            DelayTimeToCreate = new float[] { 10, 30 },
            EnemyNames = new[] { name, name },
            EnemyCreatePos = new[] { 1, 0 },
            EnemyIndexForUI = ui
        };
    }

    // ---- Menu

    static void Menu()
    {
        // Runs before any Btn call, so the buttons of the previous scene stop being accepted.
        Commands.Forget();
        Go("Main Camera").AddComponent<Camera>();
        Go("AdManager").AddComponent<AdManager>();
        var music = Go("Menumusic");
        music.AddComponent<AudioSource>();
        var canvas = Go("Canvas");
        var background = Img(canvas, "Background");
        var fade = Effect("Fade", canvas, 1);
        fade.AddComponent<Image>();
        var loading = Go("Loading", canvas);
        Txt(loading, "Loadingtext", "LOADING...");

        var menu = Page<Menupage>(canvas, "Menupage");
        menu.Setanim = menu.GetComponent<Animator>();
        menu.Fadeobj = fade;
        menu.AudiosourceMenu = music;
        menu.Bgimage = background;
        // Fullimg is the background's own placeholder sprite; Blurimg is a separate one.
        menu.Fullimg = background.sprite;
        menu.Blurimg = Art("Backgroundblur");
        menu.Loadingset = loading;
        Btn(menu.gameObject, "Play", "Menupage.ShowModesNow").AddComponent<Buttonanim>().delayvalue = 0.2f;
        Btn(menu.gameObject, "Freeride", "Menupage.ShowDayNightmodepage").AddComponent<Buttonanim>().delayvalue = 0.3f;
        Btn(menu.gameObject, "Settings", "Menupage.ShowSettingsnow");
        Btn(menu.gameObject, "Achievements", "Menupage.Showachievements");
        Btn(menu.gameObject, "Leaderboard", "Menupage.Showleaderboard");
        // An open button: "open Profilepage" activates the object carrying the Profilepage
        // component built below.
        Btn(menu.gameObject, "Profile", "open Profilepage");

        var modes = Page<Modeselectionpage>(canvas, "Modeselectionpage");
        modes.Setanim = modes.GetComponent<Animator>();
        modes.Availablecahtext = Txt(modes.gameObject, "Cash");
        Btn(modes.gameObject, "Endless", "Modeselectionpage.EndLessClick");
        Btn(modes.gameObject, "Challenges", "Modeselectionpage.ShowChallengeselection");
        Btn(modes.gameObject, "Daynight", "Modeselectionpage.ShowDayNightmodeselection");
        Btn(modes.gameObject, "Multiplayer", "Modeselectionpage.Multiplayerbuttonclick");
        Btn(modes.gameObject, "Store", "Modeselectionpage.ShowStorenow");
        Btn(modes.gameObject, "Back", "Modeselectionpage.ShowMenunow");

        var levels = Page<Missionselectionpage>(canvas, "Missionselectionpage");
        levels.Setanim = levels.GetComponent<Animator>();
        levels.Availablecahtext = Txt(levels.gameObject, "Cash");
        levels.Levelscontainer = Go("Challenges", levels.gameObject);
        levels.Totallocks = new List<GameObject>();
        levels.LvlTitles = new List<GameObject>();
        levels.LvlTargets = new List<Text>();
        for (int i = 0; i < 15; i++)
        {
            // Each of the 15 buttons passes its zero-based index, so Challenge1 answers "tap
            // Missionselectionpage.Challengeclicked 0".
            var level = Btn(levels.Levelscontainer, "Challenge" + (i + 1), "Missionselectionpage.Challengeclicked", i.ToString());
            // Locks, titles and targets are added in button order, so list index i belongs to
            // Challenge i + 1.
            levels.Totallocks.Add(Go("Lock", level));
            levels.LvlTitles.Add(Txt(level, "Title", "CHALLENGE " + (i + 1)).gameObject);
            levels.LvlTargets.Add(Txt(level, "Target", Target(i)));
        }
        levels._scrollrectref = Go("Scrollbar", levels.gameObject).AddComponent<Scrollbar>();
        // The unlock buttons have no command; they only carry a Checkunlockbutton holding their
        // kind.
        levels.Unlockallchallenges = Btn(levels.gameObject, "Unlockallchallenges", null);
        levels.Unlockallchallenges.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallchallenges;
        Btn(levels.gameObject, "Store", "Missionselectionpage.ShowStorenow");
        Btn(levels.gameObject, "Back", "Missionselectionpage.Showmodenow");
        Btn(levels.gameObject, "Home", "Missionselectionpage.ShowMenunow");

        var daynight = Page<Daynightmodeselection>(canvas, "Daynightmodeselection");
        daynight.Setanim = daynight.GetComponent<Animator>();
        // The day buttons pass "false" and the night buttons "true" to the same two methods, so
        // each of the four has its own command text.
        daynight.Daymodeoneway = Btn(daynight.gameObject, "Daymodeoneway", "Daynightmodeselection.Onewayclicked", "false");
        daynight.Daymodetwoway = Btn(daynight.gameObject, "Daymodetwoway", "Daynightmodeselection.Twowayclicked", "false");
        daynight.Nightmodeoneway = Btn(daynight.gameObject, "Nightmodeoneway", "Daynightmodeselection.Onewayclicked", "true");
        daynight.Nightmodetwoway = Btn(daynight.gameObject, "Nightmodetwoway", "Daynightmodeselection.Twowayclicked", "true");
        Btn(daynight.gameObject, "Back", "Daynightmodeselection.Showmodespage");

        var cars = Page<Upgradepage>(canvas, "Upgradepage");
        cars.Setanim = cars.GetComponent<Animator>();
        cars.Availablecahtext = Txt(cars.gameObject, "Cash");
        // Nine car slots, as many as the NewCar prefabs.
        cars.Allcars = Many(9, i => Go("Car" + (i + 1), cars.gameObject));
        cars.Lockobj = Go("Lock", cars.gameObject);
        Btn(cars.gameObject, "Previous", "Upgradepage.Previouscar");
        Btn(cars.gameObject, "Next", "Upgradepage.Nextcar");
        Btn(cars.gameObject, "Race", "Upgradepage.Startrace");
        Btn(cars.gameObject, "Back", "Upgradepage.BackBtnClick");
        Btn(cars.gameObject, "Unlockallcars", null).AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallbikes;

        var store = Page<Storepage>(canvas, "Storepage");
        store.Setanim = store.GetComponent<Animator>();
        store.BuyBtns = Many(6, i => Btn(store.gameObject, "Buy" + (i + 1), null));
        // Buy3 and Buy6, indices 2 and 5, start not interactable.
        store.BuyBtns[2].GetComponent<Button>().interactable = false;
        store.BuyBtns[5].GetComponent<Button>().interactable = false;
        Btn(store.gameObject, "Back", "Storepage.BackBtnClick");

        var settings = Page<Settingspage>(canvas, "Settingspage");
        settings.Setanim = settings.GetComponent<Animator>();
        settings.Soundon = Btn(settings.gameObject, "Soundon", "Settingspage.Soundonfunc");
        settings.Soundoff = Btn(settings.gameObject, "Soundoff", "Settingspage.Soundofffunc");
        Btn(settings.gameObject, "Back", "Settingspage.ShowMenunow");

        var profile = Go("Profilepage", canvas).AddComponent<Profilepage>();
        // A typed name reaches this field through "type Profilepage._Inputfieldref ...".
        profile._Inputfieldref = Go("Name", profile.gameObject).AddComponent<InputField>();
        profile.Validationtext = Txt(profile.gameObject, "Validation", "Name should contain more than 3 letters");
        // The picture buttons pass 0, 1 and 2.
        for (int i = 0; i < 3; i++) Btn(profile.gameObject, "Picture" + (i + 1), "Profilepage.Selecteduserpic", i.ToString());
        Btn(profile.gameObject, "Continue", "Profilepage.Continuebuttonclicked");
    }

    // ---- Game

    static void Game()
    {
        Commands.Forget();
        var sun = Go("Directional Light").AddComponent<Light>();
        RenderSettings.skybox = new Material { name = "Daysky" };
        // Ambient light and fog share one day colour; UIcontrol holds separate night values below.
        RenderSettings.ambientLight = RenderSettings.fogColor = new Color(0.7f, 0.75f, 0.8f);
        Go("Createplayer").AddComponent<Createplayer>();
        var look = Go("Lookpoint", y: 1);
        var path = Go("Intropath").AddComponent<iTweenPath>();
        path.pathName = "Path";
        // The intro path's nodes close in from (12, 14, -36) to (0, 6, -12), near Lookpoint at (0,
        // 1, 0).
        path.nodes = new List<Vector3> { new Vector3(12, 14, -36), new Vector3(4, 9, -22), new Vector3(0, 6, -12) };
        var rig = Go("Camerarig", x: 20, y: 20, z: -50);
        var follow = rig.AddComponent<Camfollow>();
        follow.Cameranim = rig.AddComponent<Animator>();
        follow._Camobj = Go("Camera", rig).AddComponent<Camera>();
        follow.Boostereffect = Go("Boostereffect", rig);
        follow.Lookobj = look.transform;

        var traffic = Go("AIvehilcecontrol").AddComponent<AIvehilcecontrol>();
        // Every list the traffic script holds starts as an empty list rather than null.
        traffic.Allvehilces = new List<GameObject>();
        traffic.Coinsets = new List<GameObject>();
        traffic.Boosters = new List<GameObject>();
        traffic.Poolvehicles = new List<GameObject>();
        traffic.Vehicleindex = new List<int>();
        traffic.Allvehiclesrigidbodies = new List<Rigidbody>();
        traffic.ObstacleParent = Go("Obstacles");
        traffic.MainEnemyParent = Go("Mainenemies");
        traffic.BasicEnemyParent = Go("Basicenemies");

        var enemies = Go("CreateAIplayer").AddComponent<CreateAIplayer>();
        enemies.EnemyBasicNames = BasicEnemies;
        enemies.EnemyMainNames = MainEnemies;
        // Fifteen enemy plans, index-matched with the fifteen missions in Allmissions.
        enemies.EnemyGenerateList = Many(15, Enemies);

        var manager = Go("GameManager").AddComponent<GameManager>();
        manager.CarBlastEffect = Many(3, i => Go("Carblast" + (i + 1), manager.gameObject, false));
        manager.Blasteffect = Effect("Blast", manager.gameObject, 2);
        manager.BasicEnemyBulletTypes = new[] { Bullettype.Bullet, Bullettype.Fireball, Bullettype.Laser };

        var loop = Go("Loopcontrol").AddComponent<Loopcontrol>();
        // Three tracks, built inactive. Each has a trigger tagged Attachtrack placed 1000 units
        // along z, 40 by 40 across and 2 deep.
        loop.Alltracks = Many(3, i =>
        {
            var track = Go("Track" + (i + 1), active: false);
            var trigger = Go("Trigger", track, z: 1000);
            trigger.tag = "Attachtrack";
            Box(trigger, 40, 40, 2, trigger: true);
            track.AddComponent<Trackpiece>().Triggerobj = trigger;
            return track;
        });
        Go("Coinpool").AddComponent<Coinpool>();
        Go("AdManager").AddComponent<AdManager>();

        var canvas = Go("Canvas");
        var ui = canvas.AddComponent<UIcontrol>();
        ui.Directionlightref = sun;
        ui.Nightcolor = new Color(0.1f, 0.1f, 0.25f);
        ui.Nightfogcolor = new Color(0.05f, 0.05f, 0.15f);
        ui.Directionlightcolor = new Color(0.3f, 0.3f, 0.5f);
        ui.Nightskybox = new Material { name = "Nightsky" };
        ui.Playbgaudiosource = Sound(canvas, "Music");
        ui.Allclips = Clips("Music", 2);
        ui.Allmissions = Many(15, Mission);
        // Ten pictures, Targetcar0 to Targetcar9, indexed from zero; Enemies only produces UI
        // indices 0 to 9, so each one has a picture.
        ui.TargetMainCars = Many(10, i => Art("Targetcar" + i));
        ui.Count3 = Art("3");
        ui.Count2 = Art("2");
        ui.Count1 = Art("1");
        ui.Countgo = Art("GO");

        var hud = Go("Hud", canvas);
        ui.Bikespeedtext = Txt(hud, "Speed", "0");
        ui.Ingamedistancetravelled = Txt(hud, "Distance", "0");
        ui.Ingamecollectedcoins = Txt(hud, "Coins", "0");
        ui.Introtext = Txt(canvas, "Introtext");
        // Five score texts, each on its own inactive effect object with a one-second delay.
        ui.Scoretexts = Many(5, i => Effect("Score" + (i + 1), canvas, 1).AddComponent<Text>());
        ui.Experttextobj = Effect("Expert", canvas, 1.5f);
        ui.Experttext = Txt(ui.Experttextobj, "Experttext");
        ui.Countdownset = Effect("Countdown", canvas, 5);
        ui.Countdownimg = Img(ui.Countdownset, "Count");

        var controls = ui.Ingamecontrols = Go("Ingamecontrols", canvas);
        ui.Boosterfillimg = Img(controls, "Boosterbar", filled: true);
        ui.Boosterfillimg.fillAmount = 0;
        Btn(controls, "Accelerate", "UIcontrol.Accelnow");
        // Hold buttons carry a press and a release command, so "tap UIcontrol.Deaccel" and "tap
        // UIcontrol.Disablebooster" are both accepted while Brake shows; Booster shares the same
        // release command.
        Wire(Btn(controls, "Brake", "UIcontrol.Deaccel"), "UIcontrol.Disablebooster");
        Wire(Btn(controls, "Booster", "UIcontrol.BoosterClicked"), "UIcontrol.Disablebooster");
        Wire(Btn(controls, "Fire", "UIcontrol.FireDown"), "UIcontrol.FireUp");
        Btn(controls, "Pause", "UIcontrol.Showpauseset");
        Btn(controls, "View", "Camfollow.Checkcamveiew");
        // Both steering sets and the two switch buttons below start inactive, so none of their
        // commands is accepted until something activates them.
        ui.Tiltcontrols = Go("Tiltcontrols", controls, false);
        Txt(ui.Tiltcontrols, "Tilthint", "TILT TO STEER");
        ui.Arrowkeycontrols = Go("Arrowkeys", controls, false);
        Wire(Btn(ui.Arrowkeycontrols, "Left", "UIcontrol.Leftmove"), "UIcontrol.Idlenow");
        Wire(Btn(ui.Arrowkeycontrols, "Right", "UIcontrol.Rightmove"), "UIcontrol.Idlenow");
        ui.Arrowcontrolbutton = Btn(controls, "Arrowsbutton", "UIcontrol.ShowTitlcontrol", active: false);
        ui.Tiltcontrolbutton = Btn(controls, "Tiltbutton", "UIcontrol.Showarrowcontrol", active: false);

        ui.Missionobj = Go("Mission", canvas, false);
        ui.MissionText = Txt(ui.Missionobj, "Missiontext");
        ui.Missiontimerobj = Go("Missiontimer", canvas);
        // One Text serves as both Missiontimershowtext and Missiontimertext.
        ui.Missiontimershowtext = ui.Missiontimertext = Txt(ui.Missiontimerobj, "Time");
        // The kill counters stack 40 units apart at y -40 and -80, and the timer slot follows at
        // -120.
        ui.MissionBasicEnemyObj = Go("Basickills", canvas, y: -40);
        ui.MissionBasicEnemyTxt = Txt(ui.MissionBasicEnemyObj, "Count");
        ui.TargetBasicCar = Img(ui.MissionBasicEnemyObj, "Basiccar").gameObject;
        ui.MissionMainEnemyObj = Go("Mainkills", canvas, y: -80);
        ui.MissionMainEnemeyTxt = Txt(ui.MissionMainEnemyObj, "Count");
        ui.TargetMainCar = Img(ui.MissionMainEnemyObj, "Maincar").gameObject;
        ui.MissionTimerDummy = Go("Timerslot", canvas, false, y: -120);

        ui.Multiplayerset = Go("Multiplayer", canvas);
        ui.Playericon = Img(ui.Multiplayerset, "Playericon").gameObject;
        ui.AIplayericon = Img(ui.Multiplayerset, "Rivalicon").gameObject;
        ui.Camerahelpobj = Go("Camerahelp", canvas, false);
        Txt(ui.Camerahelpobj, "Hint", "TAP VIEW TO CHANGE THE CAMERA");
        ui.Glasseffectimage = Img(canvas, "Glasseffect", active: false).gameObject;

        // Pause, help, resume and results start inactive, so their buttons are refused until those
        // sets are shown.
        ui.Pauseset = Go("Pause", canvas, false);
        Btn(ui.Pauseset, "Resume", "UIcontrol.Hidepauseset");
        Btn(ui.Pauseset, "Home", "UIcontrol.Homeclicked");
        Btn(ui.Pauseset, "Help", "UIcontrol.ShowHelp");
        Btn(ui.Pauseset, "Moregames", "UIcontrol.Showmoregamesfunc");
        ui.HelpObj = Go("Help", canvas, false);
        Btn(ui.HelpObj, "Ok", "UIcontrol.HelpOkClik");

        ui.Resumpageset = Go("Resumepage", canvas, false);
        ui.Resumeimage = Img(ui.Resumpageset, "Timer", filled: true);
        Btn(ui.Resumpageset, "Watchvideo", "UIcontrol.watchvideobuttonclicked");

        var results = ui.Levelcompleteset = Go("Results", canvas, false);
        ui.ResultsTitle = Txt(results, "Title", "RESULTS").gameObject;
        ui.Collectedcoins = Txt(results, "Coins");
        ui.Travelleddistance = Txt(results, "Distance");
        ui.Overtakecounttext = Txt(results, "Kills");
        ui.Totalcoins = Txt(results, "Cash");
        ui.Multiplayertextobj = Go("Outcome", results);
        ui.Multiplayertext = Txt(ui.Multiplayertextobj, "Outcometext");
        ui.YouLossObj = Go("Youlose", results, false);
        Txt(ui.YouLossObj, "Text", "CHALLENGE FAILED");
        // The Next button's label Text is assigned to both RetryRNextBtn and Nextbuttontext.
        ui.RetryRNextBtn = ui.Nextbuttontext = Txt(Btn(results, "Next", "UIcontrol.Nextbuttonclicked"), "Label");
        Btn(results, "Rewardvideo", "UIcontrol.watchvideoRewardclicked");
        ui.Unlockallchallengesbtn = Btn(results, "Unlockallchallenges", null);
        ui.Unlockallchallengesbtn.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallchallenges;
        ui.Unlockallbikebtn = Btn(results, "Unlockallcars", null);
        ui.Unlockallbikebtn.AddComponent<Checkunlockbutton>()._Currentbuttonstatus = Checkunlockbutton.Buttonstats.unlockallbikes;
        ui.Loadingset = Go("Loading", canvas);
        Txt(ui.Loadingset, "Loadingtext", "LOADING...");
    }

    // ---- prefabs

    static GameObject Healthbar(GameObject parent, string name)
    {
        // Sits 3 units above its parent; the filled Bar is what the show tree reports as "fill".
        var bar = Go(name, parent, y: 3);
        bar.AddComponent<PlayerHealthHandler>().Healthbar = Img(bar, "Bar", filled: true);
        return bar;
    }

    /// <summary>One car for the player and the enemies: Createplayer and CreateAIplayer strip the other side.</summary>
    static GameObject Car(string name)
    {
        // One object carries the scripts for both sides. Gamecontrol and AIcontrol share the same
        // body, chassis, sounds, effects and health bar, and the turret holds both the player and
        // AI turret controllers.
        var root = Go(name);
        var body = root.AddComponent<Rigidbody>();
        Box(root, 2, 1.5f, 4, cy: 0.75f);
        var model = Go("Body", root);
        var chasis = Go("Chasis", root);
        var sounds = Go("Sounds", root);
        var light = Go("Sportlight", root, y: 1, z: 2).AddComponent<Light>();
        // Three coin effects, shared by Gamecontrol and AIcontrol.
        var coineffects = Many(3, i => Effect("Coineffect" + (i + 1), root, 1));
        var health = Healthbar(root, "Healthbar");
        var turret = Go("Turret", root, y: 1.6f);
        var aim = Go("Aim", root, false, y: 2);
        var mark = Go("Enemymark", root, false, y: 3.5f);
        var minimap = Go("Minimapcam", root);
        minimap.AddComponent<Camera>();
        var follow = minimap.AddComponent<Followcam>();
        follow.Playeobj = root;
        follow.Height = 40;

        var playerturret = turret.AddComponent<PlayerTurretController>();
        playerturret.Turretobj = turret.transform;
        turret.AddComponent<AITurretController>().Turretobj = turret.transform;
        turret.AddComponent<PlayerFireController>().Muzzleeffect = Go("Muzzle", turret, false);
        var gun = root.AddComponent<AIFireController>();
        // Effect objects are named by casting 0, 1 and 2 to Bullettype, so each takes the name of
        // that enum value.
        gun.Shoteffects = Many(3, i => Go(((Bullettype)i).ToString(), turret, false));

        var player = root.AddComponent<Gamecontrol>();
        player._Bikerigidbody = body;
        player.Carbody = model;
        player.Carjumpanim = model.AddComponent<Animator>();
        player.Chasisobj = chasis;
        player.Handsobj = Go("Hands", root, false);
        player.Fpsviewobj = Go("Fpsview", root, y: 1.2f, z: 0.5f);
        player.Shieldobj = Go("Shield", root, false);
        player.Nitroeffect = Go("Nitro", root, false);
        player.Magneteffect = Go("Magnet", root, false);
        player.Sportlightobj = light;
        player.Coineffect = coineffects;
        player.Allwheels = Many(4, i => Go("Wheel" + (i + 1), chasis).transform);
        player.Allwheelparticles = Many(2, i => Go("Wheelparticle" + (i + 1), chasis, false).transform);
        player.Bikesound = Sound(sounds, "Engine");
        player.Nitrosound = Sound(sounds, "Nitro");
        player.Crashsound = Sound(sounds, "Crash");
        player.Playervoicesource = Sound(sounds, "Voice");
        player.Landsoundsource = Sound(sounds, "Land");
        player.Crashsounds = Clips("Crash", 2);
        player.Playervoiceclips = Clips("Voice", 11);
        player.Carlandclips = Clips("Land", 2);
        player.PlayerHealthObj = health;

        var ai = root.AddComponent<AIcontrol>();
        ai._Bikerigidbody = body;
        ai.Carbody = model;
        // The AI's Playeranim is the same Animator as the player's Carjumpanim on the Body model.
        ai.Playeranim = player.Carjumpanim;
        ai.Chasisobj = chasis;
        ai.Shieldobj = player.Shieldobj;
        ai.Nitroeffect = player.Nitroeffect;
        ai.Sportlightobj = light;
        ai.Coineffect = coineffects;
        ai.Fpsviewobj = player.Fpsviewobj;
        ai.Bikesound = player.Bikesound;
        ai.Nitrosound = player.Nitrosound;
        ai.Crashsound = player.Crashsound;
        ai.Playervoicesource = player.Playervoicesource;
        ai.Crashsounds = player.Crashsounds;
        ai.Playervoiceclips = player.Playervoiceclips;
        ai.AIFireControlRef = gun;
        ai.PlayerHealthObj = health;
        ai.TargetAimObj = aim;
        ai.EnemyIdentifyObj = mark;
        return root;
    }

    /// <summary>Traffic: the car is child 0, tagged "AI", with an overtake trigger across the road.</summary>
    static GameObject Vehicle(int n)
    {
        var root = Go("Vehicle" + n);
        var car = Go("Car", root);
        car.tag = "AI";
        var mover = car.AddComponent<MovingAICar>();
        mover._Carrigidbody = car.AddComponent<Rigidbody>();
        Box(car, 2, 2, 4.5f, cy: 1);
        mover.Bodyobj = Go("Body", car);
        mover.Carsound = Sound(car, "Sound");
        // Vehicles 8 to 10 get a trigger named HeavyScoretrigger; both names share the
        // Scoretrigger tag.
        var trigger = Go(n > 7 ? "HeavyScoretrigger" : "Scoretrigger", car);
        trigger.tag = "Scoretrigger";
        // The trigger is 12 wide and 1 deep, centred 3 units behind the car's origin along z.
        Box(trigger, 12, 2, 1, cy: 1, cz: -3, trigger: true);
        // Only Vehicle3, Vehicle6 and Vehicle9 get a Ramp child.
        if (n % 3 == 0) mover.Rampobj = Go("Ramp", car);
        return root;
    }

    static GameObject Obstacle(int n)
    {
        var root = Go("ObstacleType" + n);
        // n from 1 to 8 maps onto kinds 0 to 3 twice: ObstacleType1 and 5 are kind 0, 2 and 6 are
        // kind 1, 3 and 7 are kind 2, and 4 and 8 are kind 3.
        int kind = (n - 1) % 4;
        // Even kinds build one barricade, at x -3.5 for kind 0 or 3.5 for kind 2, with a hint
        // trigger 10 units back on z. Odd kinds build two barrels.
        if (kind % 2 == 0)
        {
            float x = kind == 0 ? -3.5f : 3.5f;
            var barricade = Go("Barricade", root, x: x);
            barricade.tag = "barricade";
            Box(barricade, 3, 2, 1, cy: 1);
            barricade.AddComponent<ExplodeObstacleHandler>();
            Go("Model", barricade);
            var hint = Go("Hint", root, x: x, z: -10);
            hint.tag = "ObstacleHint";
            Box(hint, 3, 2, 1, cy: 1, trigger: true);
        }
        else
        {
            // Kind 1 places barrels at -0.5 and 1; kind 3 places them at -3 and 3.
            foreach (float x in kind == 1 ? new[] { -0.5f, 1f } : new[] { -3f, 3f })
            {
                var barrel = Go("Barrel", root, x: x);
                barrel.tag = "barrel";
                barrel.AddComponent<Rigidbody>().useGravity = false;
                Box(barrel, 1, 1.5f, 1, cy: 0.75f);
            }
        }
        return root;
    }

    static GameObject Pickup(string name, string tag)
    {
        var go = Go(name);
        go.tag = tag;
        // Loose coins and the coins in sets share this builder; only the tag differs: Dummycoin
        // for Coinobj and Coin inside sets.
        Box(go, 2, 2, 1, cy: 1, trigger: true);
        go.AddComponent<RotateObject>().RoteationSpeed = 180;
        return go;
    }

    static GameObject Coinset()
    {
        var root = Go("Coinset");
        var set = root.AddComponent<Coinset>();
        set._Coinsetrigidbody = root.AddComponent<Rigidbody>();
        set.Allcoins = Many(10, i =>
        {
            var coin = Pickup("Coin" + (i + 1), "Coin");
            coin.transform.SetParent(root.transform);
            // Ten coins in a line, 6 units apart along z, from 0 to 54.
            coin.transform.localPosition = new Vector3(0, 0, i * 6);
            return coin;
        });
        // The Animators are added in coin order, so Allanimators[i] belongs to Allcoins[i].
        set.Allanimators = set.Allcoins.Select(c => c.AddComponent<Animator>()).ToArray();
        return root;
    }

    static GameObject Booster()
    {
        var root = Go("Booster");
        var booster = root.AddComponent<Checkbooster>();
        booster._Currentboosterrigidbody = root.AddComponent<Rigidbody>();
        Box(root, 2, 2, 2, trigger: true);
        booster.Boosterobj = Go("Boosterobj", root);
        booster.Boosterobj.AddComponent<RotateScript>();
        booster.Magnetobj = Go("Magnetobj", root);
        // The magnet spins with counterwise -1; the booster keeps the component's default.
        booster.Magnetobj.AddComponent<RotateScript>().counterwise = -1;
        return root;
    }

    static GameObject Checkpoint()
    {
        var root = Go("MultiplayerCheckpoint");
        root.tag = "Multiplayercheckpoint";
        // 30 wide and 10 tall, with the centre raised 5 so that the bottom rests at the object's
        // origin.
        Box(root, 30, 10, 2, cy: 5, trigger: true);
        return root;
    }
}
