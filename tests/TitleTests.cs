/*
 * Checks the title scene of a fresh Play run: the version label, the start button and its scene
 * load, and the panels opened by buttons or "show" commands. It also covers the home centre's
 * camera zoom before the sea loads. Each test reads visible state through Get, Find and Active,
 * and Play.Dispose fails the test if Host counted any error. ScreenTests starts on a 2340x1080
 * screen to check the start resolution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 1-4 and 7: the title scene, its panels and the home centre.</summary>
public class TitleTests : Play
{
    [Fact]
    public void TitleShowsTheVersionAndStartLoadsTheHomeCentreWithProgress()
    {
        // The listener is added before the click, so every progress event of the load is caught.
        List<object> progress = new List<object>();
        EventCenter.GetInstance().AddEventListener("进度条更新", progress.Add);
        Do("wait 0.1");
        Assert.Equal("FishingGame_1.0", Get<Text>("vesion_txt").text);

        Do("click btn_Start");
        // The loading animation appears on the click itself, and the scene has switched after a
        // further 0.1 s.
        Assert.NotNull(Active("loadSceneAnimation"));
        Do("wait 0.1");
        Assert.Equal("GameScene_HomeCentre", SceneManager.GetActiveScene().name);
        Assert.NotEmpty(progress);
    }

    [Fact]
    public void CreatorPageAndVideoOpenAndTheTeachPanelCloses()
    {
        Do("wait 0.1", "click btn_Go");
        Assert.Equal("https://creator-space.example/profile", Host.LastUrl);
        Do("show TeachPanel", "wait 0.1", "click btn_SanLian");
        Assert.Equal("https://video.example/watch/sample-video", Host.LastUrl);
        Do("click btn_Close", "wait 0.1");
        // A null Find means the closed panel's object was destroyed, not just hidden.
        Assert.Null(Find<TeachPanel>());
    }

    [Fact]
    public void FirstLikeSetsIsBuyedAndTheSecondShowsTheTip()
    {
        // The first like sets isBuyed and the animator's isClick flag but keeps the tip text
        // disabled; only a second click enables it.
        Do("wait 0.1", "click btn_Buy", "wait 0.1", "click btn_DianZan");
        Assert.True(MainManager.GetInstance().isBuyed);
        Assert.True(Find<BuyPanel>().anim.GetBool("isClick"));
        Assert.False(Get<Text>("txt_提示").enabled);

        Do("click btn_DianZan");
        Assert.True(Get<Text>("txt_提示").enabled);
        Do("click btn_Close", "wait 0.1");
        Assert.Null(Find<BuyPanel>());
    }

    [Fact]
    public void SettingsShowTheVolumePauseSetTheVolumeAndResolutionAndQuit()
    {
        // The volume is set before opening, so the slider must read 0.6 back.
        AudioManager.Instance.SetBGMValue(0.6f);
        Do("show SettingPanel", "wait 0.1");
        Assert.Equal(0.6f, Get<Slider>("Slider_MusicValue").value);
        // Opening the settings pauses the game, and quitting is expected to resume it.
        Assert.True(GameInitialData.Instance.isGamePause);

        Do("slide Slider_MusicValue 0.3");
        Assert.Equal(0.3f, AudioManager.Instance.audio_NormalBGM.volume);
        // Each preset must give windowed mode at its size: little is 800x480, mid is 1280x720 and
        // big is 1920x1080.
        foreach ((string size, int width, int height) in new[] { ("little", 800, 480), ("mid", 1280, 720), ("big", 1920, 1080) })
        {
            Do("call SettingPanel.SetResolution " + size);
            Assert.Equal((width, height, false), (Screen.width, Screen.height, Screen.fullScreen));
        }

        Do("click btn_Quit", "wait 0.1");
        Assert.Null(Find<SettingPanel>());
        Assert.True(Host.QuitAsked);
        Assert.False(GameInitialData.Instance.isGamePause);
    }

    [Fact]
    public void HomeCentreHidesTheTitleZoomsTowardTheSailThenLoadsTheSea()
    {
        // One second after start, the title panel is gone and isSail is set.
        Do("wait 0.1", "click btn_Start", "wait 1");
        Assert.Null(Find<MainPanel>());
        Assert.True(GameScene_HomeCentreManager.GetInstance().isSail);
        Camera camera = Camera.main;
        // Mid-zoom, the camera size must be near 4 and the camera 9 to 10.2 units from (12, 3.5,
        // 0).
        Assert.InRange(camera.orthographicSize, 3.9f, 4.1f);
        Assert.InRange(Vector3.Distance(camera.transform.position, new Vector3(12, 3.5f, 0)), 9f, 10.2f);

        Do("wait 4");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheJoystickPanelLogsBothMessagesWhenShown()
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        // Console output is captured, and finally restores the real writer even if Do throws.
        try { Do("show JoyStickPanel", "wait 0.1"); }
        finally { Console.SetOut(console); }
        string[] lines = output.ToString().Split(Environment.NewLine);
        Assert.Contains("[Log] 打开摇杆面板", lines);
        Assert.Contains("[Log] 打开摇杆面板2", lines);
    }
}

/// <summary>Job 5: the start resolution keeps 16:9 on a wider screen.</summary>
public class ScreenTests : Play
{
    /// <summary>
    /// A width of 2340 at a height of 1080 is wider than 16:9, and the expected start mode is
    /// 1920x1080 full screen.
    /// </summary>
    public ScreenTests() : base(2340, 1080) { }

    [Fact]
    public void AWideScreenBecomes1920x1080FullScreen()
    {
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
    }
}
