using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The prefabs under Resources/UI that the panels are loaded from, each with just the child
/// controls and fields its code looks up.
/// </summary>
public static class Prefabs
{
    /// <summary>
    /// These are set by Register and read when the sea scene builds, so Register must run first.
    /// </summary>
    public static GameObject Blood, Ink, Bite;
    public static VoidEventChannel LandIsland;

    public static void Register()
    {
        Panel("MainPanel", MainPanel);
        Panel("BuyPanel", BuyPanel);
        Panel("SettingPanel", SettingPanel);
        Panel("TeachPanel", TeachPanel);
        // This channel is made before GamePanel is registered; GamePanel's build puts it into
        // landIslandEvent.
        LandIsland = Build.Channel();
        Panel("GamePanel", GamePanel);
        Panel("PausePanel", PausePanel);
        Panel("OverPanel", OverPanel);
        Panel("WinPanel", WinPanel);
        Panel("SavePanel", SavePanel);
        Panel("RankPanel", RankPanel);
        Panel("JoyStickPanel", root => root.AddComponent<JoyStickPanel>());
        Panel("rankGrid", root =>
        {
            Build.Text("Name", root);
            Build.Text("Time", root);
        });
        Blood = Effect("Blood");
        Ink = Effect("Ink");
        Bite = Effect("SharkBite");
        // The tag and the collider are set on the prefab, so every pooled copy carries them.
        Bite.tag = "SharkZ";
        Build.Add<BoxCollider2D>(Bite, "size", new Vector2(1.5f, 1));
    }

    /// <summary>An effect goes back to the pool a second after it shows.</summary>
    private static GameObject Effect(string name)
    {
        // Effects are not added under UI/, so show cannot open them. They are reached only through
        // the static fields.
        return Host.Asset(() =>
        {
            GameObject effect = Build.Make(name);
            effect.AddComponent<SpriteRenderer>();
            effect.AddComponent<DelayPush>();
            return effect;
        });
    }

    private static void Panel(string name, Action<GameObject> build)
    {
        // The key is "UI/" + name, the path that show checks with Resources.Load.
        Host.AddAsset("UI/" + name, Host.Asset(() =>
        {
            GameObject root = Build.Make(name);
            build(root);
            return root;
        }));
    }

    private static void MainPanel(GameObject root)
    {
        Build.Button("btn_Start", root);
        Build.Button("btn_Go", root);
        Build.Button("btn_Buy", root);
        Build.Add<MainPanel>(root, "loadSceneAnimation", Build.Image("loadSceneAnimation", root, false),
            "vesion_txt", Build.Text("vesion_txt", root));
    }

    private static void BuyPanel(GameObject root)
    {
        root.AddComponent<Animator>();
        Build.Button("btn_DianZan", root);
        Build.Button("btn_Close", root);
        // Starts disabled. Print lists only enabled texts, so it appears only once turned on.
        Build.Text("txt_提示", root).enabled = false;
        root.AddComponent<BuyPanel>();
    }

    private static void SettingPanel(GameObject root)
    {
        Build.Slider("Slider_MusicValue", root);
        Build.Button("btn_Quit", root);
        root.AddComponent<SettingPanel>();
    }

    private static void TeachPanel(GameObject root)
    {
        Build.Button("btn_Close", root);
        Build.Button("btn_SanLian", root);
        root.AddComponent<TeachPanel>();
    }

    private static void GamePanel(GameObject root)
    {
        Build.Button("btn_pause", root);
        // The EventTrigger is what the enter and exit commands drive.
        Build.Button("GetFishWightCount_Button", root).gameObject.AddComponent<EventTrigger>();
        GameObject hook = Build.Button("Hook_Button", root).gameObject;
        Build.Add<HookButtonController>(hook, "hookFish", Build.Image("hookFish", hook, false), "hookReady", Build.Image("hookReady", hook));
        // Starts inactive, so Find skips its child until the panel activates it. The child is
        // named Joystick, a different name from JoyStick.
        GameObject joyObject = Build.Make("JoyStick", root);
        joyObject.SetActive(false);
        GameObject dreamImage = Build.Image("dreamImage", root, false);
        Build.Add<GamePanel>(root,
            "joy", Build.Make("Joystick", joyObject).AddComponent<Joystick>(),
            "joyObject", joyObject,
            "dreamImage", dreamImage,
            "inIslandTime", 5,
            "fishWight", Build.Text("txt_FishWight", root),
            "landIslandEvent", LandIsland,
            "dayCount", Build.Text("txt_Day", root),
            "giveUpButton", Build.Button("GiveUp_Button", dreamImage).gameObject,
            "die", Build.Image("die", root, false),
            "jSIDE", Build.Image("jSIDE", root, false),
            "mobile_Button", new[] { Build.Image("btn_HarpoonPosition1", root, false), Build.Image("btn_HarpoonPosition2", root, false),
                Build.Image("btn_HarpoonAttack", root, false) });
    }

    private static void PausePanel(GameObject root)
    {
        Build.Button("btn_ReStart", root);
        Build.Button("btn_Close", root);
        // Both btn_Close and button_Close exist, and Find matches names exactly.
        Build.Button("button_Close", root);
        Build.Slider("Slider_MusicValue", root);
        root.AddComponent<PausePanel>();
    }

    private static void OverPanel(GameObject root)
    {
        Build.Button("btn_ReStart", root);
        Build.Button("btn_ReStartGame", root);
        root.AddComponent<OverPanel>();
    }

    private static void WinPanel(GameObject root)
    {
        Build.Button("btn_Quit", root);
        GameObject willPower = Build.Make("WillPowerValueController", root);
        GameObject hunger = Build.Make("hungerValueController", root);
        Build.Add<WinPanel>(root,
            "GetCoin", Build.Text("GetCoin", root),
            "tunaWight", Build.Text("tunaWight", root),
            "fishWight", Build.Text("fishWight", root),
            "days", Build.Text("days", root),
            "currentCoin", Build.Text("currentCoin", root),
            "chaImage", Build.Image("chaImage", root, false),
            "WillPowerValueController", willPower,
            "hungerValueController", hunger,
            "socoolImage", Build.Image("socoolImage", root, false),
            "hungerValue", Build.Image("hungerValue", hunger).GetComponent<Image>(),
            "willPowerValue", Build.Image("willPowerValue", willPower).GetComponent<Image>());
    }

    private static void SavePanel(GameObject root)
    {
        Build.Button("btn_Save", root);
        Build.Button("btn_Close", root);
        // Named "InputField", the name the type command is given.
        Build.Make("InputField", root).AddComponent<InputField>();
        root.AddComponent<SavePanel>();
    }

    private static void RankPanel(GameObject root)
    {
        Build.Make("control_Rank", Build.Make("Rank", root));
        Build.Button("btn_Back", root);
        Build.Button("btn_Clear", root);
        root.AddComponent<RankPanel>();
    }
}
