/*
 * Base swimming and catching behaviour shared by the fish types. Each frame the fish swims on a
 * random course, is kept inside the play area and, once caught, runs the hook logic. Trigger
 * contacts tagged Hook, Harpoon and SharkZ set the hooked and hit state, which subclasses use
 * through the four empty virtual methods. The hook's HookController is shared state: the fish
 * writes its isFishHook flag and hookState. Direction, speed, facing and tilt are set together
 * whenever a new course is chosen.
 */
using UnityEngine;
using Spine.Unity;

public class FishController : MonoBehaviour
{
    // 最小最大移动速度
    [SerializeField]
    [Header("最小最大移动速度")]
    private Vector2 randomMoveSpeed;
    // 当前移动速度
    private float currentMoveSpeed;
    // 移动方向
    public Vector3 moveDirection;
    // 两边边界
    private float minX = -10f;
    // 两边边界
    private float maxX = 10f;
    protected Transform boatPosition;
    [SerializeField]
    [Header("切换游行速度的时间")]
    private float changeTimePoint;
    private float currentChangeTime;
    // 是不是被鱼钩勾住鱼了
    protected bool isFishHook;
    // 鱼钩在的位置
    protected Transform hookPosition;
    // 鱼钩的脚本
    protected HookController hookController;
    // 鱼被鱼叉刺了几次
    protected int hitCount;
    // 判断鱼被鱼叉刺到，如果多次被刺次数叠加，会出现很多错误
    protected bool isHit;
    // 判断鱼钩着~如果不去判断，中途让鱼叉击中，鱼钩勾到鱼时是，会出现鱼钩不下放鱼的bug
    protected bool isHook;
    // 鱼钩与鱼碰撞的次数
    protected int fishHookCount;
    // 鱼挣脱的时间进行比较的标记
    protected bool isBreakFree;
    [SerializeField]
    [Header("挣脱鱼钩的时间")]
    private float breakFreeTime;
    protected float currentBreakFreeTime;
    // 0.1小幅度转身
    // 0.8大幅度转身
    [SerializeField]
    // 转向度数
    private float _targetAngle = 20;
    // 转向的速度
    [SerializeField]
    private float rotationspeed = 10;
    // 随机转向的x方向
    private float randomX;
    // 随机转向的y方向
    private float randomY;
    // 不限制鱼的种类，鱼一共有四种
    [SerializeField]
    protected SkeletonAnimation[] skeletonAnimation;

    /// <summary>
    /// OnEnable runs on every activation, so a reused fish starts with cleared counters and flags,
    /// a full escape timer and a fresh course.
    /// </summary>
    protected virtual void OnEnable()
    {



        isFishHook = false;
        hitCount = 0;
        isHit = false;
        isHook = false;
        fishHookCount = 0;
        currentBreakFreeTime = breakFreeTime;
        SetRandomMoveDirectionAndMoveSpeed();
        for (int i = 0; i < skeletonAnimation.Length; i++)
        {
            skeletonAnimation[i].timeScale = 1;
        }

    }
    void Start()
    {
    }

    /// <summary>
    /// Order matters. Swim moves at the current speed, then ActivityBoundary corrects the
    /// direction, then FishHook zeroes the speed while caught so the following Swim calls leave the
    /// fish in place.
    /// </summary>
    protected virtual void Update()
    {
        Swim();
        ActivityBoundary();
        FishHook();
    }

    protected virtual void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Hook")
        {
            hookController = collision.GetComponent<HookController>();
            // A hook counts only while attacking and not already holding a fish, so one hook
            // carries one fish. fishHookCount rises once per hooking because isHook stays set
            // until the fish escapes.
            if (!hookController.isFishHook && hookController.isAttack)
            {
                isFishHook = true;
                isBreakFree = false;
                if (!isHook)
                {
                    fishHookCount++;
                    isHook = true;
                }
                if (collision.tag == "Harpoon")
                {
                    hitCount++;
                }
                currentBreakFreeTime = breakFreeTime;
            }
        }

        // isHit stops repeat counting while the harpoon touches again; subclasses clear it when
        // the fish breaks free. A free fish also darts off on a new course.
        if (collision.tag == "Harpoon" && !isHit)
        {

                hitCount++;
                isHit = true;

                if (!isFishHook)
                {
                    SetRandomMoveDirectionAndMoveSpeed();
                }


            TriggerHarpoon();
        }

