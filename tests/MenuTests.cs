/*
 * Checks the menu scenes through the Host harness: splash timing, first-run PlayerPrefs defaults,
 * screen navigation and the Escape key, sign-in, level locking and loading, the rewarded-video
 * unlock and the remove-ads purchase. Menu loads MainMenu, advances one frame and returns its
 * UI_Handler. Lines counts the harness log lines that contain a phrase. This count is how the
 * tests see calls the menu makes outside the game, such as quitting or opening a link.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    static UI_Handler Menu()
    {
        Host.Load("MainMenu");
        // The frame runs before the lookup and before any test reads the PlayerPrefs the menu
        // sets.
        Host.Frame();
        return Object.FindObjectOfType<UI_Handler>();
    }

    static int Lines(string text) { return Host.Log.Count(l => l.Contains(text)); }

    [Fact]
    public void SplashLoadsTheMenuAfterItsStayTime()
    {
        Host.Load("Splash");
        // The switch to MainMenu must fall between 1.9 and 2.1 seconds of simulated time.
        Host.Run(1.9f);
        Assert.Equal("Splash", Host.CurrentScene);
        Host.Run(0.2f);
        Assert.Equal("MainMenu", Host.CurrentScene);
    }

    [Fact]
    public void FirstRunStartsWithNoMoneyAndOneLevelAndKeepsASavedBalance()
    {
        Menu();
        // A default of -1 lets the test tell a saved 0 apart from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt(Level_Manager.money, -1));
        Assert.Equal(1, PlayerPrefs.GetInt(UI_Handler.UnlockedLevels));
        PlayerPrefs.SetInt(Level_Manager.money, 700);
        PlayerPrefs.SetInt(UI_Handler.UnlockedLevels, 4);
        Menu();
        Assert.Equal(700, PlayerPrefs.GetInt(Level_Manager.money));
        Assert.Equal(4, PlayerPrefs.GetInt(UI_Handler.UnlockedLevels));
    }

    [Fact]
    public void PlayBackEscapeAndTheExitDialog()
    {
        UI_Handler ui = Menu();
        Assert.False(ui.exitDialog.activeSelf);
        ui.OnPlayClicked();
        Assert.True(ui.UI[1].activeSelf);
        Assert.False(ui.UI[0].activeSelf);
        Assert.Equal(1, Lines("screen Level Selection"));
        ui.OnBackLevelClicked();
        Assert.True(ui.UI[0].activeSelf);

        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(ui.exitDialog.activeSelf);
        Assert.True(ui.mask.activeSelf);
        ui.OnNo();
        Assert.False(ui.exitDialog.activeSelf);
        Assert.False(ui.mask.activeSelf);
        ui.OnYes();
        Assert.Equal(1, Lines("Application.Quit"));
        ui.OnMoreApps();
        Assert.Equal(1, Lines("Application.OpenURL: https://"));

        ui.OnPlayClicked();
        ui.lockPanel.SetActive(true);
        // With the level screen and lock panel open, the first Escape only closes the lock panel.
        // The second returns to the main screen without raising the exit dialog.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.False(ui.lockPanel.activeSelf);
        Assert.True(ui.UI[1].activeSelf);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(ui.UI[0].activeSelf);
        Assert.False(ui.exitDialog.activeSelf);
    }

    [Fact]
    public void SignInIsAskedOncePerRun()
    {
        Menu();
        Menu();
        Host.Frame();
        Assert.Equal(1, Lines("sign-in asked"));
    }

    [Fact]
    public void AnUnlockedLevelLoadsGameplayAndALockedOneOpensTheLockPanel()
    {
        UI_Handler ui = Menu();
        PlayerPrefs.SetInt(UI_Handler.UnlockedLevels, 3);
        Host.Frame();
        LockHandler locks = Object.FindObjectOfType<LockHandler>();
        // With 3 levels unlocked, lock icons 0 to 2 are hidden and icons 3 and 4 are shown.
        Assert.Equal(new[] { false, false, false, true, true }, locks.Locks.Take(5).Select(l => l.activeSelf));
        ui.OnPlayClicked();
        // Level indices are zero-based. Index 3 is the fourth level, still locked, so the menu
        // stays loaded. Index 2 is unlocked and reaches Gameplay after one frame, with
        // Level_Manager.levels set to 2.
        ui.Onlevel_click(3);
        ui.Onlevel_select();
        Assert.True(ui.lockPanel.activeSelf);
        Assert.Equal("MainMenu", Host.CurrentScene);
        ui.Onlevel_click(2);
        ui.Onlevel_select();
        Assert.True(ui.loadingImage.activeSelf);
        Host.Frame();
        Assert.Equal("Gameplay", Host.CurrentScene);
        Assert.Equal(2, Level_Manager.levels);
    }

    [Fact]
    public void AWatchedVideoUnlocksOneMoreLevelUpToTen()
    {
        Menu();
        RewardedVideoManager video = Object.FindObjectOfType<RewardedVideoManager>();
        Assert.True(video.ShowVideoButton.activeSelf);
        video.ShowVideo();
        // One watched video raises the count from 1 to 2; at 10, a further video leaves it at 10.
        Assert.Equal(2, PlayerPrefs.GetInt(UI_Handler.UnlockedLevels));
        PlayerPrefs.SetInt(UI_Handler.UnlockedLevels, 10);
        video.ShowVideo();
        Assert.Equal(10, PlayerPrefs.GetInt(UI_Handler.UnlockedLevels));
        video.LoadVideo();
        Assert.False(video.ShowVideoButton.activeSelf);
    }

    [Fact]
    public void RemoveAdsSuccessSavesTheFlagAndHidesTheButtons()
    {
        UI_Handler ui = Menu();
        // A purchase with another product id is ignored: the button stays and no preference is
        // written.
        ui.OnSuccess("com.other");
        Assert.True(ui.Removeaddbutton.activeSelf);
        Assert.False(PlayerPrefs.HasKey(MoPubAds._RemoveAdPrefs));
        ui.OnSuccess("com.defs.removeads");
        Assert.False(ui.Removeaddbutton.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
        Assert.Equal(1, Lines("destroy banner"));
        // A fresh menu load must keep the button hidden, using the saved flag.
        Assert.False(Menu().Removeaddbutton.activeSelf);

        // After all prefs are cleared, the gameplay-side Level_Changer handles the same purchase
        // and hides every one of its remove-ads buttons.
        PlayerPrefs.DeleteAll();
        Play(0);
        Level_Changer.instance.OnSuccess("com.defs.removeads");
        Assert.All(Level_Changer.instance.removeaddbuttons, b => Assert.False(b.activeSelf));
        Assert.Equal(1, PlayerPrefs.GetInt(MoPubAds._RemoveAdPrefs));
    }
}
