/*
 * Settings panel that marks the game paused while it is shown and unpaused when hidden. It keeps
 * the music slider in step with the background music volume and offers a quit button and fixed
 * window resolution presets.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingPanel : BasePanel
{
    private void Start()
    {
    
        // Every slider change goes straight to the audio manager, so the volume follows the slider
        // while it is dragged.
        GetControl<UnityEngine.UI.Slider>("Slider_MusicValue").onValueChanged.AddListener((float value)=> 
        {
            PersistentSingleton<AudioManager>.Instance.SetBGMValue(value);
        });

        GetControl<UnityEngine.UI.Button>("btn_Quit").onClick.AddListener(()=> 
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("SettingPanel");
            // The panel is hidden before quitting; in the Unity editor Application.Quit does
            // nothing, so only the panel closes there.
            Application.Quit();
        });
    }
    /// <summary>
    /// Each preset switches to windowed mode at that size; any other enum value leaves the
    /// resolution as it is.
    /// </summary>
    public void SetResolution(ResolutionType type)
    {
        switch (type)
        {
            case ResolutionType.little:
                Screen.SetResolution(800, 480, false);
                break;
            case ResolutionType.mid:
                Screen.SetResolution(1280, 720, false);
                break;
            case ResolutionType.big:
                Screen.SetResolution(1920, 1080, false);
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // Setting the slider from the live volume raises onValueChanged when the value differs,
        // which sends that same volume back to the audio manager.
        GetControl<UnityEngine.UI.Slider>("Slider_MusicValue").value= PersistentSingleton<AudioManager>.Instance.audio_NormalBGM.volume;
        PersistentSingleton<GameInitialData>.Instance.isGamePause = true;


    }
    public override void HideMe()
    {
        base.HideMe();
        PersistentSingleton<GameInitialData>.Instance.isGamePause = false;
    }
}
