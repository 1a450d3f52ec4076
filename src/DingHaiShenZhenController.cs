/*
 * Waits time seconds, then swings the object left and right without end at speed units per second,
 * turning back when its world x reaches +moveDiscent or -moveDiscent.
 */
using UnityEngine;

public class DingHaiShenZhenController : MonoBehaviour
{
    public float speed = 0.5f;
    private bool movingRight=true;
    [SerializeField]

    private float moveDiscent = 0.5f;
    [SerializeField]
    private float time=1;
    // Update is called once per frame
    void Update()
    {
        if(time > 0){
            time -= Time.deltaTime;
        }
        else if(time <= 0){
            Move();
        }
        
    }

    /// <summary>
    /// The bounds are checked on world x after each step, so with default values the object sways
    /// between about -0.5 and 0.5.
    /// </summary>
    void Move()
    {
        if (movingRight)
        {
            transform.Translate(Vector3.right * speed * Time.deltaTime);
            if(transform.position.x >= moveDiscent){
                movingRight = false;
            }
        }
        else
        {
            transform.Translate(Vector3.left * speed * Time.deltaTime);
            if(transform.position.x <= -moveDiscent){
                movingRight = true;
            }
        }
    }
}
