/*
 * Runs a thrown harpoon as a three-state cycle: Rock (idle at initialPosition), Attack (flying out
 * to a target) and Recover (flying back). On mobile a throw comes from the harpoon-end
 * controller's flags, and elsewhere from the right mouse button. The throw aims and charges hunger
 * at once, then a 0.5 s coroutine switches to Attack. Stretch and Shorten move the harpoon each
 * frame and pass on the state when they arrive, and Shorten clears the per-throw flags. Touching a
 * shark during a throw costs willpower once.
 */
using System.Collections;
using UnityEngine;

public class HarpoonController : MonoBehaviour
{
    [SerializeField] private GameObject harpoonImage;
    [SerializeField]private HookState haipoomState;
    [SerializeField]private Transform initialPosition;
    public float attackSpeed = 5;
    public float recoverSpeed = 5;
    private Vector3 stretchEndPosition;
    [SerializeField]private VoidEventChannel oldManAttack;
    [SerializeField]private GameObject[] harpoonType;
    [SerializeField]private GameObject endPositionObject;

    /// <summary>
    /// Set when a throw starts, not when the flight begins, so a second press during the 0.5 s
    /// delay is ignored. It is cleared only when the harpoon is back.
    /// </summary>
    bool isAttack =false;
    /// <summary>
    /// Limits the willpower cost to one shark contact per throw.
    /// </summary>
    bool isDecreaseWillPower = false;
    BoxCollider2D coll2D;

    void Awake() 
    {
        coll2D = GetComponent<BoxCollider2D>();
    }
    void Start()
    { 
        // Picks the harpoon look and speeds once, from the shop buff flag.
        StoreToolBuff();
    }

    void Update()
    {
        // Rock is the idle state: collider and image off until a throw. isAttack blocks a second
        // throw until the harpoon returns.
        if(haipoomState == HookState.Rock)
        {
            coll2D.enabled = false;
            harpoonImage.SetActive(false);

            if(Application.isMobilePlatform)
            {

                if(MonoSingleton<GameManager>.GetInstance().harpoonEndController.isMoveHarpoon &&
                MonoSingleton<GameManager>.GetInstance().harpoonEndController.isAttack &&!isAttack)
                {
                    StartCoroutine(DelayObjectActivate(0.5f));
                    GetTargetPosition();
                    oldManAttack.Broadcast();
                    isAttack = true;
                }
            }
            else if(Input.GetMouseButtonDown(1) && !isAttack)
            {
            StartCoroutine(DelayObjectActivate(0.5f));
            GetTargetPosition();
            oldManAttack.Broadcast();
            isAttack = true;
            }
        }
        else
        {
            if(haipoomState == HookState.Attack)
            {
                Stretch();
            }
            else if (haipoomState == HookState.Recover)
            {
                Shorten();
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // The collider stays enabled from the first Stretch until the state returns to Rock, so a
        // shark can also be touched on the way back.
        if(collision.tag =="Shark" && isAttack && !isDecreaseWillPower)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.CurrentWillPowerValue -= MonoSingleton<GameManager>.GetInstance().playerController.increaseWillPowerValue_BigFish;
            isDecreaseWillPower = true;
        }
    }

    void GetTargetPosition()
    {
        // On mobile the target is the end marker object; otherwise it is the world point under the
        // mouse.
        if(MonoSingleton<GameManager>.GetInstance().harpoonEndController.isAttack)
        {
            stretchEndPosition = endPositionObject.transform.position;
            PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("投掷渔叉");
        }
        else
        {
            stretchEndPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("投掷渔叉");
        }
        // ScreenToWorldPoint keeps the camera's depth in z. Zeroing it keeps the aim direction and
        // the flight in the 2D plane.
        stretchEndPosition.z = 0;

        transform.position = initialPosition.position;
        Vector2 attackdirection = (stretchEndPosition - transform.position).normalized;
        // Pointing transform.right along the throw turns the harpoon sprite to face its target.
        transform.right = attackdirection;

        MonoSingleton<GameManager>.GetInstance().playerController.CurrentHungerValue -= MonoSingleton<GameManager>.GetInstance().playerController.decreaseHungerValue_AttackHarpoon;
    }

    void Stretch()
    {
        coll2D.enabled = true;

        transform.position = Vector3.MoveTowards(transform.position, stretchEndPosition, attackSpeed*Time.deltaTime);
        // MoveTowards never overshoots, so the position lands exactly on the target and this test
        // ends the outward flight.
        if(transform.position == stretchEndPosition)
        {
            haipoomState = HookState.Recover;
        }
    }

    void Shorten()
    {

        Vector2 recoverDirection = (initialPosition.position - transform.position).normalized;
        // Negating the direction keeps the tip facing away from the thrower while it is pulled
        // back.
        transform.right = -recoverDirection;
        transform.position = Vector3.MoveTowards(transform.position, initialPosition.position, recoverSpeed*Time.deltaTime);
        if(transform.position == initialPosition.position)
        {
            haipoomState = HookState.Rock;
            isAttack = false;
            isDecreaseWillPower = false;
        }
    }
    void StoreToolBuff()
    {
        if(MonoSingleton<GameManager>.GetInstance().storeToolBuff[1])
        {
            harpoonType[0].SetActive(false);
            harpoonType[1].SetActive(true);

            // With the buff both flights take half the time; for example, attackSpeed 5 becomes
            // 10.
            attackSpeed*=2f;
            recoverSpeed*=2f;
        }
        else
        {
            harpoonType[0].SetActive(true);
            harpoonType[1].SetActive(false);
        }
    }

    IEnumerator DelayObjectActivate(float time)
    {
        yield return new WaitForSeconds(time);
        haipoomState = HookState.Attack;
        harpoonImage.SetActive(true);
    }
}
