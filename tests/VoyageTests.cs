/*
 * Checks the voyage of a Sea run: landing on the island when level time runs out, leaving it, the
 * homeward trip and win, giving up, the win panel's pay, pause, death, the tune name, the swinging
 * pillar and the saved rank list. Tests skip ahead by setting currentLevelTime to 0.5 and then
 * waiting through whole phases, so the wait lengths mark the phase timings. Only with no arguments
 * clears the water of fish and sharks so nothing interferes.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 6 and 19-25: the voyage, its end, pause, death, the tune's name, the pillar and the rank.</summary>
public class VoyageTests : Sea
{
    [Fact]
    public void TheBoatLandsWhenTheTimeRunsOutLeavesAfterTheIslandTimeAndWinsAtHome()
    {
        Only();
        Transform island = Active("Island").transform;
        // A level time of 0.5 runs out within the 0.6 s wait: day becomes 2 and the landing count
        // becomes 1.
        G.currentLevelTime = 0.5f;
        Do("wait 0.6");
        Assert.Equal((true, 2, 1, "Day: 2"), (G.isLandIsland, G.days, G.landIslandCount, Get<Text>("txt_Day").text));
        // By 3.2 s the island sits at x = 5, and the island sprite that matches the weather has
        // begun to fade in alongside the night objects.
        Do("wait 3.2");
        Assert.Equal(5f, island.position.x);
        Assert.True(G.isInIsland);
        Assert.True(Get<SpriteRenderer>(G.isSunnyDay ? "islandSunDay" : "islandRainDay").color.a > 0);
        Assert.All(new[] { "nightSky", "fire", "oldManSun", "oldManRain", "moon", "dreamImage" }, name => Assert.NotNull(Active(name)));
        // After five seconds on the island, the boat leaves with a fresh level time of about 30.
        Do("wait 5");
        Assert.False(G.isLandIsland);
        Assert.InRange(G.currentLevelTime, 29, 30);

        Do("wait 6");
        // With days at 4, the island is reached only after 9.6 s, and the boat leaves 2.4 s later,
        // again with about 30 seconds.
        G.days = 4;
        G.currentLevelTime = 0.5f;
        Do("wait 9.6");
        Assert.True(G.isInIsland);
        Do("wait 2.4");
        Assert.False(G.isLandIsland);
        Assert.InRange(G.currentLevelTime, 29, 30);

        Do("wait 6");
        G.currentLevelTime = 0.5f;
        Do("wait 4");
        // Setting getTuna during the stay makes the departure the homeward run: isDeaprture is
        // false and the level time is about 90.
        G.getTuna = true;
        Do("wait 8");
        Assert.False(G.isDeaprture);
        Assert.InRange(G.currentLevelTime, 89, 90);

        Do("wait 6");
        G.currentLevelTime = 0.5f;
        Do("wait 3.8");
        // On the homeward landing, the island is at x = -5 and the weather's win image shows; the
        // win panel follows between 3.8 and 5.9 s.
        Assert.Equal(-5f, island.position.x);
        Assert.NotNull(Active(G.isSunnyDay ? "swin" : "rwin"));
        Assert.Null(Find<WinPanel>());
        Do("wait 2.1");
        Assert.NotNull(Find<WinPanel>());
    }

    [Fact]
    public void GivingUpHidesTheDreamAndShowsTheWinPanelFiveSecondsLater()
    {
        Only();
        G.currentLevelTime = 0.5f;
        Do("wait 4");
        Assert.NotNull(Active("dreamImage"));
        Do("call GamePanel.GiveUpButton");
        Assert.Null(Active("dreamImage"));
        Assert.Null(Active("GiveUp_Button"));
        Assert.True(G.isGiveUpGame);
        // The win panel appears five seconds after giving up: it is absent at 4.9 s and shown at
        // 5.1 s.
        Do("wait 4.9");
        Assert.Null(Find<WinPanel>());
        Assert.InRange(G.currentLevelTime, 0, 5);
        Do("wait 0.2");
        Assert.NotNull(Find<WinPanel>());
    }

    /// <summary>
    /// Pay is tuna or 200, plus fish weight and chest coins: 200 + 35 + 10 = 245 and 600 + 35 + 10
    /// = 645; giving up pays only the 35 fish weight, with an empty tuna text.
    /// </summary>
    [Theory]
    [InlineData(0, false, "200", 10, 245)]
    [InlineData(600, false, "600", 10, 645)]
    [InlineData(600, true, "", 0, 35)]
    public void TheWinPanelPaysTheTunaOr200WithTheFishOnceOrTheFishOnlyOnGivingUp(int tuna, bool giveUp, string tunaText, int chestCoins, int coins)
    {
        G.getTreaureChestCoin = chestCoins;
        P.getFishWight = 35;
        P.TunaWight = tuna;
        P.CurrentHungerValue = 75;
        G.isGiveUpGame = giveUp;
        G.getTuna = true;
        // The panel is shown twice so that the coin total proves the pay is added only once.
        Do("show WinPanel", "wait 0.1", "show WinPanel", "wait 0.1");
        Assert.Equal(new[] { "35", "1Day", tunaText, coins.ToString(), coins.ToString() },
            new[] { "fishWight", "days", "tunaWight", "GetCoin", "currentCoin" }.Select(name => Get<Text>(name).text));
        Assert.Equal(coins, ArchiveDataManager.Instance.GetCurrentCoinCount());
        Assert.Equal((giveUp, true), (Active("chaImage") != null, Active("socoolImage") != null));
        // Hunger 75 shows as a 0.75 fill, and full willpower shows as 1.
        Assert.Equal((0.75f, 1f), (Get<Image>("hungerValue").fillAmount, Get<Image>("willPowerValue").fillAmount));
        Assert.Equal(0, Time.timeScale);

        Do("click btn_Quit", "wait 0.1");
        Assert.Null(Find<WinPanel>());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("GameScene_HomeCentre", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseStopsTheLevelTimeTheSliderSetsTheVolumeAndItRestartsOrGoesHome()
    {
        Do("click btn_pause", "wait 0.1", "slide Slider_MusicValue 0.4");
        Assert.True(GameInitialData.Instance.isGamePause);
        Assert.Equal(0.4f, AudioManager.Instance.audio_NormalBGM.volume);
        // While paused, a one-second wait must leave the level time unchanged; after unpausing, it
        // must drop.
        float left = G.currentLevelTime;
        Do("wait 1");
        Assert.Equal(left, G.currentLevelTime);
        Do("click btn_pause", "wait 1");
        Assert.Null(Find<PausePanel>());
        Assert.True(G.currentLevelTime < left);

        Do("click btn_pause", "wait 0.1", "click button_Close", "wait 0.1");
        Assert.Null(Find<PausePanel>());
        Assert.False(GameInitialData.Instance.isGamePause);

        Do("click btn_pause", "wait 0.1");
        Assert.NotNull(Find<PausePanel>());
        Assert.True(GameInitialData.Instance.isGamePause);
        // The old manager is kept to prove that restarting builds a new GameManager.
        GameManager before = G;
        Do("click btn_ReStart", "wait 0.1");
        Assert.NotSame(before, G);
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        Do("click btn_pause", "wait 0.1", "click btn_Close", "wait 0.1");
        Assert.Equal("GameScene_HomeCentre", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void HungerOrWillpowerAtZeroEndsTheRunAndTheOverPanelRestartsOrGoesHome()
    {
        Only();
        P.CurrentHungerValue = 5;
        // A harpoon throw at hunger 5 is expected to end the run within 0.1 s and stop time.
        Do("mouse right 3 -1", "wait 0.1");
        Assert.True(P.die);
        Assert.NotNull(Active("die"));
        Assert.NotNull(Find<OverPanel>());
        Assert.Equal(0, Time.timeScale);
        Do("click btn_ReStartGame", "wait 0.1");
        Assert.Equal(("GameScene", 1f, false), (SceneManager.GetActiveScene().name, Time.timeScale, P.die));

        // Zero willpower gives the other death, jsDie, with its own jSIDE object.
        P.CurrentWillPowerValue = 0;
        Do("wait 0.1");
        Assert.True(P.jsDie);
        Assert.NotNull(Active("jSIDE"));
        Assert.NotNull(Find<OverPanel>());
        Do("click btn_ReStart", "wait 0.1");
        Assert.Equal(("GameScene_HomeCentre", 1f), (SceneManager.GetActiveScene().name, Time.timeScale));
    }

    [Fact]
    public void FromTheThirdLandingTheTunesNameShowsAndHomewardItClears()
    {
        // The tune name stays empty below three landings; at three it shows randomBGMID, and
        // leaving isDeaprture clears it to a single space.
        G.landIslandCount = 2;
        Do("wait 0.1");
        Assert.Equal(("", false), (Get<Text>("musicName").text, All("musicWave")[0].activeSelf));
        G.landIslandCount = 3;
        Do("wait 0.1");
        Assert.StartsWith("BGM_", Get<Text>("musicName").text);
        Assert.Equal(AudioManager.Instance.randomBGMID, Get<Text>("musicName").text);
        Assert.NotNull(Active("musicWave"));
        G.isDeaprture = false;
        Do("wait 0.1");
        Assert.Equal((" ", false), (Get<Text>("musicName").text, All("musicWave")[0].activeSelf));
    }

    [Fact]
    public void ThePillarSwingsBetweenMinusAndPlusHalf()
    {
        Transform pillar = Active("DingHaiShenZhen").transform;
        // Both bounds start at 0, so only a swing past zero on each side moves them to about ±0.5.
        float min = 0, max = 0;
        for (int frame = 0; frame < 300; frame++)
        {
            Host.Step();
            min = Math.Min(min, pillar.position.x);
            max = Math.Max(max, pillar.position.x);
        }
        Assert.InRange(min, -0.52f, -0.49f);
        Assert.InRange(max, 0.49f, 0.52f);
    }

    [Fact]
    public void SavedNamesAndTimesAreListedAlsoInANewRunUntilCleared()
    {
        // A fresh temp file keeps these saved names apart from other runs.
        string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");
        Host.PrefsFile = file;
        Do("show SavePanel", "wait 0.1", "type InputField Ann", "click btn_Save", "wait 0.1");
        Assert.Null(Find<SavePanel>());
        // The second save uses an empty name, which later shows as an empty row.
        Do("show SavePanel", "wait 0.1", "type InputField", "click btn_Save");
        float time = SaveManager.GetInstance().Datas[0].gameTime;
        Assert.True(time > 0);

        // A new run started on the same file must still list both saved rows.
        Game.Start(file);
        Do("show RankPanel", "wait 0.1");
        Assert.Equal(new[] { "Ann", "" }, Rows("Name"));
        Assert.Equal(time.ToString(), Rows("Time")[0]);
        Do("click btn_Clear", "wait 0.1");
        Assert.Empty(Rows("Name"));

        // After Clear, a further new run on the file must load no data.
        Game.Start(file);
        Assert.Empty(SaveManager.GetInstance().Datas);
        Do("show RankPanel", "wait 0.1", "click btn_Back", "wait 0.1");
        Assert.Null(Find<RankPanel>());
        File.Delete(file);
    }

    /// <summary>
    /// Returns the texts of the active objects named after the column, in Host's object order.
    /// </summary>
    private static string[] Rows(string column)
    {
        return All(column).Where(obj => obj.activeInHierarchy).Select(obj => obj.GetComponent<Text>().text).ToArray();
    }
}
