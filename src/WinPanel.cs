/*
 * Results screen for a finished run. Start reads the run from the game manager, fills in fish
 * weight, day count, tuna weight and earned coins, adds those coins to the saved total, sets the
 * hunger and willpower bars and plays a sound. ShowMe freezes game time and marks the game paused,
 * and HideMe restores both and hides the two value-bar objects. The quit button hides this panel
 * and the game panel, then loads the home scene.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;
using Spine.Unity;

public class WinPanel : BasePanel
{
    /// <summary>
    /// Inspector-assigned references; Start dereferences these unconditionally, so each one must be
    /// set in the scene.
    /// </summary>
    [SerializeField] Text GetCoin;
    [SerializeField] Text tunaWight;
    [SerializeField] Text fishWight;
    [SerializeField] Text days;
    [SerializeField] Text currentCoin;
    [SerializeField] GameObject chaImage;
    [SerializeField] GameObject WillPowerValueController;
    [SerializeField] GameObject hungerValueController;
    [SerializeField] GameObject socoolImage;

    [SerializeField] Image hungerValue;
    [SerializeField] Image willPowerValue;


    private void Start()
    {
        GetControl<UnityEngine.UI.Button>("btn_Quit").onClick.AddListener(()=>
        {       
            SingletonBase<UIManager>.GetInstance().HidePanel("GamePanel");
            SingletonBase<UIManager>.GetInstance().HidePanel("WinPanel");
            SceneManager.LoadScene("GameScene_HomeCentre");
        });
        fishWight.text = MonoSingleton<GameManager>.GetInstance().playerController.getFishWight.ToString();
        days.text = (MonoSingleton<GameManager>.GetInstance().days) + "Day";

        // In a completed run the coins are tuna weight plus fish weight plus chest coins, and the
        // same sum is both displayed and added to the saved total.
        if (!MonoSingleton<GameManager>.GetInstance().isGiveUpGame)
        {
            // When no tuna weight is recorded, a flat 200 is used instead. With 35 fish weight and
            // no chest coins, the screen shows 200 and the player gets 235 coins.
            if (MonoSingleton<GameManager>.GetInstance().playerController.TunaWight <= 0)
            {
                tunaWight.text = 200.ToString();
                //金币刷新
                GetCoin.text = (200+ MonoSingleton<GameManager>.GetInstance().playerController.getFishWight + MonoSingleton<GameManager>.GetInstance().getTreaureChestCoin).ToString();
                PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCoinCount(200+ MonoSingleton<GameManager>.GetInstance().playerController.getFishWight + MonoSingleton<GameManager>.GetInstance().getTreaureChestCoin);
            }
            else
            {
                // With tuna weight 50, fish weight 35 and 20 chest coins, the screen shows 50 and
                // the player gets 105 coins.
                tunaWight.text = MonoSingleton<GameManager>.GetInstance().playerController.TunaWight.ToString();
                //金币刷新
                GetCoin.text = (MonoSingleton<GameManager>.GetInstance().playerController.TunaWight + MonoSingleton<GameManager>.GetInstance().playerController.getFishWight + MonoSingleton<GameManager>.GetInstance().getTreaureChestCoin).ToString();
                PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCoinCount( MonoSingleton<GameManager>.GetInstance().playerController.TunaWight+ MonoSingleton<GameManager>.GetInstance().playerController.getFishWight + MonoSingleton<GameManager>.GetInstance().getTreaureChestCoin);
            }
      
        }
        else if(MonoSingleton<GameManager>.GetInstance().isGiveUpGame)
        {
            // A given-up run has no tuna part and shows chaImage; with fish weight 35 and 20 chest
            // coins the award is 55.
            chaImage.SetActive(true);
            GetCoin.text = (MonoSingleton<GameManager>.GetInstance().playerController.getFishWight + MonoSingleton<GameManager>.GetInstance().getTreaureChestCoin).ToString();
            PersistentSingleton<ArchiveDataManager>.Instance.IncreaseCoinCount(MonoSingleton<GameManager>.GetInstance().playerController.getFishWight + MonoSingleton<GameManager>.GetInstance().getTreaureChestCoin);
        }
        if (MonoSingleton<GameManager>.GetInstance().getTuna)
        {
            // socoolImage depends only on getTuna, so it can appear in either branch above.
            socoolImage.SetActive(true);
        }
        // Values are scaled by 0.01, so 100 fills the bar and 45 fills it to 0.45; Image keeps
        // fillAmount within 0 to 1.
        hungerValue.fillAmount = MonoSingleton<GameManager>.GetInstance().playerController.CurrentHungerValue * 0.01f;
        willPowerValue.fillAmount = MonoSingleton<GameManager>.GetInstance().playerController.CurrentWillPowerValue * 0.01f;
        // This is read after IncreaseCoinCount, so the total shown already includes this run's
        // coins.
        currentCoin.text = PersistentSingleton<ArchiveDataManager>.Instance.GetCurrentCoinCount().ToString();
        PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("金币");
    }

    void Update()
    {
        
    }
    public override void ShowMe()
    {
        base.ShowMe();
        // A timeScale of 0 stops scaled-time motion and physics while the panel is up; HideMe sets
        // it back to 1.
        Time.timeScale = 0;
        PersistentSingleton<GameInitialData>.Instance.isGamePause = true;
    }
    public override void HideMe()
    {
        base.HideMe();
        Time.timeScale = 1;
        PersistentSingleton<GameInitialData>.Instance.isGamePause = false;
        WillPowerValueController.SetActive(false);
        hungerValueController.SetActive(false);
    }
}