        if (collision.tag == "SharkZ")
        {
            TriggerSharkLogic();
        }
    }

    // 鱼的移动方法
    private void Swim()
    {
        // 随机移动
        
        currentChangeTime += Time.deltaTime;
        // Every changeTimePoint seconds a new course is drawn, and the timer restarts at 0 so the
        // period stays constant.
        if (currentChangeTime >= changeTimePoint)
        {
            SetRandomMoveDirectionAndMoveSpeed();
            currentChangeTime = 0;
        }
        transform.Translate(moveDirection * currentMoveSpeed * Time.deltaTime);
    }


    // 将鱼的走向随机分配
    protected void SetRandomMoveDirectionAndMoveSpeed()
    {
        
            // randomX is rerolled outside -10..10, and while it is still 0 (never drawn); inside
            // the band the fish keeps its last x direction and only y changes.
            if(randomX == 0 || transform.position.x > maxX || transform.position.x < minX){
                randomX = Random.Range(-1f, 1f);
            }
            randomY = Random.Range(-1f, 1f);
            // Normalizing makes speed independent of direction: (0.6, 0.8) and (0.3, 0.4) give the
            // same unit vector.
            moveDirection = new Vector3(randomX, randomY, 0).normalized;
            if(MonoSingleton<GameManager>.GetInstance().isSunnyDay){
                currentMoveSpeed = Random.Range(randomMoveSpeed.x, randomMoveSpeed.y);
            }
            else if(!MonoSingleton<GameManager>.GetInstance().isSunnyDay){
                // In rain both ends of the range double, so a range of (1, 3) becomes (2, 6).
                currentMoveSpeed = Random.Range(randomMoveSpeed.x*2, randomMoveSpeed.y*2);
            }
            for (int i = 0; i < skeletonAnimation.Length; i++)
            {
                // Animation playback follows swim speed, so a fish drawn at speed 2 animates at
                // double rate.
                skeletonAnimation[i].timeScale = Mathf.Abs(currentMoveSpeed);
            }
            FishFlip();
    }

    // 鱼与两侧边界接触的时候更改方向，鱼不会上浮到海面
    private void ActivityBoundary()
    {
        // The ±15 turn limit is wider than the ±10 reroll band. Past it the fish is turned back
        // toward the middle, every frame until it is inside again.
        if (transform.position.x >= 15 || transform.position.x <= -15)
        {
            // Only the sign of x changes. A fish at x 16 gets a negative x component and keeps its
            // y, and this repeats each frame until it is back inside.
            SetMoveDirection(transform.position.x > 0 ? -Mathf.Abs(moveDirection.x) : Mathf.Abs(moveDirection.x), moveDirection.y);
        }
        if (transform.position.y <= -6)
        {
            randomY = 1;
            SetMoveDirection(moveDirection.x, randomY);
        }
        // The boat is looked up by tag every frame. The fish is turned down once it is within 1
        // unit below the boat, so fish stay under it, while y -6 is the floor.
        boatPosition = GameObject.FindWithTag("Boat").transform;
        // 取到小船的位置
        if (transform.position.y >= boatPosition.position.y - 1)
        {
            randomY = -1;
            SetMoveDirection(moveDirection.x, randomY);
        }
    }
    // 设置鱼的随机方向
    private void SetMoveDirection(float moveX, float moveY)
    {
        moveDirection = new Vector3(moveX, moveY, 0).normalized;
        FishFlip();
    }
    // 判断鱼是不是被鱼钩勾住
    protected virtual void FishHook()
    {
        if (isFishHook)
        {
            currentMoveSpeed = 0;
            // 当没有被勾状态的时候重置hook的状态为recover状态
            if (!hookController.isFishHook)
            {
                hookController.hookState = HookState.Recover;
            }
            hookPosition = GameObject.FindWithTag("Hook").transform;
            hookController.isFishHook = true;
            IsHookFish();
            // 鱼钩等待收鱼时，把鱼收进鱼仓
            if(hookController.hookState == HookState.WaitCollectFish){
                HookRock();
            }
        }

    }
    // 鱼移动时，头统一朝向鱼移动的方向
    private void FishFlip()
    {
        // Mirroring by x scale makes the sprite face its heading. With x exactly 0 the last facing
        // is kept.
        if (moveDirection.x > 0)
        {
            transform.localScale = new Vector3(1, 1, 1);
            FishRotation(1);
        }
        else if (moveDirection.x < 0)
        {
            transform.localScale = new Vector3(-1, 1, 1);
            FishRotation(-1);
        }
    }

    // 通过不同的等转向规则
    private void FishRotation(float n)
    {
        float targetRotation = 0;
        // The fish tilts up when y is above 0.1, down when y is below -0.1, and stays level
        // otherwise. The sign is flipped for a mirrored fish so the head tilts the same way on
        // both sides.
        if (moveDirection.y > 0.1 || moveDirection.y >= 0.8)
        {
            targetRotation = _targetAngle * n;
        }
        else if (moveDirection.y < -0.1f || moveDirection.y <= -0.8f)
        {
            targetRotation = -_targetAngle * n;
        }
        else
        {
            targetRotation = 0;
        }
        // 限制转向的最大角度
        float clampedRotation = Mathf.Clamp(targetRotation, -_targetAngle, _targetAngle);
        // 计算鱼最终的朝向
        Quaternion targetQuaternion = Quaternion.Euler(0, 0, clampedRotation);
        // 小幅度转向
        transform.rotation = Quaternion.Lerp(transform.rotation, targetQuaternion, Time.deltaTime * currentMoveSpeed * rotationspeed);
    }

	// 重写鱼钩上鱼的逻辑
	virtual protected void IsHookFish(){}
    // 重写鱼收集到鱼仓的逻辑
    virtual protected void HookRock() { }
    // 重写鱼碰撞到鲨鱼生成器的逻辑
    virtual protected void TriggerSharkLogic() { }
    // 重写鱼被鱼叉刺中的逻辑
    virtual protected void TriggerHarpoon() { }
}
