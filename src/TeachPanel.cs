/*
 * Help panel with two buttons: one closes the panel through the UI manager, and the other opens an
 * external web page in the system browser.
 */
using UnityEngine;
using UnityEngine.UI;

public class TeachPanel : BasePanel
{
    void Start()
    {
        GetControl<UnityEngine.UI.Button>("btn_Close").onClick.AddListener(()=>
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("TeachPanel");
        });
        GetControl<UnityEngine.UI.Button>("btn_SanLian").onClick.AddListener(()=>
        {
            Application.OpenURL("https://video.example/watch/sample-video");
        });
    }

    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();   
    }
}
