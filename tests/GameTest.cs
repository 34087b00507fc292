using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared engine with the game's scenes registered, and ends with no
/// error or exception logged.
/// </summary>
public abstract class GameTest : System.IDisposable
{
    protected GameTest()
    {
        Host.Reset();
        Level_Manager.levels = 0;
        Level_Changer.LevelComplete = false;
        UI_Handler.firstTime = true;
        Puzzle_Checker.Boxes = 0;
        Scenes.Register();
    }

    public void Dispose() { Assert.Empty(Host.Errors); }

    protected static void Exit(GameObject zone, GameObject who) { zone.SendMessage("OnTriggerExit", who.GetComponent<Collider>()); }

    /// <summary>Builds objects as a scene load does: Awake comes after the builder set their fields.</summary>
    protected static T Built<T>(System.Func<T> build)
    {
        T made = default(T);
        Host.Build(() => made = build());
        return made;
    }

    /// <summary>Loads Gameplay on the given level and runs its first frame.</summary>
    protected static Level_Manager Play(int level)
    {
        Level_Manager.levels = level;
        Host.Load("Gameplay");
        Host.Frame();
        return Level_Manager.instance;
    }
}
