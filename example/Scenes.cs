using UnityEngine;

/// <summary>
/// The title scene and the home centre as the Unity editor would hold them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// These names must equal the clip names PlayMusicByName_ModulateSFX compares against. Their
    /// order sets the sfxClips indices.
    /// </summary>
    private static readonly string[] sounds = { "进食", "钓到小鱼", "钓到大鱼", "金枪鱼挣扎", "投掷渔叉", "鲨鱼被击中", "鲨鱼吃", "金币" };

    /// <summary>Kept across scenes: the managers; then the camera and the title's manager.</summary>
    public static void MainScene()
    {
        GameObject managers = Build.Make("Managers");
        AudioClip[] sfx = new AudioClip[sounds.Length];
        for (int i = 0; i < sounds.Length; i++) sfx[i] = Build.Clip(sounds[i]);
        Build.Add<AudioManager>(managers,
            "audio_NormalBGM", Build.Make("BGM", managers).AddComponent<AudioSource>(),
            "audio_SFX", Build.Make("SFX", managers).AddComponent<AudioSource>(),
            "bgmClips", new[] { Build.Clip("BGM_1"), Build.Clip("BGM_2"), Build.Clip("BGM_3") },
            "sfxClips", sfx);
        managers.AddComponent<GameInitialData>();
        managers.AddComponent<ArchiveDataManager>();
        managers.AddComponent<GameSceneMananger>();

        GameObject camera = Build.Make("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        // A 16:9 aspect.
        Build.Add<ScreenResolution>(camera, "m_Width", 16, "m_Height", 9);

        Build.Make("MainManager").AddComponent<MainManager>();
    }

    public static void HomeCentre()
    {
        GameObject camera = Build.Make("Main Camera", null, 0, 0);
        camera.tag = "MainCamera";
        Build.Add<CameraController_HomeCentre>(camera, "cameradata", camera.AddComponent<Camera>(), "speed", 3);
        // GameScene loads 4 seconds after this scene starts.
        Build.Add<GameScene_HomeCentreManager>(Build.Make("GameScene_HomeCentreManager"), "sailTime", 4);
    }
}
