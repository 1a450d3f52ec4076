/*
 * Each frame this shows hookFish and hides hookReady while the shared hook controller has a fish
 * hooked, and does the reverse otherwise, so exactly one of them is visible.
 */
using UnityEngine;
using UnityEngine.UI;
public class HookButtonController : MonoBehaviour
{
    [SerializeField] GameObject hookFish;
    [SerializeField] GameObject hookReady;
    void Update()
    {
        if(MonoSingleton<GameManager>.GetInstance().hookController.isFishHook)
        {
            hookFish.SetActive(true);
            hookReady.SetActive(false);

        }
        else
        {
            hookFish.SetActive(false);
            hookReady.SetActive(true);
        }
    }
}
