using UnityEngine;

/// <summary>
/// 海上场景的状态：天气、登岛、天数、关卡时间和各个控制器的引用
/// </summary>
public class GameManager : MonoSingleton<GameManager>
{
    public bool isSunnyDay = true;
    public bool isLandIsland;
    public bool isInIsland;
    public bool isPlayMusic;
    public bool isDeaprture = true;
    public bool getTuna;
    public bool isGiveUpGame;
    public bool isEatFish;

    public int days = 1;
    public int landIslandCount;
    public int getTreaureChestCoin;

    public float maxLeveTime;
    public float currentLevelTime;

    public bool[] storeToolBuff;

    public PlayerController playerController;
    public HookController hookController;
    public HarpoonEndController harpoonEndController;

    void Start()
    {
        currentLevelTime = maxLeveTime;
        UIManager.GetInstance().ShowPanel<GamePanel>("GamePanel");
    }

    /// <summary>
    /// Each leg gets a new random tune; at sea the level time runs down, and at 0 the boat lands
    /// and a new day with new weather begins. IslandController and GamePanel do the rest.
    /// </summary>
    void Update()
    {
        if (!isPlayMusic)
        {
            PersistentSingleton<AudioManager>.Instance.PlayRandomBGM();
            isPlayMusic = true;
        }

        if (!isLandIsland && !GameInitialData.Instance.isGamePause)
        {
            currentLevelTime -= Time.deltaTime;
            if (currentLevelTime <= 0)
            {
                isLandIsland = true;
                landIslandCount++;
                days++;
                isSunnyDay = Random.Range(0, 2) == 0;
            }
        }
    }

    public void SaveRank(string name)
    {
        SingletonBase<SaveManager>.GetInstance().AddData(name, Time.timeSinceLevelLoad);
    }
}
