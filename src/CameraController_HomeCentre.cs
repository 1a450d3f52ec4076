/*
 * When the home-centre manager's isSail flag is set, the camera zooms in by shrinking its
 * orthographic size from 5 at a third of speed per second while moving toward the sail point.
 * Start hides the main panel.
 */
using UnityEngine;

public class CameraController_HomeCentre : MonoBehaviour
{
    [SerializeField]private Vector3 sail = new Vector3(12.0f,3.5f,0);
    [SerializeField]private Camera cameradata;
    [SerializeField]private float speed;
    private float size;
    void Start()
    {
        size = 5;
        SingletonBase<UIManager>.GetInstance().HidePanel("MainPanel");
    }

    void Update()
    {
        if(MonoSingleton<GameScene_HomeCentreManager>.GetInstance().isSail)
        {
            size -=Time.deltaTime *speed /3;
            cameradata.orthographicSize = size;
            transform.position = Vector3.MoveTowards(transform.position,sail,speed * Time.deltaTime);
        }
    }
}
