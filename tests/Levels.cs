/*
 * Builds the objects of levels 2 to 10 in code and registers the builders in the LevelContent
 * table, one slot per zero-based level index. Each builder adds the level's script to the root,
 * links it to the Level_Manager and fills its objectives, Activities and, where used, Keys. The
 * shared helpers create the interactive pieces with a fixed child order. That order and the
 * Activities order are what LevelTests indexes into, so both are part of the contract. Pick and
 * Push perform the player's actions on keys and puzzle boxes by message.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Scenes;

/// <summary>The content of levels 2 to 10 (level 1 is the example's), and the player's actions on it.</summary>
public static class Levels
{
    /// <summary>
    /// Slot index is the zero-based level number, so slot 1 is level 2; slot 0 is not touched here.
    /// </summary>
    public static void Register()
    {
        LevelContent[1] = Level2;
        LevelContent[2] = Level3;
        LevelContent[3] = Level4;
        LevelContent[4] = Level5;
        LevelContent[5] = Level6;
        LevelContent[6] = Level7;
        LevelContent[7] = Level8;
        LevelContent[8] = Level9;
        LevelContent[9] = Level10;
    }

    /// <summary>
    /// Creates a trigger object carrying component T under root and returns its GameObject, the
    /// form Activities holds.
    /// </summary>
    static GameObject Zone<T>(string name, Transform root, bool active = true) where T : Component { return Obj<T>(name, root, active).gameObject; }
    /// <summary>
    /// Keys are found by child position, so they must be the holder's children in this order.
    /// </summary>
    static GameObject Key(Component holder, int index = 0) { return holder.transform.GetChild(index).gameObject; }

    public static LaserSwitchDeactivation Switch(Transform root, int cards)
    {
        // Children are created Panel first, then Cards, which makes the cards holder child 1, the
        // position LevelTests.Disable reaches through.
        var sw = Obj<LaserSwitchDeactivation>("Laser Switch", root);
        sw.gameObject.AddComponent<AudioSource>();
        Obj<Renderer>("Panel", sw.transform);
        sw.keys = Obj("Cards", sw.transform).transform;
        // Creates one card per count requested; Key(sw.keys) later takes the first.
        Many("Card", cards, sw.keys);
        // The laser is created under the level root, not under the switch, so it does not shift
        // the switch's child indices.
        sw.laser = Obj("Laser", root);
        sw.unlockedMat = new Material(Shader.Find("Unlocked"));
        return sw;
    }

    public static ObjectDisabler Disabler(Level_Manager lm, Transform root, bool active = true)
    {
        var d = Obj<ObjectDisabler>("Gas Exhaust", root, active);
        d.gameObject.AddComponent<AudioSource>();
        d.anim = d.gameObject.AddComponent<Animator>();
        d.active = true;
        d.ObjectToDeactive = new[] { Obj("Gas", root) };
        d.ObjectToActive = new[] { Obj("Fan", root, false) };
        // The disabler is given the manager's single scene camera, the same one handed to the
        // trap, lift and puzzles here.
        d.sceneCam = lm.SceneCamera;
        d.camPosition = Obj("Camera Point", root).transform;
        return d;
    }

    public static Rocks_Manager Rocks(Transform root)
    {
        var rocks = Obj<Rocks_Manager>("Rocks", root);
        rocks.gameObject.AddComponent<BoxCollider>();
        // Two Stones and then the Pickaxe make the Pickaxe child 2, the index LevelTests picks in
        // levels 2 and 3.
        Many("Stone", 2, rocks.transform);
        Obj("Pickaxe", rocks.transform);
        return rocks;
    }

    public static ObjectDeactiveForTime Trap(Level_Manager lm, Transform root)
    {
        var trap = Obj<ObjectDeactiveForTime>("Generator", root);
        trap.gameObject.AddComponent<AudioSource>();
        trap.active = true;
        // The switch-off time is 10, while the timer slider starts full at 1 and inactive.
        trap.switchofTime = 10;
        trap.ObjectToDeactive = new[] { Obj("Laser Grid", root) };
        trap.anim = new[] { Obj<Animator>("Grid Motor", root) };
        trap.decremnt = Obj<Slider>("Timer", root, false);
        trap.decremnt.value = 1;
        trap.sceneCam = lm.SceneCamera;
        trap.camPosition = Obj("Camera Point", root).transform;
        // Pass is the generator's only child, hence child 0 in LevelTests.Level3; it gets an empty
        // objects array rather than null.
        Obj<DeactiveComponents>("Pass", trap.transform).objects = new GameObject[0];
        return trap;
    }

    public static LiftActive Lift(Level_Manager lm, Transform root, bool active = true)
    {
        var lift = Obj<LiftActive>("Lift", root, active);
        lift.gameObject.AddComponent<AudioSource>();
        lift.active = true;
        // Cabin is created before Pass, making Pass child 1 of the lift, the child
        // LevelTests.Level4 exits.
        lift.ObjectToAction = new[] { Obj<Animator>("Cabin", lift.transform).gameObject };
        lift.anim = new[] { Obj<Animator>("Generator", root) };
        lift.sceneCam = lm.SceneCamera;
        // Two camera points are made under root, and the lift takes their transforms as an array.
        lift.camPosition = Many("Camera Point", 2, root).Select(o => o.transform).ToArray();
        Obj<DeactiveComponents>("Pass", lift.transform).objects = new GameObject[0];
        return lift;
    }

    /// <summary>
    /// The panel is created inactive; only its Text child is returned.
    /// </summary>
    static Text BoxText(Transform root) { return Obj<Text>("Box Count", Obj("Box Panel", root, false).transform); }

    static void Level2(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L2_script>();
        s.parent = lm;
        // Seven flags, one for each of the seven Activities below.
        s.objectives = new bool[7];
        var sw = Switch(root, 1);
        UnlockDoor door = Door("Door", root, 1);
        // LevelTests.Level2 uses this index order: 0 Entry, 1 Rocks, 2 Laser Hall (inactive until
        // the pickaxe), 3 switch, 4 door, 5 disabler (inactive), 6 Basement.
        s.Activities = new[] { Zone<DetectTriggerMessage>("Entry", root), Rocks(root).gameObject, Zone<DetectTrigger>("Laser Hall", root, false),
            sw.gameObject, door.gameObject, Disabler(lm, root, false).gameObject, Zone<DetectTrigger>("Basement", root) };
        // Keys lists the switch card first and the door key second.
        s.Keys = new[] { Key(sw.keys), Key(door) };
        s.Messages = Many("Hint", 2, root);
    }

    static void Level3(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L3_script>();
        s.parent = lm;
        s.objectives = new bool[6];
        UnlockDoor door = Door("Hall Door", root, 1);
        s.Activities = new[] { Zone<DetectTriggerMessage>("Laser Room", root), Zone<DetectTriggerMessage>("Hallway", root), door.gameObject,
            Rocks(root).gameObject, Zone<DetectTrigger>("Generator Room", root), Trap(lm, root).gameObject };
        s.Keys = new[] { Key(door) };
    }

    static void Level4(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L4_script>();
        s.parent = lm;
        s.objectives = new bool[5];
        s.Activities = new[] { Zone<DetectTrigger>("Hurdles", root), Disabler(lm, root).gameObject, Zone<DetectTrigger>("Sewer", root, false),
            Lift(lm, root, false).gameObject, Zone<DetectTrigger>("Top", root, false) };
    }

    static void Level5(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L5_script>();
        s.parent = lm;
        s.objectives = new bool[6];
        var puzzle = Obj<Puzzle_Checker2>("Blocks", root);
        puzzle.ladder = Obj<Animator>("Ladder", puzzle.transform).gameObject;
        puzzle.sceneCam = lm.SceneCamera;
        puzzle.camPosition = new[] { Obj("Camera Point", root).transform };
        puzzle.puzzleBoxes = Boxes(2, puzzle.transform, false);
        // PuzzlePlatforms holds the puzzle's boxes as GameObjects, in the same order.
        s.PuzzlePlatforms = puzzle.puzzleBoxes.Select(b => b.gameObject).ToArray();
        s.Boxtext = BoxText(root);
        UnlockDoor door = Door("Hallway Door", root, 1);
        // Level 5 holds a single key object rather than an array, and it is created hidden.
        s.Keys = Key(door);
        s.Keys.SetActive(false);
        s.Activities = new[] { Zone<DetectTriggerMessage>("Blocks Room", root), Zone<DetectTrigger>("Stairs", root), Zone<DetectTrigger>("Stairs Blocked", root, false),
            puzzle.gameObject, Zone<DetectTrigger>("Upstairs", root), door.gameObject };
    }

    static void Level6(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L6_script>();
        s.parent = lm;
        s.objectives = new bool[5];
        UnlockDoor roof = Door("Rooftop Door", root, 1), basement = Door("Basement Door", root, 1);
        s.Keys = new[] { Key(roof), Key(basement) };
        // Both door keys start hidden.
        foreach (GameObject key in s.Keys) key.SetActive(false);
        s.Fire = Many("Fire", 2, root, false);
        s.bookShelf = Many("Book Shelf", 2, root);
        s.bookAnim = Obj<Animator>("Books", root);
        // The books' animator starts disabled.
        s.bookAnim.enabled = false;
        s.Activities = new[] { Zone<DetectTrigger>("Upstairs", root), Zone<DetectTrigger>("Downstairs", root, false), Zone<DetectTrigger>("Duct", root, false),
            roof.gameObject, basement.gameObject };
    }

    static void Level7(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L7_script>();
        s.parent = lm;
        s.objectives = new bool[6];
        // Level 7 sets no Keys; its two doors and its switch are built inline as activities 0, 5
        // and 4.
        s.Activities = new[] { Door("Next Room Door", root, 1).gameObject, Zone<DetectTrigger>("Stairs", root, false), Zone<DetectTrigger>("Hallway", root, false),
            Zone<DetectTrigger>("Blocked", root, false), Switch(root, 1).gameObject, Door("Stairs Door", root, 1).gameObject };
    }

    static void Level8(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L8_script>();
        s.parent = lm;
        s.objectives = new bool[4];
        UnlockDoor first = Door("Upper Door", root, 1), last = Door("Exit Door", root, 1);
        var sw = Switch(root, 1);
        s.Activities = new[] { Zone<DetectTrigger>("Obstacles", root), first.gameObject, sw.gameObject, last.gameObject };
        s.Keys = new[] { Key(first), Key(sw.keys), Key(last) };
    }

    static void Level9(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L9_script>();
        s.parent = lm;
        // One objective for the single activity, the last door.
        s.objectives = new bool[1];
        UnlockDoor door = Door("Last Door", root, 1);
        s.Activities = new[] { door.gameObject };
        s.Keys = new[] { Key(door) };
    }

    static void Level10(Level_Manager lm, Transform root)
    {
        var s = root.gameObject.AddComponent<L10_script>();
        s.parent = lm;
        s.objectives = new bool[5];
        // The Laser Room is a plain object used directly as activity 1. Its children, Stone then
        // Hidden Key, give the key index 1.
        var laserRoom = Obj("Laser Room", root);
        Obj("Stone", laserRoom.transform);
        Obj("Hidden Key", laserRoom.transform);
        var puzzle = Obj<Puzzle_Checker3>("Great Hall Puzzle", root);
        puzzle.ladder = Obj("Ladder", puzzle.transform, false);
        puzzle.sceneCam = lm.SceneCamera;
        puzzle.camPosition = new[] { Obj("Camera Point", root).transform };
        puzzle.puzzleBoxes = Boxes(4, puzzle.transform);
        s.Boxtext = BoxText(root);
        // The Great Door is the only door here built with two keys; LevelTests picks its child 1.
        s.Activities = new[] { Zone<DetectTriggerMessage>("Entry", root), laserRoom, Obj("Corridor", root), Door("Great Door", root, 2).gameObject,
            Zone<DetectTrigger>("Great Hall", root), puzzle.gameObject };
    }

    /// <summary>
    /// SendMessageUpwards calls KeyPickedUp on the key and on every ancestor, so whichever door,
    /// switch or rock pile holds the key receives the pick.
    /// </summary>
    public static void Pick(GameObject key) { key.SendMessageUpwards("KeyPickedUp"); }

    /// <summary>Pushes the spot's box onto it: every CheckTrigger of the spot feels the box's collider.</summary>
    public static void Push(PuzzleBox spot)
    {
        // Takes the first collider found on the box or its children; a box without one makes the
        // indexing throw.
        Collider box = spot.box.GetComponentsInChildren<Collider>()[0];
        // OnTriggerStay is sent once to each CheckTrigger, including any on child objects.
        foreach (CheckTrigger check in spot.GetComponentsInChildren<CheckTrigger>()) check.SendMessage("OnTriggerStay", box);
    }
}
