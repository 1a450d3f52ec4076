/*
 * Drives the main menu. It hides the in-game panels, wires the start, external-page and buy
 * buttons, and shows the product name with the version.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainPanel : BasePanel
{
    [SerializeField] private GameObject loadSceneAnimation;

    [SerializeField] private Text vesion_txt;

    // Start is called before the first frame update
    void Start()
    {
        //主界面写在这 ，就可以不被视野那隐藏
        UIManager.GetInstance().HidePanel("JoyStickPanel");
        // Both panels are hidden by name here, so they are not shown over the menu.
        UIManager.GetInstance().HidePanel("GamePanel");

        #region 选择按钮
        ////点击方法事件监听
        GetControl<Button>("btn_Start").onClick.AddListener(() =>
        {
            // The loading animation is turned on before preloading begins, so it shows during the
            // load.
            loadSceneAnimation.SetActive(true);
            PersistentSingleton<GameSceneMananger>.Instance.PreloadScene();
        });

        GetControl<Button>("btn_Go").onClick.AddListener(() =>
        {
            // Opens a fixed web page in the system's default handler.
            Application.OpenURL("https://creator-space.example/profile");
        });

        //续费按钮
        GetControl<Button>("btn_Buy").onClick.AddListener(() =>
        {
            // The buy panel opens on the Mid layer, over the menu.
            UIManager.GetInstance().ShowPanel<BuyPanel>("BuyPanel", E_UI_Layer.Mid);
        });
        #endregion

        // For example, product name A and version 1.2 give "A_1.2".
        vesion_txt.text = Application.productName + "_" + Application.version;


    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void ShowMe()   
    {
        base.ShowMe();
    }

    public override void HideMe()
    {
        base.HideMe();
    }
}
