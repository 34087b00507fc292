/*
 * Builds the game's three scenes in code and registers each builder with Host under its name, so
 * Host.Load runs the matching builder inside Host.Build and every Awake waits until the whole
 * scene is wired. Register must run before any scene loads, since Gameplay reads LevelContent.
 * Gameplay makes the manager, player, cameras, canvas and ten level roots, then uses the static
 * Level_Manager.levels to choose which root gets a Spawn point and a content builder. Obj and Many
 * make named objects, Clip makes clips of a set length, and Door and Boxes put together the door
 * and box-puzzle pieces.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: the game's three scenes, built in code with the objects and references that
/// their scripts read, and registered under the names the scripts load.
/// </summary>
public static class Scenes
{
    /// <summary>Builds the chosen level's objects under its root, indexed by level.</summary>
    public static Action<Level_Manager, Transform>[] LevelContent;

    public static void Register()
    {
        Host.Register("Splash", () => Obj<SplashScreenScript>("Splash"));
        Host.Register("MainMenu", MainMenu);
        Host.Register("Gameplay", Gameplay);
        // Ten entries, one per level root made in Gameplay; only index 0 builds anything, so any
        // other level gets only its Spawn point because the null entry is skipped.
        LevelContent = new Action<Level_Manager, Transform>[] { Level1, null, null, null, null, null, null, null, null, null };
    }

    public static GameObject Obj(string name, Transform parent = null, bool active = true)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Inside a scene builder the new component's Awake is held back until the whole builder has
    /// finished, so fields set on it right after this call are in place by then.
    /// </summary>
    public static T Obj<T>(string name, Transform parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// One sample per millisecond at 1000 Hz makes the clip's length equal to the given seconds:
    /// 1.5 gives 1500 samples, and 1500 / 1000 = 1.5 s. Fractions below a millisecond are
    /// truncated.
    /// </summary>
    public static AudioClip Clip(string name, float seconds) { return AudioClip.Create(name, (int)(seconds * 1000), 1, 1000, false); }

    public static GameObject[] Many(string name, int count, Transform parent, bool active = true)
    {
        // Names count from 1, so the element at index i is called name + " " + (i + 1); for
        // example, index 0 of "Level" is "Level 1".
        return Enumerable.Range(0, count).Select(i => Obj(name + " " + (i + 1), parent, active)).ToArray();
    }

    static void MainMenu()
    {
        var ui = Obj<UI_Handler>("UI Handler");
        Transform canvas = ui.transform;
        // Panel order is Start, Level Selection, Car Selection, and only the start panel begins
        // active.
        ui.UI = new[] { Obj("Start Panel", canvas), Obj("Level Selection", canvas, false), Obj("Car Selection", canvas, false) };
        // One button per level, under the level selection panel, in level order.
        ui.LevelDefault = Many("Level Button", 10, ui.UI[1].transform).Select(b => b.AddComponent<Button>()).ToArray();
        ui.exitDialog = Obj("Exit Dialog", canvas);
        ui.mask = Obj("Mask", canvas, false);
        ui.loadingImage = Obj("Loading", canvas);
        ui.lockPanel = Obj("Lock Panel", canvas, false);
        ui.Removeaddbutton = Obj("Remove Ads", canvas);
        ui.GP = ui.gameObject.AddComponent<GooglePlugin>();
        // Each lock is made as a child of its level button, so Locks[i] belongs to
        // LevelDefault[i].
        Obj<LockHandler>("Locks", canvas).Locks = ui.LevelDefault.Select(b => Obj("Lock", b.transform)).ToArray();
        Obj<RewardedVideoManager>("Rewarded Video", canvas).ShowVideoButton = Obj("Video Button", ui.UI[1].transform);
    }

    static void Gameplay()
    {
        var manager = Obj("Game Manager");
        manager.tag = "GameController";
        var lm = manager.AddComponent<Level_Manager>();
        var lc = manager.AddComponent<Level_Changer>();
        var audio = manager.AddComponent<AudioManager>();
        manager.AddComponent<AudioSource>();
        manager.AddComponent<LastPlayerSighting>();
        audio.backgroundMusic = Clip("Background", 120);
        // One time and one bonus value per level, each 120 and 50, in the same order as the ten
        // level roots.
        lm.time = Enumerable.Repeat(120f, 10).ToArray();
        lm.Bonus = Enumerable.Repeat(50f, 10).ToArray();

        // The player, its UI and both cameras start inactive, so none of their scripts wake while
        // the scene loads.
        lm.Player = Obj("Player", null, false);
        lm.Player.tag = "Player";
        lm.Player.AddComponent<BoxCollider>();
        lm.Player.AddComponent<Invector.CharacterController.ThirdPersonController>();
        lm.PlayerUI = Obj("Player UI", null, false);
        var hud = Obj<HUDController>("HUD", lm.PlayerUI.transform);
        hud.slots = Many("Objective", 3, hud.transform).Select(o => o.AddComponent<Text>()).ToArray();
        lm.PlayerCamera = Obj<TPCamera>("Player Camera", null, false).gameObject;
        lm.SceneCamera = Obj<Camera>("Scene Camera", null, false).gameObject;

        Transform canvas = Obj("Canvas").transform;
        lc.mask = Obj("Mask", canvas, false);
        var banner = Obj<ObjectiveBanner>("Objective Banner", canvas, false);
        banner.mask = lc.mask;
        banner.audio = audio;
        lm.ObjBanner = new Level_Manager.ObjectiveBanner { banner = banner.gameObject, msg = Obj<Text>("Banner Text", banner.transform) };
        // Seven panels, all inactive at first. Panel 0 holds the objective and level name texts,
        // panels 3 and 4 hold the fail scores, and panel 5 holds the complete score and Next. The
        // example polls panels[4] to detect a failed level.
        lm.panels = Many("Panel", 7, canvas, false);
        lm.panels[5].AddComponent<LevelCompleteAdd>();
        lm.FadeImg = Obj<Image>("Fade", canvas).gameObject;
        lm.FadeImg.AddComponent<Animator>();
        lm.FadeImg.AddComponent<ImageFader>();

        lc.GP = manager.AddComponent<GooglePlugin>();
        lc.removeaddbuttons = Many("Remove Ads", 3, canvas);
        lc.Next = Obj("Next", lm.panels[5].transform);
        lc.Obj_Text = Obj<Text>("Objectives", lm.panels[0].transform);
        lc.Level_Name = Obj<Text>("Level Name", lm.panels[0].transform);
        lc.timeText = Obj<Text>("Time", canvas);
        lc.lvlCompText = Obj<Text>("Complete Score", lm.panels[5].transform);
        lc.lvlFailText1 = Obj<Text>("Fail Score", lm.panels[3].transform);
        lc.lvlFailText2 = Obj<Text>("Fail Score", lm.panels[4].transform);
        lc.Levels = Many("Level", 10, null);
        // Level_Manager.levels is static and indexes the ten roots, so it must be 0 to 9 when this
        // scene builds. The chosen root gets a Spawn point at (0, 0, 2).
        Obj("Spawn", lc.Levels[Level_Manager.levels].transform).transform.position = new Vector3(0, 0, 2);
        // A null entry is skipped by ?., which leaves that level without content.
        LevelContent[Level_Manager.levels]?.Invoke(lm, lc.Levels[Level_Manager.levels].transform);
    }

    /// <summary>Level 1: the first room, the hallway, the cell door and its key, the camera path and the box puzzle.</summary>
    static void Level1(Level_Manager lm, Transform root)
    {
        var level = root.gameObject.AddComponent<L1_script>();
        level.parent = lm;
        // Six flags, one for each entry in Activities below.
        level.objectives = new bool[6];
        level.Boxtext = Obj<Text>("Box Count", Obj("Box Panel", root, false).transform);
        UnlockDoor door = Door("Cell Door", root, 1);
        var puzzle = Obj<Puzzle_Checker>("Puzzle", root, false);
        // Activities order is room trigger, hallway trigger, cell door, dead-end trigger, camera
        // path, puzzle. Only the room trigger and the door start active. The example sends
        // OnTriggerExit to element 0 to complete the first objective.
        level.Activities = new[] { Obj<DetectTriggerMessage>("Room Trigger", root).gameObject, Obj<DetectTrigger>("Hallway Trigger", root, false).gameObject,
            door.gameObject, Obj<DetectTrigger>("Dead End Trigger", root, false).gameObject, Obj<CameraPathAnimator>("Camera Path", root, false).gameObject, puzzle.gameObject };
        puzzle.statue = Obj<RotateAtTargetAngle>("Statue", puzzle.transform).gameObject;
        puzzle.statue.AddComponent<AudioSource>();
        Obj("Flame", puzzle.statue.transform, false);
        puzzle.wall = Obj("Wall", puzzle.transform);
        Obj<Animator>("Wall Door", puzzle.wall.transform);
        puzzle.sceneCam = lm.SceneCamera;
        puzzle.camPosition = Many("Camera Point", 2, puzzle.transform).Select(o => o.transform).ToArray();
        // Four boxes, each paired with its own spot under the puzzle.
        puzzle.puzzleBoxes = Boxes(4, puzzle.transform);
    }

    /// <summary>A door whose keys are its children.</summary>
    public static UnlockDoor Door(string name, Transform parent, int keys, bool active = true)
    {
        var door = Obj<UnlockDoor>(name, parent, active);
        door.gameObject.AddComponent<AudioSource>();
        door.keys = door.transform;
        door.Celldooropensound = Clip("Cell Door Opens", 1.5f);
        // The keys are made after keys is set, but they are children of that same transform, so
        // the door ends up with exactly the given number of keys.
        Many("Key", keys, door.transform);
        return door;
    }

    /// <summary>Box spots, each with four CheckTriggers, and the boxes to push onto them.</summary>
    public static PuzzleBox[] Boxes(int count, Transform parent, bool active = true)
    {
        // The boxes themselves always start active. The active argument applies only to each spot,
        // which is made as a sibling of its box under the same parent and linked to it through
        // spot.box.
        return Many("Box", count, parent).Select(b =>
        {
            var spot = Obj<PuzzleBox>(b.name + " Spot", parent, active);
            spot.box = b;
            // The collider goes on a child of the box rather than on the box itself.
            Obj<BoxCollider>(b.name + " Collider", b.transform);
            for (int i = 0; i < 4; i++) Obj<CheckTrigger>("Check", spot.transform);
            return spot;
        }).ToArray();
    }
}
