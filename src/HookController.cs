using UnityEngine;

/// <summary>
/// 鱼钩：点击后下放到最大深度再收回；勾到鱼时收回后等鱼进鱼仓
/// </summary>
public class HookController : MonoBehaviour
{
    public HookState hookState;
    public bool isFishHook;
    public bool isAttack;
    public bool isLoweraHook;
    public float recoverSpeed;
    public float initialRecoverSpeed = 5;

    [SerializeField] private float attackSpeed = 5;
    // 鱼钩下放的最大深度
    [SerializeField] private float maxDepth = 8;

    private Vector3 restPosition;

    void Start()
    {
        restPosition = transform.localPosition;
        recoverSpeed = initialRecoverSpeed;
    }

    void Update()
    {
        if (hookState == HookState.None)
        {
            isAttack = false;
            isLoweraHook = false;
            // On mobile GamePanel's Hook_Button starts the attack; a click over the eat button
            // does not.
            if (!Application.isMobilePlatform && Input.GetMouseButtonDown(0) && !MonoSingleton<GameManager>.GetInstance().isEatFish)
            {
                hookState = HookState.Attack;
            }
        }
        else if (hookState == HookState.Attack)
        {
            isAttack = true;
            isLoweraHook = true;
            Vector3 bottom = new Vector3(restPosition.x, restPosition.y - maxDepth, restPosition.z);
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, bottom, attackSpeed * Time.deltaTime);
            if (transform.localPosition == bottom)
            {
                hookState = HookState.Recover;
            }
        }
        else if (hookState == HookState.Recover)
        {
            isAttack = false;
            isLoweraHook = false;
            transform.localPosition = Vector3.MoveTowards(transform.localPosition, restPosition, recoverSpeed * Time.deltaTime);
            if (transform.localPosition == restPosition)
            {
                hookState = isFishHook ? HookState.WaitCollectFish : HookState.None;
            }
        }
        else if (hookState == HookState.WaitCollectFish)
        {
            // Entered last frame: the hooked fish has had its Update in this state whatever the
            // update order, so the catch is over.
            isFishHook = false;
            recoverSpeed = initialRecoverSpeed;
            hookState = HookState.None;
        }
    }
}
