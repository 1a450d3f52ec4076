/*
 * Shows the caught tuna hanging from the line and swaps its look for smaller stages as sharks eat
 * it. Each frame it picks a sprite stage from the player's TunaWight. When returning, it flips the
 * tuna and plays the homeward music. It also eases its Rigidbody2D toward the target's position
 * and z rotation. Shark contact takes weight off.
 */
using UnityEngine;
public class TunaHookController : MonoBehaviour
{
    [SerializeField] GameObject tuna_100;
    private Collider2D coll;
    private Rigidbody2D rb;
    [SerializeField] GameObject tuna_75;
    [SerializeField] GameObject tuna_50;
    [SerializeField] GameObject tuna_25;
    [SerializeField] GameObject tuna_0;
    public Transform target; // 目标物体的位置
    public float positionLerpSpeed = 5f; // 坐标插值的速度
    public float rotationLerpSpeed = 5f; // 旋转插值的速度
    public float maxRotationAngle = 45f; // 最大旋转角度
    [SerializeField]int sharkEatWight =20;
    [SerializeField] GameObject goHomeMusic;
    [SerializeField] Vector3 offserY = new Vector3(0,0,1);
    [SerializeField] GameObject blood;

    void Awake() 
    {
        coll = GetComponent<Collider2D>();
        rb = GetComponent<Rigidbody2D>();
    }

    void Start()
    {
        // The collider starts off and is turned on only once a tuna of 950 or more is shown, so
        // sharks cannot bite before then.
        coll.enabled = false;
    }
    
    void Update()
    {
        SwitchFishCloth();
        MoveAndRotation();
    }

    void SwitchFishCloth()
    {
        if(MonoSingleton<GameManager>.GetInstance().getTuna)
        {
            if(MonoSingleton<GameManager>.GetInstance().playerController.TunaWight >=950)
            {
                tuna_100.SetActive(true);
                coll.enabled = true;
            }

            // Each stage turns off the previous one, so the stages step down as the weight drops;
            // for example, 600 shows tuna_75. A weight between 750 and 950 changes nothing.
            if(MonoSingleton<GameManager>.GetInstance().playerController.TunaWight<=750 && MonoSingleton<GameManager>.GetInstance().playerController.TunaWight > 500)
            {
                tuna_100.SetActive(false);
                tuna_75.SetActive(true);

            }
            else if(MonoSingleton<GameManager>.GetInstance().playerController.TunaWight<=500 && MonoSingleton<GameManager>.GetInstance().playerController.TunaWight > 250)
            {
                tuna_75.SetActive(false);
                tuna_50.SetActive(true);

            }
            else if(MonoSingleton<GameManager>.GetInstance().playerController.TunaWight<=250 && MonoSingleton<GameManager>.GetInstance().playerController.TunaWight > 0)
            {
                tuna_50.SetActive(false);
                tuna_25.SetActive(true);
            }
            else if(MonoSingleton<GameManager>.GetInstance().playerController.TunaWight<=0)
            {
                tuna_25.SetActive(false);
                tuna_0.SetActive(true);
            }
        }
        if(!MonoSingleton<GameManager>.GetInstance().isDeaprture)
        {
            // An x scale of -1 mirrors the tuna for the way home.
            transform.localScale = new Vector3(-1,1, 1);
            goHomeMusic.SetActive(true);
        }
    }

    /// <summary>
    /// Lerp with Time.deltaTime × positionLerpSpeed closes part of the gap each frame. At 60 frames
    /// per second and speed 5, that is about 8% of the distance to the target plus offserY.
    /// </summary>
    void MoveAndRotation()
    {
        // 计算目标物体的坐标和旋转
        Vector3 targetPosition = target.position+offserY;
        // 计算插值后的坐标和旋转
        rb.MovePosition(Vector3.Lerp(transform.position,targetPosition,Time.deltaTime * positionLerpSpeed));

        // Only the target's z angle is followed.
        Quaternion targetRotation = Quaternion.Euler(0f, 0f, target.rotation.eulerAngles.z);
        rb.MoveRotation( Quaternion.Lerp(transform.rotation,targetRotation,Time.deltaTime * rotationLerpSpeed));
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(MonoSingleton<GameManager>.GetInstance().getTuna && collision.tag =="Shark")
        {
            // Each shark contact removes sharkEatWight, 20 by default, and drops blood one unit
            // below the tuna.
            MonoSingleton<GameManager>.GetInstance().playerController.TunaWight -=sharkEatWight;
            Vector2 bloodPoint = new Vector2(transform.position.x,transform.position.y-1);
            ObjectPoolManager.Release(blood,bloodPoint);
        }
    }
}
