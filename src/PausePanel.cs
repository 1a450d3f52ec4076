/*
 * Drives the pause menu, with restart, return to home scene, close and a music volume slider.
 * While shown it sets isGamePause, which GamePanel's pause button reads to toggle this panel. It
 * does not change Time.timeScale.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class PausePanel : BasePanel
{
    // Start is called before the first frame update
    void Start()
    {
        #region 选择按钮
        ////点击方法事件监听
        GetControl<Button>("btn_ReStart").onClick.AddListener(() =>
        {
            //重新加载场景
            UIManager.GetInstance().HidePanel("GamePanel");
            // The pause panel is hidden along with the in-game panels before the current scene
            // reloads.
            UIManager.GetInstance().HidePanel("PausePanel");
            UIManager.GetInstance().HidePanel("JoyStickPanel");
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);//重新加载
        });

        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            // Returns to the named home scene instead of reloading the current one.
            UIManager.GetInstance().HidePanel("PausePanel");
            UIManager.GetInstance().HidePanel("GamePanel");
            SceneManager.LoadScene("GameScene_HomeCentre");
        });

        //关闭界面
        GetControl<Button>("button_Close").onClick.AddListener(() =>
        {
            // Only hides the panel. Play carries on in the same scene.
            UIManager.GetInstance().HidePanel("PausePanel");
        });


        //进度条控制
        GetControl<Slider>("Slider_MusicValue").onValueChanged.AddListener((value) =>
        {
            // Each slider change is passed straight to the background music volume.
            PersistentSingleton<AudioManager>.Instance.SetBGMValue(value);
        });

        #endregion
    }

    public override void ShowMe()
    {
        base.ShowMe();
        // Syncs the slider to the current music volume on every show. Setting the value raises
        // onValueChanged when it differs, which writes back the same volume.
        this.GetControl<Slider>("Slider_MusicValue").value = PersistentSingleton<AudioManager>.Instance.audio_NormalBGM.volume;
        GameInitialData.Instance.isGamePause = true;

    }

    public override void HideMe()
    {
        base.HideMe();
        // Clearing the flag lets the next pause press open the panel again.
        GameInitialData.Instance.isGamePause = false;
    }
}
