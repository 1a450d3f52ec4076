/*
 * Drives the game-over panel. While shown it freezes scaled time and sets isGamePause. Its two
 * buttons hide the in-game panels and then load either the named home scene or the current scene
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OverPanel : BasePanel
{
    void OnEnable()
    {
    }
    // Start is called before the first frame update
    void Start()
    {
        //点击方法事件监听

        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            // The three panels are hidden before the scene load starts.
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            //重新加载场景
            SceneManager.LoadScene("GameScene_HomeCentre");//重新加载
        });

        // Reloads whichever scene is active, by its build index, instead of going to the home
        // scene.
        GetControl<Button>("btn_ReStartGame").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("GamePanel");
            UIManager.GetInstance().HidePanel("OverPanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            //重新加载场景
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//重新加载
        });
    }

    // Update is called once per frame
    void Update()
    {

    }

    public override void ShowMe()
    {
        base.ShowMe();
        // A timeScale of 0 stops scaled time, including WaitForSeconds coroutines such as
        // GamePanel's island and give-up timers, until HideMe sets it back to 1.
        Time.timeScale = 0;
        // GamePanel's pause button reads this flag, so a press while this panel is shown takes its
        // hide branch.
        GameInitialData.Instance.isGamePause = true;
    }

    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
        GameInitialData.Instance.isGamePause = false;
    }
}
