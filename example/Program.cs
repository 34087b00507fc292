using System;
using UnityEngine;

/// <summary>
/// Runs the game as the engine would: loads the splash screen, goes through the menu into level 1,
/// plays its first objective and lets the countdown run out, printing what the screen shows.
/// </summary>
public static class Program
{
    static void Show(string what, string text) { Console.WriteLine(what + ": " + text.Trim().Replace("\n", " | ")); }

    public static void Main()
    {
        Scenes.Register();
        Host.Load("Splash");
        Console.WriteLine("Scene: " + Host.CurrentScene);
        Host.Run(2.1f);
        Console.WriteLine("Scene: " + Host.CurrentScene);

        var menu = UnityEngine.Object.FindObjectOfType<UI_Handler>();
        menu.OnPlayClicked();
        menu.Onlevel_click(0);
        menu.Onlevel_select();
        Host.Frame();
        Console.WriteLine("Scene: " + Host.CurrentScene);
        Host.Frame();

        var changer = Level_Changer.instance;
        Level_Manager manager = Level_Manager.instance;
        Show("Level", changer.Level_Name.text);
        Show("Objectives", changer.Obj_Text.text);
        Show("Banner", manager.ObjBanner.msg.text);

        var player = manager.Player.GetComponent<Collider>();
        changer.Levels[0].GetComponent<L1_script>().Activities[0].SendMessage("OnTriggerExit", player);
        Host.Frame();
        Show("Banner", manager.ObjBanner.msg.text);
        Show("HUD", HUDController.instance.slots[0].text);

        while (!manager.panels[4].activeSelf && Time.timeSinceLevelLoad < 200)
        {
            Host.Run(30);
            Show("Time", changer.timeText.text);
        }
        Show("Level failed", changer.lvlFailText2.text);
        Show("Time scale", Time.timeScale.ToString());
    }
}
