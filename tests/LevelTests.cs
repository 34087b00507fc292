/*
 * Drives each of the ten levels end to end in a simulated game. Start loads a level through Play
 * and reads its script's Activities array. The step helpers act on entries of that array by index
 * and then advance one frame. The indices and child positions used here follow the order in which
 * Levels builds each level's Activities and children, so reordering either side breaks these
 * tests. Complete checks the shared finish: the HUD objective cleared, the complete panel
 * appearing within 3.1 seconds, money earned and no errors logged.
 */
using System;
using UnityEngine;
using Xunit;
using static Levels;

/// <summary>Each level played from the start of Gameplay through its objective chain to the complete panel.</summary>
public class LevelTests : GameTest
{
    Level_Manager lm;
    GameObject[] act;

    /// <summary>
    /// xUnit builds a new instance for every test, so registration repeats for each one; it only
    /// reassigns the same table slots.
    /// </summary>
    public LevelTests() { Levels.Register(); }

    void Start<T>(int level) where T : Component
    {
        lm = Play(level);
        // Every level script type exposes a public Activities field. Reading it by name through
        // reflection lets one helper serve all of them; a type without the field makes GetField
        // return null and this line throw.
        act = (GameObject[])typeof(T).GetField("Activities").GetValue(Level_Changer.instance.Levels[level].GetComponent<T>());
    }

    void Then(Action action)
    {
        action();
        // One frame after each action lets the level script react before the next step or
        // assertion.
        Host.Frame();
    }

    void Leave(int activity) { Then(() => Exit(act[activity], lm.Player)); }
    /// <summary>
    /// The door's key is its child 0, and it is picked before OpenDoor is sent.
    /// </summary>
    void Open(int door) { Then(() => { Pick(act[door].transform.GetChild(0).gameObject); act[door].SendMessage("OpenDoor"); }); }
    /// <summary>
    /// Child 1 of a switch is the Cards holder built by Levels.Switch, and its child 0 is the first
    /// card.
    /// </summary>
    void Disable(int laser) { Then(() => { Pick(act[laser].transform.GetChild(1).GetChild(0).gameObject); act[laser].SendMessage("DisableLaser"); }); }

    void Complete()
    {
        Assert.Equal("", Hud(0));
        // Panel 5 must still be hidden here, so the test also proves the complete panel waits
        // instead of appearing together with the last objective.
        Assert.False(lm.panels[5].activeSelf);
        Host.Run(3.1f);
        Assert.True(lm.panels[5].activeSelf);
        Assert.True(PlayerPrefs.GetInt(Level_Manager.money) > 0);
        Assert.Empty(Host.Errors);
    }

    static string Hud(int slot) { return HUDController.instance.slots[slot].text; }

    [Fact]
    public void Level1()
    {
        Start<L1_script>(0);
        Leave(0);
        Assert.Equal("Find A Way Out", Hud(0));
        Leave(1);
        Assert.Equal("The Door Is Locked", lm.ObjBanner.msg.text);
        Open(2);
        Leave(3);
        // The scene camera is on after leaving activity 3 and must be off by 10.1 seconds, when
        // the box-puzzle objective is shown.
        Assert.True(lm.SceneCamera.activeSelf);
        Host.Run(10.1f);
        Assert.False(lm.SceneCamera.activeSelf);
        Assert.Equal("Push The Boxes To Their Corresponding Symbol Position", lm.ObjBanner.msg.text);
        // Every box of the level 1 puzzle is pushed; the 14.1 seconds that follow must bring the
        // counter to 4 / 4.
        foreach (PuzzleBox spot in act[5].GetComponent<Puzzle_Checker>().puzzleBoxes) Push(spot);
        Host.Run(14.1f);
        Assert.Equal("Boxes Completed 4 / 4", Level_Changer.instance.Levels[0].GetComponent<L1_script>().Boxtext.text);
        Complete();
    }

