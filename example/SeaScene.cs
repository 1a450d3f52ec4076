using Spine.Unity;
using UnityEngine;

/// <summary>
/// The sea, GameScene, as the Unity editor would hold it: the boat with its hook, harpoon and
/// tuna, the island, fish of each kind and sharks outside x ±10.
/// </summary>
public static class SeaScene
{
    /// <summary>What the store would have bought, read when the scene loads (index 1: the second harpoon).</summary>
    public static bool[] storeToolBuff = new bool[2];

    /// <summary>
    /// Remade on every load of the scene, so listeners from an earlier load do not carry over.
    /// </summary>
    public static VoidEventChannel HookBigFish, FightWithTuna, OldManAttack;

    public static void GameScene()
    {
        HookBigFish = Build.Channel();
        FightWithTuna = Build.Channel();
        OldManAttack = Build.Channel();

        GameObject boat = Build.Make("Boat", null, 0, 3);
        boat.tag = "Boat";
        PlayerController player = Build.Add<PlayerController>(boat, "bigFishWight", 20, "increaseHungerValue_BigFish", 10,
            "decreaseHungerValue_AttackHarpoon", 5, "increaseWillPowerValue_BigFish", 10);
        GameObject hook = Build.Make("Hook", boat);
        hook.tag = "Hook";
        HookController hookController = Build.Add<HookController>(hook, "initialRecoverSpeed", 5, "attackSpeed", 6, "maxDepth", 9);
        Build.Add<BoxCollider2D>(hook, "size", new Vector2(0.5f, 0.5f));
        GameObject harpoonStart = Build.Make("HarpoonStart", boat, 0.5f, 0.3f);
        GameObject tunaAnchor = Build.Make("TunaAnchor", boat, -1, 0);

        GameObject aim = Build.Make("HarpoonEnd");
        // Both aim points are children of the boat at (±4, -4), so they move with it.
        HarpoonEndController harpoonEnd = Build.Add<HarpoonEndController>(aim,
            "position1", Build.Make("HarpoonPosition1", boat, 4, -4).transform, "position2", Build.Make("HarpoonPosition2", boat, -4, -4).transform);

        // Not a child of the boat. It starts where HarpoonStart sits: boat (0, 3) plus (0.5, 0.3)
        // gives (0.5, 3.3).
        GameObject harpoon = Build.Make("Harpoon", null, 0.5f, 3.3f);
        harpoon.tag = "Harpoon";
        Build.Add<BoxCollider2D>(harpoon, "size", new Vector2(0.6f, 0.6f));
        GameObject harpoonImage = Build.Sprite("harpoonImage", harpoon, false);
        Build.Add<HarpoonController>(harpoon, "harpoonImage", harpoonImage, "haipoomState", HookState.Rock, "initialPosition", harpoonStart.transform,
            "attackSpeed", 10, "recoverSpeed", 10, "oldManAttack", OldManAttack, "endPositionObject", aim,
            "harpoonType", new[] { Build.Sprite("harpoon_1", harpoonImage), Build.Sprite("harpoon_2", harpoonImage) });

        // GameManager gets a copy, so changes made during play never write back to storeToolBuff.
        Build.Add<GameManager>(Build.Make("GameManager"), "maxLeveTime", 30, "storeToolBuff", storeToolBuff.Clone(),
            "playerController", player, "hookController", hookController, "harpoonEndController", harpoonEnd);

        GameObject camera = Build.Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Build.Add<CameraController>(camera, "darkCloud", Build.Sprite("darkCloud", camera, false, 0, 4), "whiteCloud", Build.Sprite("whiteCloud", camera, true, 0, 4),
            "target", boat.transform, "rainVFX", Build.Sprite("rainVFX", camera, false));

        Island();

        // Every fish and shark starts outside x ±10. breakFreeTime differs by kind: small 3, big
        // and tuna 0.5, squid 2.
        foreach ((float x, float y) in new[] { (-12f, -1f), (12f, -3f), (-13f, -4f) })
        {
            GameObject fish = Fish<FishController_Small>("SmallFish", x, y, 3);
            Build.Set(fish.GetComponent<FishController_Small>(), "fishType", new[] { Build.Sprite("look_0", fish, false),
                Build.Sprite("look_1", fish, false), Build.Sprite("look_2", fish, false), Build.Sprite("look_3", fish, false) });
        }
        foreach ((float x, float y) in new[] { (13f, -2f), (-14f, -5f) })
            Build.Set(Fish<FishController_Big>("BigFish", x, y, 0.5f).GetComponent<FishController_Big>(), "hookBigFish", HookBigFish, "blood", Prefabs.Blood);
        Build.Set(Fish<FishController_Tuna>("Tuna", 14, -4, 0.5f).GetComponent<FishController_Tuna>(), "fightWithTuna", FightWithTuna, "blood", Prefabs.Blood);
        foreach ((float x, float y) in new[] { (-12f, -2f), (12f, -5f) })
            Build.Set(Fish<FishController_Wuzei>("Squid", x, y, 2).GetComponent<FishController_Wuzei>(), "ink", Prefabs.Ink, "speed", 8);
        Shark("Shark", 13, -3);
        Shark("Shark", -13, -4);

        // (-1, 3) is where TunaAnchor sits: boat (0, 3) plus (-1, 0).
        GameObject tuna = Build.Make("TunaOnBoard", null, -1, 3);
        Build.Add<BoxCollider2D>(tuna, "size", new Vector2(2, 1));
        tuna.AddComponent<Rigidbody2D>();
        GameObject goHomeMusic = Build.Make("goHomeMusic", tuna);
        goHomeMusic.AddComponent<AudioSource>();
        goHomeMusic.SetActive(false);
        Build.Add<TunaHookController>(tuna, "tuna_100", Build.Sprite("tuna_100", tuna, false), "tuna_75", Build.Sprite("tuna_75", tuna, false),
            "tuna_50", Build.Sprite("tuna_50", tuna, false), "tuna_25", Build.Sprite("tuna_25", tuna, false), "tuna_0", Build.Sprite("tuna_0", tuna, false),
            "target", tunaAnchor.transform, "goHomeMusic", goHomeMusic, "blood", Prefabs.Blood);

        Build.Sprite("DingHaiShenZhen", null, true, 0, -2).AddComponent<DingHaiShenZhenController>();
        GameObject music = Build.Make("MusicID");
        Build.Add<MusicIDController>(music, "musicName", Build.Text("musicName", music), "musicWave", Build.Sprite("musicWave", music, false));
    }

