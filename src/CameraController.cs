/*
 * Moves the camera each frame from two GameManager flags, sunny day and landed on the island, and
 * swaps the cloud and rain objects to match. On land the camera slides at 2 units per second
 * toward x 0 at targetPosition.y. At sea on a sunny day it slides toward the origin, and at sea in
 * rain it eases toward target, offsetY below it. The camera's own z is kept in every case.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    // 海上时相机位置的目标位置
    [SerializeField]
    private Vector3 targetPosition = new Vector3(0f, 7f, 0f);

    // 相机跟随的控制速度
    public float positionLerpSpeed = 5f;

    // 相机和小船之间的偏移量
    [SerializeField]
    private float offsetY = 2f;

    [SerializeField] private GameObject darkCloud;
    [SerializeField] private GameObject whiteCloud;
    // 海上时相机锁定的目标位置
    public Transform target;
    [SerializeField] private GameObject rainVFX;
    private void Start()
    {


    }

    void Update()
    {
        if(MonoSingleton<GameManager>.GetInstance().isSunnyDay){
            darkCloud.SetActive(false);
            whiteCloud.SetActive(true);
            if(MonoSingleton<GameManager>.GetInstance().isLandIsland){


                Vector3 desiredPosition = new Vector3(0, targetPosition.y, transform.position.z);
                transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 2 * Time.deltaTime);
            }
            else{

                Vector3 desiredPosition = new Vector3(0, 0, transform.position.z);
                transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 2 * Time.deltaTime);
            }


        }
        else if(!MonoSingleton<GameManager>.GetInstance().isSunnyDay){
            darkCloud.SetActive(true);
            whiteCloud.SetActive(false);
            if(MonoSingleton<GameManager>.GetInstance().isLandIsland){
                Vector3 desiredPosition = new Vector3(0, targetPosition.y, transform.position.z);
                transform.position = Vector3.MoveTowards(transform.position, desiredPosition, 2 * Time.deltaTime);
                rainVFX.SetActive(false);
            }
            else{

                // Lerp with factor deltaTime × positionLerpSpeed closes a share of the gap each
                // frame. At 60 fps and speed 5 that is about 8% of the remaining distance, so the
                // camera trails the boat smoothly.
                Vector3 desiredPosition = new Vector3(target.position.x, target.position.y - offsetY, transform.position.z);
                transform.position = Vector3.Lerp(transform.position,desiredPosition,Time.deltaTime * positionLerpSpeed);
                rainVFX.SetActive(true);
            }
        }
    }
}
