/*
 * Drives the in-game HUD. Each frame it writes the fish weight and day count, mirrors the player's
 * death flags onto objects, and on mobile feeds the joystick into movement. It watches
 * GameManager.isInIsland: on the first frame of a landing it starts a timer that ends the stay,
 * resets the level time and broadcasts landIslandEvent once. Giving up clears the same flags at
 * once and shows WinPanel after 5 seconds. It also sets isGiveUpGame, which a pending island timer
 * checks after its wait so that it skips its own reset.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GamePanel : BasePanel
{
    List<GameObject> heartList = new List<GameObject>();

    private Transform heartBox;
    GameObject heart;

    [Header("摇杆相关")]
    public Joystick joy;//移动摇杆
    [SerializeField] private GameObject joyObject;//移动摇杆画布
    [SerializeField] private GameObject dreamImage;
    /// <summary>
    /// Seconds an island stay lasts while days is below 5. From day 5 on, the stay lasts three
    /// seconds more.
    /// </summary>
    [SerializeField] private float inIslandTime;

    [SerializeField] private Text fishWight;
    /// <summary>
    /// Raised once per island stay, when the stay timer runs out.
    /// </summary>
    [SerializeField] private VoidEventChannel landIslandEvent;

    [SerializeField] private Text dayCount;//天数显示

    /// <summary>
    /// Set by the pause button from isGamePause, which PausePanel sets while shown.
    /// </summary>
    bool openPausePanel;

    /// <summary>
    /// inIsland makes the island timer start once per landing, and isLeaveIsland makes
    /// landIslandEvent broadcast once per stay.
    /// </summary>
    bool isLeaveIsland = false;
    bool inIsland = false;

    [SerializeField] private GameObject giveUpButton;

    /// <summary>
    /// Shown or hidden every frame to match playerController.die.
    /// </summary>
    [SerializeField] private GameObject die;


    /// <summary>
    /// Shown or hidden every frame to match playerController.jsDie.
    /// </summary>
    [SerializeField] private GameObject jSIDE;

    /// <summary>
    /// Turned on only on mobile platforms, in Start. Off mobile they keep their scene state.
    /// </summary>
    [SerializeField] private GameObject[] mobile_Button;//移动端按钮


    // Start is called before the first frame update
    void Start()
    {
        heartBox = transform.Find("HeartBox");
        heart = Resources.Load<GameObject>("Prefabs/HeartImage");
        GetControl<Button>("btn_pause").onClick.AddListener(() =>
        {
            OpenPausePanel();
        });

        GetControl<Button>("GetFishWightCount_Button").onClick.AddListener(() =>
        {
            // Eating needs a positive weight. For example, with getFishWight 3 and smalFishWight
            // 1, one press leaves 2 and adds increaseHungerValue_BigFish to hunger.
            if (MonoSingleton<GameManager>.GetInstance().playerController.getFishWight > 0)
            {
                MonoSingleton<GameManager>.GetInstance().playerController.getFishWight
                    -= MonoSingleton<GameManager>.GetInstance().playerController.smalFishWight;
                MonoSingleton<GameManager>.GetInstance().playerController.CurrentHungerValue
                    += MonoSingleton<GameManager>.GetInstance().playerController.increaseHungerValue_BigFish;

                //吃鱼的按钮
                PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("进食");
            }
        });

        #region 表示按下去
        // Pointer enter and exit set isEatFish only while the pointer is over the eat button. The
        // button must carry an EventTrigger component.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = EventTriggerType.PointerEnter;
        entry.callback.AddListener((UnityEngine.EventSystems.BaseEventData data) =>
        {
            OnPointerEnterButton();
        });
        GetControl<Button>("GetFishWightCount_Button").GetComponent<EventTrigger>().triggers.Add(entry);
        #endregion

        #region 手松开
        EventTrigger.Entry exitEntry = new EventTrigger.Entry();
        exitEntry.eventID = EventTriggerType.PointerExit;
        exitEntry.callback.AddListener((UnityEngine.EventSystems.BaseEventData data) =>
        {
            OnPointerExitButton();
        });
        GetControl<Button>("GetFishWightCount_Button").GetComponent<EventTrigger>().triggers.Add(exitEntry);
        #endregion

        // Fills both texts before the first Update runs.
        UpdateNumAndScore();

        if (Application.isMobilePlatform)
        {
            joyObject.SetActive(true);
        }

        if (Application.isMobilePlatform)
        {
            for (int i = 0; i < mobile_Button.Length; i++)
            {
                mobile_Button[i].SetActive(true);
            }

        }

        // Only acts on mobile, and only while the hook is idle (None). Elsewhere the click does
        // nothing.
        GetControl<Button>("Hook_Button").onClick.AddListener(()=> 
        {
            if (Application.isMobilePlatform && MonoSingleton<GameManager>.GetInstance().hookController.hookState == HookState.None)
            {
                MonoSingleton<GameManager>.GetInstance().hookController.hookState = HookState.Attack;
            }
        });
    }

    // Update is called once per frame
    void Update()
    {
        UpdateNumAndScore();

        //是否到达岛屿的逻辑
        if (MonoSingleton<GameManager>.GetInstance().isInIsland)
        {
            dreamImage.SetActive(true);
            // The inIsland guard starts one timer per landing. For example, days 3 waits
            // inIslandTime and days 5 waits inIslandTime + 3.
            if (!inIsland)
            {
                //小于5天 -
                if (MonoSingleton<GameManager>.GetInstance().days < 5)
                {
                    StartCoroutine(DelayObjectActivate(inIslandTime)); //播放视频时间
                }
                else if (MonoSingleton<GameManager>.GetInstance().days >= 5)
                {
                    StartCoroutine(DelayObjectActivate(inIslandTime + 3)); //播放视频时间
                }
                inIsland = true;
            }
            // Cleared on every island frame, so the next timer end is allowed to broadcast.
            isLeaveIsland = false;
        }

        else if (!MonoSingleton<GameManager>.GetInstance().isInIsland)
        {
            dreamImage.SetActive(false);
            // Resetting here lets the next landing start a fresh timer.
            inIsland = false;
        }

        

        #region 不同平台的控制方法
        if (Application.isMobilePlatform)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.MobilePlatformMove(joy);
        }
        #endregion

        die.SetActive(MonoSingleton<GameManager>.GetInstance().playerController.die);

        jSIDE.SetActive(MonoSingleton<GameManager>.GetInstance().playerController.jsDie);



    }
    public override void ShowMe()
    {
        base.ShowMe();
    }
    public override void HideMe()
    {
        base.HideMe();
    }
    /// <summary>
    /// 更新鱼的重量和天数
    /// </summary>
    public void UpdateNumAndScore()
    {
        // For example, weight 3 on day 2 shows "X 3" and "Day: 2".
        fishWight.text = "X " + MonoSingleton<GameManager>.GetInstance().playerController.getFishWight.ToString();
        dayCount.text = "Day: " + MonoSingleton<GameManager>.GetInstance().days.ToString();
    }

    private void OpenPausePanel()
    {
        // Each press shows the pause panel on the top layer when it is not shown, else hides it.
        openPausePanel = !GameInitialData.Instance.isGamePause;
        // PausePanel sets isGamePause while shown and clears it on hide. So the same button opens
        // the panel when it is closed and closes it when it is open.
        if (openPausePanel)
        {
            UIManager.GetInstance().ShowPanel<PausePanel>("PausePanel",E_UI_Layer.Top);
        }

        if (!openPausePanel)
        {
            UIManager.GetInstance().HidePanel("PausePanel");
        }
    }


    System.Collections.IEnumerator DelayObjectActivate(float time)
    {
        // WaitForSeconds uses scaled time, so it stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(time);
        // A give-up during the stay has already ended it, with its own level time.
        if (MonoSingleton<GameManager>.GetInstance().isGiveUpGame) yield break;
        MonoSingleton<GameManager>.GetInstance().isLandIsland = false;
        MonoSingleton<GameManager>.GetInstance().isInIsland = false;
        MonoSingleton<GameManager>.GetInstance().isPlayMusic = false;
        // Catching a tuna forces the long timer. For example, maxLeveTime 20 gives 60 with getTuna
        // and 20 with isDeaprture still set.
        if (MonoSingleton<GameManager>.GetInstance().getTuna)
        {
            MonoSingleton<GameManager>.GetInstance().isDeaprture = false;
        }
        if (MonoSingleton<GameManager>.GetInstance().isDeaprture)
        {
            MonoSingleton<GameManager>.GetInstance().currentLevelTime
                = MonoSingleton<GameManager>.GetInstance().maxLeveTime;
        }
        if (!MonoSingleton<GameManager>.GetInstance().isDeaprture)
        {
            MonoSingleton<GameManager>.GetInstance().currentLevelTime 
                = MonoSingleton<GameManager>.GetInstance().maxLeveTime * 3;
        }

        if (!isLeaveIsland)
        {
            // isLeaveIsland keeps this to one broadcast for the stay, even if several timers
            // finish.
            landIslandEvent.Broadcast();
            isLeaveIsland = true;
        }
        giveUpButton.SetActive(false);


    }
    #region 长按屏幕的bool参数
    public void OnPointerEnterButton()
    {
        MonoSingleton<GameManager>.GetInstance().isEatFish = true;

    }
    public void OnPointerExitButton()
    {
        MonoSingleton<GameManager>.GetInstance().isEatFish = false;
    }
    #endregion

    #region 放弃游戏按钮
    /// <summary>
    /// Ends the island stay at once, without waiting for the timer. It sets level time to 5 and
    /// shows WinPanel after 5 seconds.
    /// </summary>
    public void GiveUpButton()
    {
        MonoSingleton<GameManager>.GetInstance().isDeaprture = false;
        MonoSingleton<GameManager>.GetInstance().isLandIsland = false;
        MonoSingleton<GameManager>.GetInstance().isInIsland = false;
        MonoSingleton<GameManager>.GetInstance().isPlayMusic = false;

        dreamImage.SetActive(false);
        giveUpButton.SetActive(false);

        MonoSingleton<GameManager>.GetInstance().currentLevelTime = 5f;
        StartCoroutine(GiveUpGame(5));

        // This is set in the same frame as the reset. Any island timer still waiting therefore
        // sees it and skips its own reset and broadcast.
        MonoSingleton<GameManager>.GetInstance().isGiveUpGame = true;
    }

    private System.Collections.IEnumerator GiveUpGame(float time)
    {
        yield return new WaitForSeconds(time);
        UIManager.GetInstance().ShowPanel<WinPanel>("WinPanel", E_UI_Layer.Top);
    }
    #endregion

    #region 鱼叉按钮
    public void HarpoonAttack()
    {
        // The throw sound plays on every press, even while isAttack is already true.
        if (!MonoSingleton<GameManager>.GetInstance().playerController.isAttack)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.isAttack = true;
        }
        //抛出鱼叉音效
        PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("投掷渔叉");
    }

    /// <summary>
    /// Harpoonp1 and Harpoonp2 each leave exactly one of the two harpoon positions set.
    /// </summary>
    public void Harpoonp1()
    {
        MonoSingleton<GameManager>.GetInstance().playerController.harpoonPosition1 = true;
        MonoSingleton<GameManager>.GetInstance().playerController.harpoonPosition2 = false;
    }
    public void Harpoonp2()
    {
        MonoSingleton<GameManager>.GetInstance().playerController.harpoonPosition1 = false;
        MonoSingleton<GameManager>.GetInstance().playerController.harpoonPosition2 = true;
    }
    #endregion
}
