/*
 * Tuna that can escape the hook only while it has been harpooned fewer than three times. It
 * broadcasts fightWithTuna on harpoon contacts and bleeds when harpooned. Landing it sets
 * GameManager.getTuna and adds three times the big-fish willpower bonus but no catch weight.
 */
using UnityEngine;

public class FishController_Tuna : FishController
{

    [SerializeField]
    private VoidEventChannel fightWithTuna;
    [SerializeField]
    private float smoothSpeed = 1f; // 缓动速度
    // 下雨时金枪鱼游动速度
    [SerializeField]
    private float rainMoveSpeed = 5f;
    private bool playSFX;
    // 被鱼叉击中时释放的血液
    [SerializeField]
    private GameObject blood;

    protected override void Update()
    {

        base.Update();


        // base.Update has already run FishHook, which sets timeScale to 10 while caught. In rain
        // the first animation is then brought down to rainMoveSpeed.
        if (!MonoSingleton<GameManager>.GetInstance().isSunnyDay && skeletonAnimation[0].timeScale >= 10f)
        {
            skeletonAnimation[0].timeScale = rainMoveSpeed;
        }


    }

    protected override void OnTriggerEnter2D(Collider2D collision)
    {
        // 金枪鱼被击中事件
        base.OnTriggerEnter2D(collision);
        // This broadcast does not check isHit, so it fires on every harpoon contact.
        if (collision.tag == "Harpoon")
        {
            // 金枪鱼被鱼叉打中时事件
            fightWithTuna.Broadcast();
        }
    }

    protected override void IsHookFish()
    {
        base.IsHookFish();

        FishHook_Tuna();
    }




    protected override void HookRock()
    {
        base.HookRock();
        MonoSingleton<GameManager>.GetInstance().getTuna = true;
        MonoSingleton<GameManager>.GetInstance().playerController.CurrentWillPowerValue +=
        MonoSingleton<GameManager>.GetInstance().playerController.increaseWillPowerValue_BigFish * 3f;
        gameObject.SetActive(false);
    }

    private void FishHook_Tuna()
    {
        if (hitCount < 3)
        {
            currentBreakFreeTime -= Time.deltaTime;
        }

        // After three harpoon hits the timer stops and the tuna can no longer break free.
        if (hitCount < 3 && currentBreakFreeTime <= 0)
        {
            isBreakFree = true;
            isHit = false;
            isHook = false;
        }

        if (!isBreakFree)
        {
            // The tuna follows 1.5 below the hook only while isDeaprture is set; otherwise it
            // stays where it was caught.
            if (MonoSingleton<GameManager>.GetInstance().isDeaprture)
            {
                Vector2 position = new Vector2(hookPosition.position.x, hookPosition.position.y - 1.5f);
                transform.position = position;
            }
            // 向上提
            if (hookController.isLoweraHook)
            {
                hookController.recoverSpeed = 1;
            }
            else if (!hookController.isLoweraHook)
            {
                hookController.recoverSpeed = 2.5f;
                // playSFX limits the struggle sound to once per hooking; it is cleared when the
                // tuna escapes.
                if (!playSFX)
                {
                    PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("金枪鱼挣扎");
                    playSFX = true;
                }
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
            playSFX = false;
        }
    }

    protected override void TriggerHarpoon()
    {
        base.TriggerHarpoon();
        ObjectPoolManager.Release(blood, transform.position);

    }
}