    /// <summary>Waits off screen at x 20; its sprites fade in when the boat lands.</summary>
    private static void Island()
    {
        // x 20, off screen.
        GameObject island = Build.Make("Island", null, 20, 0);
        GameObject sunDay = Build.Sprite("islandSunDay", island);
        GameObject rainDay = Build.Sprite("islandRainDay", island, false);
        SpriteRenderer[] renderers = { sunDay.GetComponent<SpriteRenderer>(), rainDay.GetComponent<SpriteRenderer>() };
        // Alpha 0 keeps both sprites invisible until they fade in.
        foreach (SpriteRenderer renderer in renderers) renderer.color = new Color(1, 1, 1, 0);
        Build.Add<IslandController>(island, "moveSpeed", 5, "spriteRenderer", renderers,
            "nightScene", new[] { Build.Sprite("nightSky", island, false), Build.Sprite("fire", island, false) },
            "islandSunDay", sunDay, "islandRainDay", rainDay,
            "oldManSunDay", Build.Sprite("oldManSunDay", island, false), "oldManRainDay", Build.Sprite("oldManRainDay", island, false),
            "oldManSun", Build.Sprite("oldManSun", island, false), "oldManRain", Build.Sprite("oldManRain", island, false),
            "moon", Build.Sprite("moon", island, false), "swin", Build.Sprite("swin", island, false), "rwin", Build.Sprite("rwin", island, false));
    }

    private static GameObject Fish<T>(string name, float x, float y, float breakFreeTime) where T : FishController
    {
        GameObject fish = Build.Make(name, null, x, y);
        Build.Add<BoxCollider2D>(fish, "size", new Vector2(1, 0.6f));
        Build.Add<T>(fish, "randomMoveSpeed", new Vector2(1, 2), "changeTimePoint", 3, "breakFreeTime", breakFreeTime,
            "skeletonAnimation", new[] { Build.Make("Skeleton", fish).AddComponent<SkeletonAnimation>() });
        return fish;
    }

    private static void Shark(string name, float x, float y)
    {
        GameObject shark = Build.Make(name, null, x, y);
        shark.tag = "Shark";
        Build.Add<BoxCollider2D>(shark, "size", new Vector2(2, 1));
        Build.Add<SharkController>(shark, "attackSpeed", 10, "maxMoveSpeed", 3, "minMoveSpeed", 1, "changeTimePoint", 3, "changeActionTime", 5,
            "sharkWeapom", Prefabs.Bite, "maxBeingHitCount", 3, "blood", Prefabs.Blood, "attack_Ready", "attack_ready", "attack_End", "attack_end",
            "skeletonAnimation", Build.Make("Skeleton", shark).AddComponent<SkeletonAnimation>(), "dieBool", Build.Sprite("dead", shark, false));
    }
}
