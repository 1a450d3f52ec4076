using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The prefabs under Resources/UI that the panels are loaded from, each with just the child
/// controls and fields its code looks up.
/// </summary>
public static class Prefabs
{
    public static void Register()
    {
        Panel("MainPanel", MainPanel);
        Panel("BuyPanel", BuyPanel);
        Panel("SettingPanel", SettingPanel);
        Panel("TeachPanel", TeachPanel);
    }

    private static void Panel(string name, Action<GameObject> build)
    {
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
}