    [Fact]
    public void Level2()
    {
        Start<L2_script>(1);
        Leave(0);
        // Child 2 of the Rocks activity is the Pickaxe, after its two Stones. Picking it must
        // switch on the Laser Hall zone, which Levels.Level2 builds inactive.
        Then(() => Pick(act[1].transform.GetChild(2).gameObject));
        Assert.True(act[2].activeSelf);
        Leave(2);
        Disable(3);
        Open(4);
        Then(() => act[5].SendMessage("DisableObjects"));
        Leave(6);
        Complete();
    }

    [Fact]
    public void Level3()
    {
        Start<L3_script>(2);
        Leave(0);
        Leave(1);
        Open(2);
        Then(() => Pick(act[3].transform.GetChild(2).gameObject));
        Leave(4);
        act[5].SendMessage("DisableObjects");
        Host.Run(7.1f);
        // The trap's child 0 is its Pass object, its only child.
        Then(() => Exit(act[5].transform.GetChild(0).gameObject, lm.Player));
        Complete();
    }

    [Fact]
    public void Level4()
    {
        Start<L4_script>(3);
        Assert.Equal("Pass Through Hurdles Into Next Halway", Hud(0));
        Leave(0);
        act[1].SendMessage("DisableObjects");
        Host.Run(6.1f);
        Leave(2);
        act[3].SendMessage("DisableObjects");
        Host.Run(5.1f);
        // Child 1 of the lift is its Pass object, after the Cabin.
        Then(() => Exit(act[3].transform.GetChild(1).gameObject, lm.Player));
        Assert.Equal("Go To Top And Come Out", Hud(0));
        Leave(4);
        Complete();
    }

    [Fact]
    public void Level5()
    {
        Start<L5_script>(4);
        Leave(0);
        Leave(1);
        Leave(2);
        Host.Frame();
        foreach (PuzzleBox spot in act[3].GetComponent<Puzzle_Checker2>().puzzleBoxes) Push(spot);
        Host.Run(2.2f);
        // The two pushed boxes must set the ladder animator's Open bool within 2.2 seconds.
        Assert.True(act[3].GetComponent<Puzzle_Checker2>().ladder.GetComponent<Animator>().GetBool("Open"));
        Leave(4);
        Open(5);
        Complete();
    }

    [Fact]
    public void Level6()
    {
        Start<L6_script>(5);
        Leave(0);
        Leave(1);
        Leave(2);
        Open(3);
        Assert.Equal("Find A Key In Basement To Open Next Door", lm.ObjBanner.msg.text);
        Open(4);
        Complete();
    }

    [Fact]
    public void Level7()
    {
        Start<L7_script>(6);
        Open(0);
        Leave(1);
        Leave(2);
        Leave(3);
        Disable(4);
        Open(5);
        Complete();
    }

    [Fact]
    public void Level8()
    {
        Start<L8_script>(7);
        Leave(0);
        Open(1);
        Disable(2);
        Open(3);
        Complete();
    }

    [Fact]
    public void Level9()
    {
        Start<L9_script>(8);
        Assert.Equal("Run, Pick Keys And Unlock Last Door Of Corridor", Hud(0));
        Open(0);
        Complete();
    }

    [Fact]
    public void Level10()
    {
        Start<L10_script>(9);
        Leave(0);
        // Picks the Great Door's second key. act[1] is the Laser Room, whose child 1 is the Hidden
        // Key; it must stay hidden after the pick and appear only once the door opens.
        Then(() => Pick(act[3].transform.GetChild(1).gameObject));
        Assert.False(act[1].transform.GetChild(1).gameObject.activeSelf);
        Open(3);
        Assert.True(act[1].transform.GetChild(1).gameObject.activeSelf);
        Leave(4);
        foreach (PuzzleBox spot in act[5].GetComponent<Puzzle_Checker3>().puzzleBoxes) Push(spot);
        Host.Run(5.2f);
        // The ladder, built inactive, must be active within 5.2 seconds of pushing the four boxes.
        Assert.True(act[5].GetComponent<Puzzle_Checker3>().ladder.activeSelf);
        Complete();
    }
}
