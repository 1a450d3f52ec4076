using UnityEngine;

/// <summary>
/// 小船：鱼的重量、饥饿值和意志力；饥饿或意志力到0时游戏结束
/// </summary>
public class PlayerController : MonoBehaviour
{
    public int getFishWight;
    public int smalFishWight = 5;
    public int bigFishWight;
    public int TunaWight = 1000;

    public float increaseHungerValue_BigFish;
    public float decreaseHungerValue_AttackHarpoon;
    public float increaseWillPowerValue_BigFish;

    public bool die;
    public bool jsDie;
    public bool isAttack;
    public bool harpoonPosition1;
    public bool harpoonPosition2;

    [SerializeField] private float moveSpeed = 3;

    private float currentHungerValue = 100;
    private float currentWillPowerValue = 100;
    private bool isOver;

    /// <summary>
    /// 0–100; reaching 0 sets die.
    /// </summary>
    public float CurrentHungerValue
    {
        get { return currentHungerValue; }
        set
        {
            currentHungerValue = Mathf.Clamp(value, 0, 100);
            if (currentHungerValue <= 0)
            {
                die = true;
                GameOver();
            }
        }
    }

    /// <summary>
    /// 0–100; reaching 0 sets jsDie.
    /// </summary>
    public float CurrentWillPowerValue
    {
        get { return currentWillPowerValue; }
        set
        {
            currentWillPowerValue = Mathf.Clamp(value, 0, 100);
            if (currentWillPowerValue <= 0)
            {
                jsDie = true;
                GameOver();
            }
        }
    }

    private void GameOver()
    {
        if (!isOver)
        {
            isOver = true;
            UIManager.GetInstance().ShowPanel<OverPanel>("OverPanel", E_UI_Layer.Top);
        }
    }

    /// <summary>
    /// 摇杆左右移动小船，鱼钩和鱼叉起点是它的子物体，跟着走
    /// </summary>
    public void MobilePlatformMove(Joystick joy)
    {
        transform.Translate(joy.Horizontal * moveSpeed * Time.deltaTime, 0, 0);
    }
}
