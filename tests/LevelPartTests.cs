/*
 * Checks the level building blocks one at a time inside a Gameplay scene that the constructor
 * loads at level 0, so every test has a Level_Manager, its player and its banner. Parts come from
 * the builders in Levels and Scenes, wrapped in GameTest.Built so their Awake runs after setup.
 * Tests then drive the parts with Pick, Push, Exit and SendMessage calls, advance the clock, and
 * read flags such as done, closed or TaskComplete. The Banner property reads the banner text that
 * many parts change.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Levels;

/// <summary>The rules of the parts that the levels are made of.</summary>
public class LevelPartTests : GameTest
{
    Level_Manager lm;

    public LevelPartTests() { lm = Play(0); }

    string Banner { get { return lm.ObjBanner.msg.text; } }

    [Fact]
    public void DoorsAndLaserSwitchesNeedEveryKeyAndOpenOnce()
    {
        // Built runs the door's Awake on the finished object, and the Animator is added and
        // assigned afterwards.
        UnlockDoor door = Built(() => Scenes.Door("Door", null, 2));
        door.anim = door.gameObject.AddComponent<Animator>();
        // Opening before any key changes nothing, and the first key only shows a banner while the
        // door stays closed.
        door.SendMessage("OpenDoor");
        Pick(door.transform.GetChild(0).gameObject);
        Assert.Equal("I Have Found A Key", Banner);
        door.SendMessage("OpenDoor");
        Assert.True(door.closed);
        Pick(door.transform.GetChild(1).gameObject);
        Assert.Equal("Now I Can Unlock The Door", Banner);
        // Two open calls after both keys: the door opens, its Animator is switched off and only
        // one open sound plays, so the second call does nothing.
        door.SendMessage("OpenDoor");
        door.SendMessage("OpenDoor");
        Assert.False(door.closed);
        Assert.False(door.anim.enabled);
        Assert.Equal(new[] { door.Celldooropensound }, door.GetComponent<AudioSource>().oneShots);

        LaserSwitchDeactivation sw = Built(() => Switch(null, 2));
        // The laser switch follows the same two-key rule. One card leaves the laser on, and the
        // second lets DisableLaser turn it off, swap in the unlocked material and play its sound.
        Pick(sw.keys.GetChild(0).gameObject);
        Assert.Equal("Yeah I Found An Access Card", Banner);
        sw.SendMessage("DisableLaser");
        Assert.True(sw.laser.activeSelf);
        Pick(sw.keys.GetChild(1).gameObject);
        Assert.Equal("Now I Can Disable The Laser", Banner);
        sw.SendMessage("DisableLaser");
        Assert.False(sw.laser.activeSelf);
        Assert.Same(sw.unlockedMat, sw.transform.GetChild(0).GetComponent<Renderer>().material);
        Assert.True(sw.GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TriggersCountThePlayerOnce()
    {
        var stranger = Scenes.Obj<BoxCollider>("Guard").gameObject;
        var zone = Scenes.Obj<DetectTrigger>("Zone");
        // A collider that is not the player's leaves the zone undone, while the player's exit
        // finishes it and turns the zone off.
        Exit(zone.gameObject, stranger);
        Assert.False(zone.done);
        Exit(zone.gameObject, lm.Player);
        Assert.True(zone.done);
        Assert.False(zone.gameObject.activeSelf);

        var custom = Scenes.Obj<DetectTriggerMessage>("Custom");
        custom.msg = "A Custom Line";
        // A custom msg replaces the level message and moves the message index to 1.
        Exit(custom.gameObject, lm.Player);
        Assert.Equal("A Custom Line", Banner);
        Assert.Equal(1, lm.index);
        var next = Scenes.Obj<DetectTriggerMessage>("Next");
        Exit(next.gameObject, stranger);
        Exit(next.gameObject, lm.Player);
        next.gameObject.SetActive(true);
        // The stranger is ignored and the player's exit shows Messages[0, 1]. Re-activating the
        // zone and leaving again keeps index at 2, so each zone counts the player once.
        Exit(next.gameObject, lm.Player);
        Assert.Equal(Level_Manager.Messages[0, 1], Banner);
        Assert.Equal(2, lm.index);
    }

    [Fact]
    public void APuzzleBoxIsDoneWithFourTriggersCountedOncePerEntry()
    {
        PuzzleBox spot = Built(() => Scenes.Boxes(1, null)[0]);
        // The frame lets the box's checks start before any triggers are sent.
        Host.Frame();
        CheckTrigger[] checks = spot.GetComponentsInChildren<CheckTrigger>();
        Collider box = spot.box.GetComponentsInChildren<Collider>()[0];
        Collider other = Scenes.Obj<BoxCollider>("Other Collider", Scenes.Obj("Other Box").transform);
        // Check 0 stays twice and check 1 once. The other box's collider staying on check 2 is
        // ignored, and the exit on check 2, which never counted, must not lower the count. The
        // exit on check 1 removes that check, leaving only checks 0 and 3, so the box is not done.
        foreach (int i in new[] { 0, 0, 1 }) checks[i].SendMessage("OnTriggerStay", box);
        checks[2].SendMessage("OnTriggerStay", other);
        checks[2].SendMessage("OnTriggerExit", box);
        checks[1].SendMessage("OnTriggerExit", box);
        checks[3].SendMessage("OnTriggerStay", box);
        Host.Frame();
        Assert.False(spot.done);
        // Checks 1 and 2 bring all four back. Within 0.1 s the box is done and the shared
        // Puzzle_Checker.Boxes count is 1.
        checks[1].SendMessage("OnTriggerStay", box);
        checks[2].SendMessage("OnTriggerStay", box);
        Host.Run(0.1f);
        Assert.True(spot.done);
        Assert.Equal(1, Puzzle_Checker.Boxes);
    }

    [Fact]
    public void TheStatuePuzzleOpensTheWallStepByStep()
    {
        GameObject[] act = Level_Changer.instance.Levels[0].GetComponent<L1_script>().Activities;
        // Activity 5 of level 0 is the statue puzzle, and it starts with the statue turned to 180
        // degrees about y.
        act[5].SetActive(true);
        Host.Frame();
        var puzzle = act[5].GetComponent<Puzzle_Checker>();
        Assert.Equal(180f, puzzle.statue.transform.eulerAngles.y, 3);
        GameObject hud = HUDController.instance.gameObject;
        // The first box plays a short cut with the HUD off and the scene camera on, and both are
        // back to normal by 2.1 s.
        Push(puzzle.puzzleBoxes[0]);
        Host.Frame();
        Assert.False(hud.activeSelf);
        Assert.True(puzzle.sceneCam.activeSelf);
        Host.Run(2.1f);
        Assert.True(hud.activeSelf);
        Assert.False(puzzle.sceneCam.activeSelf);
        foreach (PuzzleBox spot in puzzle.puzzleBoxes.Skip(1)) Push(spot);
        // Times from here count from the last pushes. The statue's first child appears between 5.9
        // and 6.1 s, the wall opens between 9.0 and 9.2 s, and the task completes between 13.9 and
        // 14.1 s, when the HUD and player camera come back.
        Host.Run(5.9f);
        Assert.False(lm.PlayerCamera.activeSelf);
        Assert.False(puzzle.statue.transform.GetChild(0).gameObject.activeSelf);
        Host.Run(0.2f);
        Assert.True(puzzle.statue.transform.GetChild(0).gameObject.activeSelf);
        Animator wall = puzzle.wall.transform.GetChild(0).GetComponent<Animator>();
        Host.Run(2.9f);
        Assert.False(wall.GetBool("Open"));
        Host.Run(0.2f);
        Assert.True(wall.GetBool("Open"));
        Host.Run(4.7f);
        Assert.False(puzzle.TaskCompleted);
        Host.Run(0.2f);
        Assert.True(puzzle.TaskCompleted && hud.activeSelf && lm.PlayerCamera.activeSelf);
        Assert.False(puzzle.sceneCam.activeSelf);
    }

    [Fact]
    public void RocksNeedTheToolAndAreDoneWhenNoStoneIsLeft()
    {
        // Child 2 of the rock group is the tool, and picking it sets toolPicked and shows the
        // banner.
        Rocks_Manager rocks = Built(() => Rocks(null));
        Host.Frame();
        Pick(rocks.transform.GetChild(2).gameObject);
        Assert.True(rocks.toolPicked);
        Assert.Equal("Now I Can Break The Stones To Clear My Way", Banner);
        // Two frames follow each round of destroys before done is read. One destroyed stone leaves
        // the rocks not done, while the next two destroys make them done and turn the box collider
        // off.
        Object.Destroy(rocks.transform.GetChild(0).gameObject);
        Host.Frame();
        Host.Frame();
        Assert.False(rocks.done);
        Object.Destroy(rocks.transform.GetChild(0).gameObject);
        Object.Destroy(rocks.transform.GetChild(1).gameObject);
        Host.Frame();
        Host.Frame();
        Assert.True(rocks.done);
        Assert.False(rocks.GetComponent<BoxCollider>().enabled);
        // MiningComplete removes the Rocks_Manager component by the next frame.
        rocks.SendMessage("MiningComplete");
        Host.Frame();
        Assert.Null(rocks.GetComponent<Rocks_Manager>());
    }

    [Fact]
    public void ObjectDisablerShowsTheCutsceneOnce()
    {
        ObjectDisabler d = Built(() => Disabler(lm, null));
        // The first call shows its object and the scene camera and stops the Animator. A second
        // call is ignored, so the object switched off by hand stays off.
        d.SendMessage("DisableObjects");
        Assert.True(d.ObjectToActive[0].activeSelf && lm.SceneCamera.activeSelf);
        Assert.False(d.anim.enabled);
        // The objects to deactivate go off between 3.9 and 4.1 s. The task completes between 5.9
        // and 6.1 s, and the scene camera is then off.
        Host.Run(3.9f);
        Assert.True(d.ObjectToDeactive[0].activeSelf);
        d.ObjectToActive[0].SetActive(false);
        d.SendMessage("DisableObjects");
        Assert.False(d.ObjectToActive[0].activeSelf);
        Host.Run(0.2f);
        Assert.False(d.ObjectToDeactive[0].activeSelf);
        Host.Run(1.8f);
        Assert.False(d.TaskComplete);
        Host.Run(0.2f);
        Assert.True(d.TaskComplete);
        Assert.False(lm.SceneCamera.activeSelf);
    }

    [Fact]
    public void TimedTrapDrainsItsSliderAndComesBackUnlessThePlayerPassed()
    {
        // Two identical traps are started together, and only passed sees the player leave its
        // first child, so the two outcomes can be compared.
        ObjectDeactiveForTime kept = Built(() => Trap(lm, null)), passed = Built(() => Trap(lm, null));
        kept.SendMessage("DisableObjects");
        passed.SendMessage("DisableObjects");
        Host.Run(2.1f);
        Assert.False(kept.ObjectToDeactive[0].activeSelf);
        // By 7.1 s the kept trap's slider is shown and the scene camera is off, and the slider
        // reads about 0.5 at 12.1 s.
        Host.Run(5);
        Assert.True(kept.decremnt.gameObject.activeSelf);
        Assert.False(lm.SceneCamera.activeSelf);
        Exit(passed.transform.GetChild(0).gameObject, lm.Player);
        Host.Run(5);
        Assert.Equal(0.5f, kept.decremnt.value, 1);
        // By 17.2 s the kept trap's objects and Animator are back and its slider is hidden. The
        // passed trap stays off with its slider at 0.
        Host.Run(5.1f);
        Assert.True(kept.ObjectToDeactive[0].activeSelf && kept.anim[0].enabled);
        Assert.False(kept.decremnt.gameObject.activeSelf);
        Assert.False(passed.ObjectToDeactive[0].activeSelf || passed.anim[0].enabled);
        Assert.Equal(0f, passed.decremnt.value);
    }

    [Fact]
    public void TheLiftCutsceneRunsAndThePlayerPasses()
    {
        LiftActive lift = Built(() => Lift(lm, null));
        Animator cabin = lift.ObjectToAction[0].GetComponent<Animator>();
        // Starting the lift stops its first Animator and moves the scene camera to camPosition[0].
        // The cabin's Active flag is on by 2.1 s, and the scene camera is off by 5.1 s.
        lift.SendMessage("DisableObjects");
        Assert.False(lift.anim[0].enabled);
        Assert.Equal(lift.camPosition[0].position, lm.SceneCamera.transform.position);
        Host.Run(2.1f);
        Assert.True(cabin.GetBool("Active"));
        Host.Run(3);
        Assert.False(lm.SceneCamera.activeSelf);
        // The player leaving the lift's second child stops the cabin and marks playerPassed.
        Exit(lift.transform.GetChild(1).gameObject, lm.Player);
        Assert.False(cabin.GetBool("Active"));
        Assert.True(lift.playerPassed);
    }

    [Fact]
    public void HudSlotsCountWhatTheyHold()
    {
        HUDController hud = HUDController.instance;
        // Clearing slot messageUsed - 1 leaves no slot used before the checks begin.
        hud.ClearMessage(hud.messageUsed - 1);
        Assert.Equal(0, hud.messageUsed);
        hud.SetMessage("One", 0);
        hud.SetMessage("Two", 1);
        // Slot 3 is past the three slots, so that message is dropped and only two count.
        hud.SetMessage("Too Far", 3);
        Assert.Equal(2, hud.messageUsed);
        // Clearing slot 1 empties its text and lowers the count to 1.
        hud.ClearMessage(1);
        Assert.Equal(new[] { "One", "", "" }, hud.slots.Select(s => s.text));
        // Slot 5 does not exist, so clearing it changes nothing, and clearing slot 0 twice stops
        // the count at 0.
        hud.ClearMessage(5);
        Assert.Equal(1, hud.messageUsed);
        hud.ClearMessage(0);
        hud.ClearMessage(0);
        Assert.Equal(0, hud.messageUsed);
    }
}
