/*
 * Controls one pooled shark that is animated by a Spine skeleton. Each frame, unless the shark is
 * dead, a timer may pick a new action. The shark then swims on a random heading, lunges at the
 * boat, or lunges at the hook when a fish is on it. It is kept inside its area and flipped and
 * tilted to match its heading. Harpoon hits send it diving, and after maxBeingHitCount hits Die
 * sinks it and turns it off. OnEnable resets the per-life state so that a reused shark starts
 * fresh.
 */
using Spine.Unity;
using System.Collections;
using UnityEngine;
public class SharkController : MonoBehaviour
{
    [SerializeField] private SharkActionType actionType;

    private Transform boatPosition;
    private float minX = -10;
    private float maxX = 10;
    [SerializeField] private float attackSpeed;

    private float currentMoveSpeed;
    [SerializeField] private float maxMoveSpeed;
    [SerializeField] private float minMoveSpeed;
    [SerializeField] private float changeTimePoint;
    /// <summary>
    /// Seconds since the swim heading was last re-rolled; compared with changeTimePoint.
    /// </summary>
    private float currentChangeTime;
    private Vector3 moveDirection;
    [SerializeField] private float changeActionTime;
    /// <summary>
    /// Countdown to the next action roll, refilled with changeActionTime.
    /// </summary>
    private float currentActionTime;
    [SerializeField] private GameObject sharkWeapom;

    private HookController hookController;
    private Transform hookPosition;

    [SerializeField] private int maxBeingHitCount;
    private bool beingHit;
    private float beingHitTime;
    private int beingHitCount;

    private float randomX;
    private float randomY;

    [SerializeField]GameObject blood;
    [SerializeField] string attack_Ready;
    [SerializeField] string attack_End;
    [SerializeField] SkeletonAnimation skeletonAnimation;
    /// <summary>
    /// True during an attack; it stops FishFlip from overriding the attack's facing, and swim
    /// clears it.
    /// </summary>
    private bool isAttack;
    /// <summary>
    /// Makes the weapon object spawn only once per approach.
    /// </summary>
    private bool isSpawnWeapon;
    /// <summary>
    /// Once this is set, only Die runs each frame, so the shark stops acting and sinks.
    /// </summary>
    private bool isDie;
    [SerializeField] GameObject dieBool;

    private float initialRotationspeed;
    /// <summary>
    /// Multiplied by 10 while attacking so the tilt turns faster; FishFlip restores the base value.
    /// </summary>
    [SerializeField] private float rotationspeed = 10;
    [SerializeField] private float _targetAngle = 20;
    // The base rotation speed is taken once, as an attack multiplies rotationspeed.
    void Awake()
    {
        initialRotationspeed = rotationspeed;
    }

    void OnEnable()
    {
        SetRandomMoveDirectionAndMoveSpeed();
        currentActionTime = changeActionTime;
        beingHit=false;
        beingHitCount=0;
        isDie = false;
        dieBool.SetActive(false);
        skeletonAnimation.timeScale = 1;
        // A dead shark has a y scale of -1; restoring 1 turns a reused shark upright.
        transform.localScale = new Vector3(transform.localScale.x, 1, 1);
    }   

