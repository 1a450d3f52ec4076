/*
 * Drives the island scenery for a landing and for leaving it, running Enter and then Exit each
 * frame against GameManager flags. While isLandIsland is set, Enter slides the island toward x 5
 * when departing or x -5 when returning. From the first landing on it also fades the island
 * sprites in, shows the night scene and, on a departure, the old-man objects. On a return with
 * level time used up, it shows a win image and opens the win panel two seconds later. When the
 * flag clears, Exit hides those objects, moves the island off to one side and then parks it at the
 * opposite edge for the next approach.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class IslandController : MonoBehaviour
{
    [SerializeField]private float moveSpeed;
    /// <summary>
    /// Set by Enter during a landing and cleared once Exit has parked the island. Exit therefore
    /// only moves the island after a landing, when boatPosition has already been found.
    /// </summary>
    private bool isExit;
    private Transform boatPosition;
    private Vector3 exitPosition;
    [SerializeField]private float stratPosition = 20;

    [Range(0.1f, 2f)]
    public float speed = 1;//渐变速度

    public SpriteRenderer[] spriteRenderer;//图片组件

    /// <summary>
    /// Shared color written to every sprite during the fade; only its alpha changes.
    /// </summary>
    Color tmpColor;

    /// <summary>
    /// Seconds spent fading during the current landing; reset to 0 whenever the island is not
    /// landed.
    /// </summary>
    float blackTime;
    [SerializeField]private GameObject[] nightScene;
    [SerializeField]private GameObject islandSunDay;
    [SerializeField]private GameObject islandRainDay;
    [SerializeField]private GameObject oldManSunDay;
    [SerializeField]private GameObject oldManRainDay;
    [SerializeField]private GameObject oldManSun;
    [SerializeField]private GameObject oldManRain;
    [SerializeField]private GameObject moon;
    [SerializeField]private GameObject swin;
    [SerializeField]private GameObject rwin;
    /// <summary>
    /// Makes the win image and the win panel fire only once.
    /// </summary>
    private bool gameWin;
    void Awake() 
    {
        if (spriteRenderer == null)
        {
            for (int i = 0; i < spriteRenderer.Length; i++)
            {
                spriteRenderer[i] = GetComponent<SpriteRenderer>();
            }
        }
    }
    void Start()
    {
        // tmpColor ends up as the last renderer's color with alpha 1. FadeOutSprite later
        // overwrites the alpha from blackTime, so the fade starts at 0.
        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            tmpColor = spriteRenderer[i].color;
        }
        tmpColor.a = 1;
        blackTime = 0;
    }
    void Update() 
    {
        Enter();
        Exit();
    }

    void Enter()
    {
        // The weather picks which island art is active every frame, whether landed or not.
        if(MonoSingleton<GameManager>.GetInstance().isSunnyDay)
        {
            islandSunDay.SetActive(true);
            islandRainDay.SetActive(false);
        }
        else if(!MonoSingleton<GameManager>.GetInstance().isSunnyDay)
        {
            islandSunDay.SetActive(false);
            islandRainDay.SetActive(true);
        }

        if(MonoSingleton<GameManager>.GetInstance().isLandIsland)
        {
            moon.SetActive(true);
            // Looked up each frame while landed. Exit relies on it to place the island at the
            // boat's height.
            boatPosition = GameObject.FindWithTag("Boat").transform;
            if(MonoSingleton<GameManager>.GetInstance().isDeaprture)
            {
                Vector3 startPosition = new Vector3(5, 0,0);
                transform.position = Vector3.MoveTowards(transform.position,startPosition,moveSpeed*Time.deltaTime);
            }
            else if(!MonoSingleton<GameManager>.GetInstance().isDeaprture)
            {
                Vector3 startPosition = new Vector3(-5, 0,0);
                transform.position = Vector3.MoveTowards(transform.position,startPosition,moveSpeed*Time.deltaTime);
            }
            isExit = true;
            if(MonoSingleton<GameManager>.GetInstance().landIslandCount >=1)
            {
                if(MonoSingleton<GameManager>.GetInstance().isDeaprture)
                {
                    // When departing, the island comes in from the right and stops at x 5; the
                    // fade starts once it reaches that point.
                    if(transform.position.x <=5)
                    {
                        FadeOutSprite();
                        for (int i = 0; i < nightScene.Length; i++)
                        {
                            nightScene[i].SetActive(true);
                        }
                        oldManSunDay.SetActive(true);
                        oldManRainDay.SetActive(true);
                        oldManSun.SetActive(true);
                        oldManRain.SetActive(true);
                    }
                }
                else if(!MonoSingleton<GameManager>.GetInstance().isDeaprture)
                {
                    // When returning, the island comes in from the left and stops at x -5.
                    if(transform.position.x >=-5)
                    {
                        FadeOutSprite();
                        for (int i = 0; i < nightScene.Length; i++)
                        {
                            nightScene[i].SetActive(true);
                        }
                        // A currentLevelTime at or below 0 means the level's time has run out,
                        // which is when the return counts as a win.
                        if(MonoSingleton<GameManager>.GetInstance().currentLevelTime <=0 && !gameWin)
                        {
                            gameWin = true;
                            if(MonoSingleton<GameManager>.GetInstance().isSunnyDay)
                            {
                                swin.SetActive(true);
                            }
                            else
                            {
                                rwin.SetActive(true);
                            }
                            StartCoroutine(DelayObjectActivate(2f));
                        }
                    }
                }

            }
        }
    }

    void Exit()
    {
        if(!MonoSingleton<GameManager>.GetInstance().isLandIsland)
        {
            blackTime = 0f;
            for (int i = 0; i < nightScene.Length; i++)
            {
                nightScene[i].SetActive(false);
            }
            oldManSunDay.SetActive(false);
            oldManRainDay.SetActive(false);
            oldManSun.SetActive(false);
            oldManRain.SetActive(false);
            moon.SetActive(false);
            if(isExit)
            {
                // The island leaves left when departing and right when returning.
                if(MonoSingleton<GameManager>.GetInstance().isDeaprture)
                {
                    exitPosition = new Vector3(-stratPosition, transform.position.y, 0);
                }
                else if(!MonoSingleton<GameManager>.GetInstance().isDeaprture)
                {
                    exitPosition = new Vector3(stratPosition, transform.position.y, 0);
                }

                transform.position = Vector3.MoveTowards(transform.position,exitPosition,moveSpeed*Time.deltaTime);
                if(MonoSingleton<GameManager>.GetInstance().isDeaprture)
                {
                    // Past the edge the island is moved to the other side at the boat's y. For
                    // example, with stratPosition 20 a departing island leaves at x -20 and then
                    // waits at x 20.
                    if(transform.position.x <=-stratPosition)
                    {
                        Vector3 startPosition = new Vector3(stratPosition, boatPosition.position.y, 0);
                        transform.position = startPosition;
                        isExit = false;
                    }
                }
                else if (!MonoSingleton<GameManager>.GetInstance().isDeaprture)
                {
                    if(transform.position.x >= stratPosition)
                    {
                        Vector3 startPosition = new Vector3(-stratPosition, boatPosition.position.y, 0);
                        transform.position = startPosition;
                        isExit = false;
                    }
                }

            }
        }
   }
   
    /// <summary>
    /// Alpha grows with the time spent landed as blackTime × speed; with speed 0.5 the sprites
    /// reach full alpha after 2 seconds. It also sets isInIsland, which makes active sharks disable
    /// themselves.
    /// </summary>
    public void FadeOutSprite()
    {
        blackTime += Time.deltaTime;
        tmpColor.a = blackTime * speed;
        MonoSingleton<GameManager>.GetInstance().isInIsland = true;

        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            spriteRenderer[i].color = tmpColor;
        }
    }
    /// <summary>
    /// Waits so the win image shows before the win panel opens on the top UI layer.
    /// </summary>
    IEnumerator DelayObjectActivate(float time)
    {
        yield return new WaitForSeconds(time);
        SingletonBase<UIManager>.GetInstance().ShowPanel<WinPanel>("WinPanel", E_UI_Layer.Top, null);

    }
}
