/*
 * Loads the Gameplay scene at a chosen level through GameTest.Play and checks the level flow:
 * banners, objectives, the countdown, the fail and complete panels, the rate prompt, pause and
 * help, scene changes, fades and audio. Tests press buttons by calling the handlers directly,
 * advance time with Host.Run or Host.Frame, and read panel activity, texts, Time.timeScale and
 * PlayerPrefs. The Changer property reads Level_Changer.instance fresh on each use, so tests that
 * load a scene again see the current object.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameplayTests : GameTest
{
    static Level_Changer Changer { get { return Level_Changer.instance; } }

    [Fact]
    public void LeavingTheFirstRoomShowsTheNextMessage()
    {
        Level_Manager lm = Play(0);
        Assert.Equal("Where Am I?? How I Came Up Here?", lm.ObjBanner.msg.text);
        // Activities[0] of the level 0 script is the starting room. Leaving it with the player's
        // collider advances the banner and turns the room off.
        GameObject room = Changer.Levels[0].GetComponent<L1_script>().Activities[0];
        Exit(room, lm.Player);
        Assert.Equal("Find A Way To Exit This Room", lm.ObjBanner.msg.text);
        Assert.False(room.activeSelf);
        Assert.Empty(Host.Errors);
    }

    [Fact]
    public void StartShowsTheLevelItsObjectivesAndTheCountdown()
    {
        Play(2);
        // Play(2) uses the zero-based index 2, which the level name shows as 3.
        Assert.Equal("3", Changer.Level_Name.text);
        Assert.StartsWith("1. Move Towards The Halway\n2. Find The Key To Halway Door\n", Changer.Obj_Text.text);
        Assert.EndsWith("5. Turn Off Generator To Deactivate Main Laser Grid\n", Changer.Obj_Text.text);
        // Of the ten level roots, only index 2 is active.
        Assert.Equal(new[] { 2 }, Enumerable.Range(0, 10).Where(i => Changer.Levels[i].activeSelf));
        Host.Run(55);
        Assert.Equal("1:4", Changer.timeText.text);
    }

    [Fact]
    public void TimeOutShowsTheFailPanelAndStopsTime()
    {
        // The saved money of 500 appears as the total on the fail panel, next to a level score of
        // 0.
        PlayerPrefs.SetInt(Level_Manager.money, 500);
        Level_Manager lm = Play(0);
        // Level 0's time runs out between 119.9 and 120.1 seconds, and only then is the fail
        // panel, panels[4], shown.
        Host.Run(119.9f);
        Assert.False(lm.panels[4].activeSelf);
        Host.Run(0.2f);
        Assert.True(lm.panels[4].activeSelf);
        Assert.Equal("Score :  0 \nTotal Score : 500\n", Changer.lvlFailText2.text);
        Assert.Equal(0, Time.timeScale);
        Assert.False(GameObject.Find("Background Music").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void LevelCompleteBanksTheScoreAndUnlocksTheNextLevel()
    {
        Level_Manager lm = Play(0);
        // Set after loading, so the completion below raises the unlocked count from 1 to 2.
        PlayerPrefs.SetInt(UI_Handler.UnlockedLevels, 1);
        Host.Run(10);
        Level_Changer.LevelComplete = true;
        Host.Frame();
        float left = Level_Changer.time;
        Assert.True(lm.panels[5].activeSelf);
        // The score is the remaining time times 100, rounded, plus 50. For example, with 109.98 s
        // left that is 10998 + 50 = 11048, and the total is the same sum.
        Assert.Equal("Score : " + (Mathf.RoundToInt(left * 100) + 50) + "\nTotal Score : " + Mathf.RoundToInt(left * 100 + 50) + "\n", Changer.lvlCompText.text);
        Assert.Equal(2, PlayerPrefs.GetInt(UI_Handler.UnlockedLevels));
        Assert.Equal(0, Time.timeScale);
        Assert.False(Level_Changer.LevelComplete);

        // A higher unlock count is kept: completing level 0 again leaves it at 5.
        PlayerPrefs.SetInt(UI_Handler.UnlockedLevels, 5);
        Play(0);
        Level_Changer.LevelComplete = true;
        Host.Frame();
        Assert.Equal(5, PlayerPrefs.GetInt(UI_Handler.UnlockedLevels));
    }

    [Fact]
    public void TheRatePromptComesAfterTwoCountedCompletionsAndTheReviewEndsIt()
    {
        // Loads level 0 afresh and completes it, returning that load's manager. PlayerPrefs carry
        // over between calls, and the completion count depends on that.
        Level_Manager Complete()
        {
            Level_Manager played = Play(0);
            Level_Changer.LevelComplete = true;
            Host.Frame();
            return played;
        }
        // The first two completions show no rate prompt, panels[6]. The third shows it in place of
        // the complete panel, panels[5].
        for (int i = 0; i < 2; i++) Assert.False(Complete().panels[6].activeSelf);
        Level_Manager lm = Complete();
        Assert.True(lm.panels[6].activeSelf);
        Assert.False(lm.panels[5].activeSelf);
        // An extra frame with the prompt still open keeps the complete panel hidden.
        Host.Frame();
        Assert.False(lm.panels[5].activeSelf);
        Changer.OnReview_Cick();
        Assert.Equal("yes", PlayerPrefs.GetString(Level_Changer.isRated));
        // Closing the prompt by hand lets the next frame show the complete panel, and the rateus
        // counter is back at 0.
        lm.panels[6].SetActive(false);
        Host.Frame();
        Assert.True(lm.panels[5].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt(Level_Changer.rateus));
        // Once rated, three more completions never show the prompt.
        for (int i = 0; i < 3; i++)
        {
            lm = Complete();
            Assert.False(lm.panels[6].activeSelf);
            Assert.True(lm.panels[5].activeSelf);
        }
        Assert.Equal("yes", PlayerPrefs.GetString(Level_Changer.isRated));
    }

    [Fact]
    public void PauseResumeHelpAndTheFirstHelpDialog()
    {
        Level_Manager lm = Play(0);
        AudioSource music = GameObject.Find("Background Music").GetComponent<AudioSource>();
        // Pausing shows panels[2] and stops time and music, and a second click undoes all three.
        Changer.OnPauseClick();
        Assert.True(lm.panels[2].activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.False(music.isPlaying);
        Changer.OnPauseClick();
        Assert.False(lm.panels[2].activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.True(music.isPlaying);

        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(lm.panels[2].activeSelf);
        Assert.True(Changer.mask.activeSelf);
        Changer.OnResumeClick();
        Assert.False(lm.panels[2].activeSelf);
        Assert.False(Changer.mask.activeSelf);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        // A second Escape while paused leaves the panel open, so Escape does not close it.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        Assert.True(lm.panels[2].activeSelf);
        Changer.OnResumeClick();

        // Help toggles panels[0] and keeps the complete panel hidden.
        Changer.OnHelpClick();
        Assert.True(lm.panels[0].activeSelf);
        Assert.False(lm.panels[5].activeSelf);
        Changer.OnHelpClick();
        Assert.False(lm.panels[0].activeSelf);

        var dialog = Scenes.Obj("Dialog");
        // The first OK_run opens help and saves firstHelp as 1. The second call, with the dialog,
        // mask and a stopped clock set up again, hides the dialog and mask and restores time.
        Changer.OK_run(dialog);
        Assert.True(lm.panels[0].activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(Level_Changer.firstHelp));
        dialog.SetActive(true);
        Changer.mask.SetActive(true);
        Time.timeScale = 0;
        Changer.OK_run(dialog);
        Assert.False(dialog.activeSelf);
        Assert.False(Changer.mask.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartMainMenuAndNextLoadTheirScenes()
    {
        Level_Manager lm = Play(8);
        Changer.OnRestartClick(true);
        Host.Frame();
        Assert.NotSame(lm, Level_Manager.instance);
        Assert.Equal(8, Level_Manager.levels);
        // Next is offered on level 8. Taking it loads level 9, where Next is hidden and a further
        // click stays on 9.
        Assert.True(Changer.Next.activeSelf);
        Changer.OnNextCLilck();
        Host.Frame();
        Assert.Equal(9, Level_Manager.levels);
        Assert.False(Changer.Next.activeSelf);
        Changer.OnNextCLilck();
        Host.Frame();
        Assert.Equal(9, Level_Manager.levels);
        Scenes.Obj<UIRestartLevel>("Restart").RestartLevel();
        // The current manager is captured before the frame in which the restart takes effect, so
        // the NotSame check compares the old manager with the new one.
        lm = Level_Manager.instance;
        Host.Frame();
        Assert.NotSame(lm, Level_Manager.instance);
        Changer.OnMainMenuClick(false);
        Host.Frame();
        Assert.Equal("MainMenu", Host.CurrentScene);
    }

    [Fact]
    public void BannersAndFades()
    {
        Level_Manager lm = Play(3);
        // On level 3, each call without an argument shows the next message and advances index.
        // After two such calls index is 2, so the call with 4 shows Messages[3, 4] without moving
        // it.
        lm.ShowMsgBanner();
        Assert.Equal("These Hurdles Can't Stop Me For Going Forward", lm.ObjBanner.msg.text);
        lm.ShowMsgBanner();
        Assert.Equal(Level_Manager.Messages[3, 1], lm.ObjBanner.msg.text);
        lm.ShowMsgBanner(4);
        Assert.Equal(Level_Manager.Messages[3, 4], lm.ObjBanner.msg.text);
        Assert.Equal(2, lm.index);
        lm.ShowObjBanner(2);
        Assert.Equal("Gas Now Exausted... Continue Your Journey And Cross The Sewer", lm.ObjBanner.msg.text);
        // The banner hides between 2.9 and 3.1 s after these calls, and a message shown at 2.9 s
        // does not keep it up. ShowObjBanner(0) on its own shows the same window.
        Host.Run(2.9f);
        lm.ShowMsgBanner("Custom");
        Assert.Equal("Custom", lm.ObjBanner.msg.text);
        Host.Run(0.2f);
        Assert.False(lm.ObjBanner.banner.activeSelf);
        lm.ShowObjBanner(0);
        Host.Run(2.9f);
        Assert.True(lm.ObjBanner.banner.activeSelf);
        Host.Run(0.2f);
        Assert.False(lm.ObjBanner.banner.activeSelf);

        Animator fade = lm.FadeImg.GetComponent<Animator>();
        lm.FadeImg.SetActive(false);
        // FadeIn activates the fade image, sets fadeIn and clears fadeOut, and FadeOut does the
        // opposite.
        lm.FadeIn();
        Assert.True(lm.FadeImg.activeSelf);
        Assert.True(fade.GetBool("fadeIn") && !fade.GetBool("fadeOut"));
        lm.FadeOut();
        Assert.True(fade.GetBool("fadeOut") && !fade.GetBool("fadeIn"));
        Image image = lm.FadeImg.GetComponent<Image>();
        // FadeOut is entered and then left by a 0.1 s cross-fade to Default. Over six 0.02 s
        // frames the image stays disabled, and fadeOut ends cleared.
        fade.Play("FadeOut");
        fade.CrossFade("Default", 0.1f);
        for (int i = 0; i < 6; i++)
        {
            Host.Frame(0.02f);
            Assert.False(image.enabled);
        }
        Assert.False(fade.GetBool("fadeOut"));
    }

    [Fact]
    public void AudioManagerMusicSoundsAndVolume()
    {
        PlayerPrefs.SetFloat("Sound", 0.3f);
        Level_Manager lm = Play(0);
        // The Sound preference, 0.3, becomes the listener volume when the level loads.
        Assert.Equal(0.3f, AudioListener.volume);
        AudioManager audio = lm.GetComponent<AudioManager>();
        AudioSource music = GameObject.Find("Background Music").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.loop);
        // A new musicVolume reaches the music source on the next frame.
        audio.musicVolume = 0.2f;
        Host.Frame();
        Assert.Equal(0.2f, music.volume);

        AudioClip click = Scenes.Clip("Click", 0.5f);
        audio.gameSounds.Add(new AudioManager.GameSounds { soundName = "Button", sound = click });
        AudioSource source = lm.GetComponent<AudioSource>();
        // Door plays nothing here, yet spatialBlend becomes 1. The button sound then plays the
        // Button clip in 2D, with blend 0.
        audio.PlaySound("Door", false);
        Assert.Equal(1f, source.spatialBlend);
        Assert.Empty(source.oneShots);
        audio.PlayButtonSound();
        Assert.Equal(0f, source.spatialBlend);
        Assert.Equal(new[] { click }, source.oneShots);

        // Each of these calls makes its own One shot audio object: the 0.5 s click at (1, 2, 3)
        // and the 1.5 s clip at volume 0.7. At 0.6 s only the longer one is left, and by 1.6 s
        // both are gone.
        audio.PlaySoundAtLocation("Button", new Vector3(1, 2, 3));
        audio.PlayClip(Scenes.Clip("Long", 1.5f), Vector3.zero, 0.7f);
        Assert.Equal(2, Object.FindObjectsOfType<AudioSource>().Count(s => s.name == "One shot audio"));
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("One shot audio").transform.position);
        Host.Run(0.6f);
        Assert.Equal(0.7f, GameObject.Find("One shot audio").GetComponent<AudioSource>().volume);
        Host.Run(1f);
        Assert.Null(GameObject.Find("One shot audio"));

        PlayerPrefs.DeleteAll();
        // With every preference deleted, SetVolume falls back to full volume, 1.
        audio.SetVolume();
        Assert.Equal(1f, AudioListener.volume);
    }
}
