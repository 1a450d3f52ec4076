/*
 * Fish that is held on the hook only until breakFreeTime runs out, then releases ink, breaks free
 * and dashes sideways until it passes x ±11 and is deactivated. The hundred-count checks keep the
 * escape timer running for fewer than 100 hits and hookings. HookRock only calls the empty base.
 */
using UnityEngine;

public class FishController_Wuzei : FishController
{
    [SerializeField]
    private GameObject ink;

    // 墨贼挣脱鱼钩后游出的标记
    private bool isHookHit;
    // 墨贼跳出鱼钩游出时的速度
    private Vector3 movespeed_Hit = new Vector3(10, 0, 0);
    [SerializeField]
    private float speed;
    protected override void OnEnable()
    {
        base.OnEnable();
        isHookHit = false;
    }

    protected override void Update()
    {
        base.Update();
        if (MonoSingleton<GameManager>.GetInstance().isInIsland && !isFishHook)
        {
            gameObject.SetActive(false);
        }
        // The dash adds to normal swimming, which resumes at the speed drawn at escape. Its side
        // follows the sign of moveDirection.x, which the reroll keeps while inside x ±10.
        if (isHookHit)
        {
            // 墨贼游出的时候，需要根据之前的方向，走出那个方向
            if (moveDirection.x > 0)
            {
                movespeed_Hit = new Vector3(speed, 0, 0);
                transform.Translate(movespeed_Hit * Time.deltaTime);
            }
            else if (moveDirection.x < 0)
            {
                movespeed_Hit = new Vector3(-speed, 0, 0);
                transform.Translate(movespeed_Hit * Time.deltaTime);
            }

            if (transform.position.x >= 11 || transform.position.x <= -11)
            {
                gameObject.SetActive(false);
            }
        }

    }

    protected override void IsHookFish()
    {
        base.IsHookFish();

        FishHook_Wuzei();
    }

    protected override void HookRock()
    {
        base.HookRock();

    }

    // 墨贼上钩时，先固定在鱼钩下，挣脱时间结束后释放墨汁，墨贼脱离鱼钩。
    private void FishHook_Wuzei()
    {
        if (hitCount >= 100)
        {
            isBreakFree = false;
        }
        if (fishHookCount < 100)
        {
            if (hitCount >= 100)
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
            isHit = false;
            isHook = false;
        }
        if (!isBreakFree)
        {
            // While held the squid is not moved to the hook. Its speed is 0, so it stays where
            // caught, and the reel keeps its normal speed.
            hookController.recoverSpeed = hookController.initialRecoverSpeed;
            for (int i = 0; i < skeletonAnimation.Length; i++)
            {
                skeletonAnimation[i].timeScale = 10f;
            }

        }
        else
        {
            SetRandomMoveDirectionAndMoveSpeed();
            hookController.recoverSpeed = hookController.initialRecoverSpeed;
            // Ink is released at the escape point before isHookHit starts the dash.
            ObjectPoolManager.Release(ink, transform.position);
            isFishHook = false;
            isHookHit = true;

        }
    }
}