    void Update()
    {
        if (!isDie)
        {
            SharkRandomAction();

            if(actionType == SharkActionType.Swim)
            {
                swim();
            }
            else if(actionType == SharkActionType.Attack_Boat)
            {
                Attack_Boat();
            }
            else if(actionType == SharkActionType.Attack_Fish)
            {
                Attack_Fish();
            }

            ActivityBoundary();
            FishFlip();
        }

        // Die runs every frame, including after death, because it moves the sinking body.
        Die();

        // Sharks turn themselves off once the boat is in the island.
        if(MonoSingleton<GameManager>.GetInstance().isInIsland) gameObject.SetActive(false);
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag =="Harpoon" && !beingHit)
        {
            // A hit cancels any attack and sends the shark diving on a new heading. Blood is taken
            // from the pool at the shark's position.
            SetSharkAttackEndMove();
            actionType = SharkActionType.Swim;
            beingHitCount++;
            ObjectPoolManager.Release(blood,transform.position);
            PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("鲨鱼被击中");
        }
    }

    private void swim()
    {
        isAttack = false;
        skeletonAnimation.AnimationName = "swim";
        currentChangeTime+=Time.deltaTime;

        // A new heading and speed are rolled every changeTimePoint seconds.
        if(currentChangeTime >=changeTimePoint)
        {
            SetRandomMoveDirectionAndMoveSpeed();
            currentChangeTime = 0;
        }
        // Translate works in the shark's own frame by default, so the tilt from FishRotation also
        // turns its path a little.
        transform.Translate(moveDirection*currentMoveSpeed*Time.deltaTime);
    }


    /// <summary>
    /// The direction is only re-rolled while the shark is outside x -10..10, or before it was ever
    /// drawn; inside that band randomX/randomY keep their previous values, so the shark keeps its
    /// heading with a new speed.
    /// </summary>
    void SetRandomMoveDirectionAndMoveSpeed()
    {
        if(randomX == 0 || transform.position.x > maxX|| transform.position.x< minX)
        {
          randomX = Random.Range(-1.0f,1.0f);
          randomY = Random.Range(-1.0f,1.0f);
        }
        moveDirection = new Vector3(randomX, randomY, 0).normalized;
        currentMoveSpeed = Random.Range(minMoveSpeed,maxMoveSpeed);
    }
    void SetSharkAttackEndMove()
    {
        randomX = Random.Range(-1.0f,1.0f);
        // The y range of -1 to 0 makes the shark head downward after an attack or a hit.
        randomY = Random.Range(-1.0f,0);
        moveDirection = new Vector3(randomX, randomY, 0).normalized;
        currentMoveSpeed = Random.Range(minMoveSpeed,maxMoveSpeed);
    }

    /// <summary>
    /// Order matters: side and bottom bounces back toward the inside first, then the boat ceiling
    /// forces y to -1, and finally anything past x ±20 or y ±10 is recycled to the pool.
    /// </summary>
    private void ActivityBoundary()
    {
        if(transform.position.x >= 15 || transform.position.x <=-15)
        {
          // At x 16 with moveDirection.x 0.6, x becomes -0.6, which turns the shark back toward
          // the middle. At x -16, the absolute value points it right.
          SetMoveDirection(transform.position.x > 0 ? -Mathf.Abs(moveDirection.x) : Mathf.Abs(moveDirection.x), moveDirection.y);
        }

        if(transform.position.y <= -6)
        {
            // Below y -6 the y component is made positive so the shark swims back up.
            SetMoveDirection(moveDirection.x, Mathf.Abs(moveDirection.y));
        }

        boatPosition = GameObject.FindWithTag("Boat").transform;

        if(transform.position.y >= boatPosition.position.y-1)
        {
            // Within one unit below the boat the shark is pushed down; the vector (x, -1) is
            // normalized.
            SetMoveDirection(moveDirection.x, -1);
        }

        if(transform.position.x >= 20  ||
           transform.position.x <=-20 ||
           transform.position.y >= 10 ||
           transform.position.y <= -10)
        {
            gameObject.SetActive(false);
        }
    }
    void SetMoveDirection(float moveX, float moveY)
    {
        moveDirection = new Vector3(moveX, moveY, 0).normalized;
    }

    void Attack_Boat()
    {
        skeletonAnimation.AnimationName = attack_Ready;
        isAttack = true;
        boatPosition = GameObject.FindWithTag("Boat").transform;
        // Moves straight toward the boat at attackSpeed. moveDirection is not updated here, so the
        // tilt follows the last swim heading.
        transform.position = Vector3.MoveTowards(transform.position, boatPosition.position, attackSpeed*Time.deltaTime);

        // Right of x 0 the shark faces left, and left of it the shark faces right; at exactly 0
        // the facing is left unchanged.
        if(transform.position.x >0)
        {
            rotationspeed = initialRotationspeed*10;
            transform.localScale = new Vector3(-1, 1, 1);

            FishRotation(1);
        }
        else if(transform.position.x <0)
        {
            rotationspeed = initialRotationspeed*10;
            transform.localScale = new Vector3(1, 1, 1);
            FishRotation(-1);
        }

        float distance = Vector3.Distance(transform.position,boatPosition.position);
        // Within 0.3 units the weapon is spawned one unit below the shark, once per approach.
        if(distance <=0.3f && !isSpawnWeapon)
        {
            Vector2 bloodPoint = new Vector2(transform.position.x,transform.position.y-1);
            ObjectPoolManager.Release(sharkWeapom,bloodPoint);
            isSpawnWeapon = true;
        }
        // Within 0.1 units the attack ends: the shark turns away downward and goes back to
        // swimming.
        if(distance <=0.1f)
        {
            SetSharkAttackEndMove();
            skeletonAnimation.AnimationName = attack_End;
            actionType = SharkActionType.Swim;
            isSpawnWeapon = false;
            PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("鲨鱼吃");
        }
    }


    void Attack_Fish()
    {
        hookController = GameObject.FindWithTag("Hook").GetComponent<HookController>();
        isAttack = true;
        hookPosition = hookController.transform;
        if(!hookController.isFishHook)
        {
            // With nothing hooked, the fish attack turns into a boat attack.
            SetRandomMoveDirectionAndMoveSpeed();
            actionType = SharkActionType.Attack_Boat;
            return;
        }
        else if(hookController.isFishHook)
        {
            skeletonAnimation.AnimationName = attack_Ready;
            transform.position = Vector3.MoveTowards(transform.position, hookPosition.position, attackSpeed*Time.deltaTime);
            // Facing uses boatPosition (the hook hangs at the boat's x), which is only assigned in
            // Attack_Boat or ActivityBoundary; the bite and the attack's end follow the hook.
            if(transform.position.x >boatPosition.position.x)
            {
                rotationspeed = initialRotationspeed*10;
                transform.localScale = new Vector3(-1, 1, 1);
                FishRotation(1);
            }
            else if(transform.position.x <boatPosition.position.x)
            {
                rotationspeed = initialRotationspeed*10;
                transform.localScale = new Vector3(1, 1, 1);
                FishRotation(-1);
            }
            // The same 0.3 and 0.1 thresholds apply as for the boat, measured to the hook.
            float distance = Vector3.Distance(transform.position,hookPosition.position);
            if(distance <=0.3f && !isSpawnWeapon)
            {
                Vector2 bloodPoint = new Vector2(transform.position.x,transform.position.y-1);
                ObjectPoolManager.Release(sharkWeapom,bloodPoint);
                isSpawnWeapon=true;
            }

            if(distance <=0.1f)
            {
                SetSharkAttackEndMove();
                skeletonAnimation.AnimationName = attack_End;
                actionType = SharkActionType.Swim;
                PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("鲨鱼吃");
                isSpawnWeapon=false;
            }
        }
    }

    void SharkRandomAction()
    {
        currentActionTime -=Time.deltaTime;
        if(currentActionTime <=0)
        {
            // Every changeActionTime seconds an integer from 0 to 9 is rolled.
            int random = Random.Range(0,10);
            // Rolls of 0 to 3 swim, except that 2 or 3 attacks the boat once the tuna is caught.
            if(random < 4)
            {
                actionType = SharkActionType.Swim;
                if(MonoSingleton<GameManager>.GetInstance().getTuna &&random >=2)
                {
                    actionType = SharkActionType.Attack_Boat;
                }
            }
            else if(transform.localScale.x <=0 && transform.position.x > 0)
            {
                // Only a shark facing left on the right half can attack: 4 to 6 targets the boat
                // and 7 to 9 the fish. For example, a roll of 8 at x 3 with scale -1 gives
                // Attack_Fish. Anywhere else, a roll of 4 to 9 just swims.
                if(random >= 4 && random<=6)
                {
                    actionType = SharkActionType.Attack_Boat;
                }

                if(random > 6)
                {
                    actionType = SharkActionType.Attack_Fish;
                }
            }
            else 
            {
                actionType = SharkActionType.Swim;
            }
            currentActionTime = changeActionTime;
        }
    }

    void Die()
    {
        // After maxBeingHitCount hits the shark plays a slowed swim upside down and drifts down by
        // 0.05 units each frame. It drifts left when departing and right when returning, until y
        // drops below -2 and it is turned off.
        if(beingHitCount >=maxBeingHitCount)
        {
            skeletonAnimation.AnimationName = "swim";
            skeletonAnimation.timeScale = 0.2f;
            isDie = true;
            dieBool.SetActive(true);
            transform.localScale = new Vector3(transform.localScale.x, -1, 1);
            if(MonoSingleton<GameManager>.GetInstance().isDeaprture)
            {
                transform.Translate(-0.05f,-0.05f,0);

            }
            else if(!MonoSingleton<GameManager>.GetInstance().isDeaprture)
            {
                transform.Translate(0.05f,-0.05f,0);
            }

            if(transform.position.y <-2)
            {
                gameObject.SetActive(false);
            }
        }

        if(beingHit)
        {
            beingHitTime += Time.deltaTime;
            if(beingHitTime >=1)
            {
                beingHit = false;
                beingHitTime = 0f;
            }
        }
    }

    void FishFlip()
    {
        // Outside attacks the shark faces its heading and tilts at the base rotation speed; for
        // example, moveDirection.x -0.3 gives an x scale of -1.
        if(!isAttack)
        {
            rotationspeed = initialRotationspeed;
            if(moveDirection.x > 0)
            {
                transform.localScale = new Vector3(1,1,1);
                FishRotation(1);
            }
            else if(moveDirection.x < 0)
            {                
                transform.localScale = new Vector3(-1,1,1);
                FishRotation(-1);         
            }
        }
    }

    private void FishRotation(float n)
    {
        // n gives the facing sign. A heading y above 0.1 tilts by _targetAngle × n, below -0.1 by
        // the opposite angle, and otherwise the shark stays level. With _targetAngle 20, n -1 and
        // y 0.5, the target is -20 degrees.
        float targetAngle = 0;
        if(moveDirection.y >0.1 || moveDirection.y >= 0.8)
        {
            targetAngle = _targetAngle*n;

        }
        else if(moveDirection.y <-0.1f || moveDirection.y <= -0.8)
        {
            targetAngle = -_targetAngle*n;

        }
        else
        {
            targetAngle = 0;
        }

        float angle = Mathf.Clamp(targetAngle, -_targetAngle, _targetAngle);
        // The tilt eases toward the target by a fraction of deltaTime × currentMoveSpeed ×
        // rotationspeed per frame, so faster sharks turn faster.
        Quaternion targetRotation = Quaternion.Euler(0, 0, angle);

        // 使用 Quaternion.Slerp 或 Quaternion.Lerp 计算平滑的角度偏移
        transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, Time.deltaTime*currentMoveSpeed*rotationspeed);
    }

    IEnumerator DelayObjectActivate(float time)
    {
        yield return new WaitForSeconds(time);
        gameObject.SetActive(false);
    }

}
