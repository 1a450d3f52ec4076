/*
 * Big fish that can escape the hook after breakFreeTime, unless it has been harpooned or is hooked
 * a second time. While held it hangs below the hook and slows the reel. Landing it adds
 * bigFishWight to the catch weight, adds willpower, broadcasts hookBigFish and deactivates it.
 * Shark contacts count at most once per two seconds, each count bleeds, and the second count
 * removes it.
 */
using UnityEngine;
using Spine.Unity;

public class FishController_Big : FishController
{
    [SerializeField]
    private VoidEventChannel hookBigFish;
    private int index;
    // 两秒内碰撞鲨鱼次数的计时
    private float countdown = 2f;
    // 2s计时结束后，碰撞鲨鱼的次数
    private int triggerSharkCount;
    [SerializeField]
    private GameObject blood;

    protected override void OnEnable()
    {
        base.OnEnable();
        index = Random.Range(0, 2);
        countdown = 2f;
        triggerSharkCount = 0;
    }

    void OnDisable()
    {

    }

    protected override void Update()
    {

        base.Update();
        // Uncaught fish are hidden while the player is on the island; a hooked one stays so the
        // catch can finish.
        if (MonoSingleton<GameManager>.GetInstance().isInIsland && !isFishHook)
        {
            gameObject.SetActive(false);
        }
        // 2s计时
        countdown -= Time.deltaTime;

    }

    protected override void IsHookFish()
    {
        base.IsHookFish();

        FishHook_Big();
    }

    protected override void HookRock()
    {
        base.HookRock();
        MonoSingleton<GameManager>.GetInstance().playerController.getFishWight +=
        MonoSingleton<GameManager>.GetInstance().playerController.bigFishWight;
        MonoSingleton<GameManager>.GetInstance().playerController.CurrentWillPowerValue +=
        MonoSingleton<GameManager>.GetInstance().playerController.increaseWillPowerValue_BigFish;
        hookBigFish.Broadcast();

        gameObject.SetActive(false);
        PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("钓到大鱼");
    }

    // 大鱼上钩后的判断的动作，比小鱼上钩加了一道判断，如果被鱼叉击中的次数大于一次的话，需要多用一次向上钩起小鱼的动画
    private void FishHook_Big()
    {
        if (hitCount >= 1)
        {
            isBreakFree = false;
        }
        // The escape timer runs only on the first hooking and without a harpoon hit.
        // currentBreakFreeTime is refilled on each hooking in the base trigger.
        if (fishHookCount < 2)
        {
            if (hitCount >= 1)
            {
                isBreakFree = false;
            }
            else
            {
                currentBreakFreeTime -= Time.deltaTime;
            }
        }

        if (currentBreakFreeTime <= 0)
        {
            isBreakFree = true;
            // Clearing isHit and isHook lets the next harpoon or hooking count again. A second
            // hooking then makes fishHookCount 2 and stops the timer.
            isHit = false;
            isHook = false;
        }
        if (!isBreakFree)
        {
            Vector2 position = new Vector2(hookPosition.position.x, hookPosition.position.y - 0.8f);
            transform.position = position;
            if (hookController.isLoweraHook)
            {
                // A reeled big fish slows the hook: 1.5 while lowering, 5 otherwise.
                hookController.recoverSpeed = 1.5f;
            }
            else if (!hookController.isLoweraHook)
            {
                hookController.recoverSpeed = 5;
            }
            for (int i = 0; i < skeletonAnimation.Length; i++)
            {
                skeletonAnimation[i].timeScale = 10f;
            }

        }
        else
        {
            SetRandomMoveDirectionAndMoveSpeed();
            hookController.recoverSpeed = hookController.initialRecoverSpeed;
            isFishHook = false;
        }
    }

    // 触发鲨鱼洞的游动逻辑
    protected override void TriggerSharkLogic()
    {
        base.TriggerSharkLogic();
        // 重新改变鱼的行动方向
        SetRandomMoveDirectionAndMoveSpeed();

        // 记录鱼两秒内碰撞鲨鱼的次数
        if (countdown <= 0)
        {
            triggerSharkCount++;
            // 2s计时结束释放血液
            ObjectPoolManager.Release(blood, transform.position);
            countdown = 2;
        }
        // 当两秒内超时两次隐藏鱼
        if (triggerSharkCount >= 2)
        {
            gameObject.SetActive(false);
        }
    }

	// 重写鱼被鱼叉击中的逻辑
    protected override void TriggerHarpoon()
    {
        base.TriggerHarpoon();
        ObjectPoolManager.Release(blood, transform.position);
    }
}
