/*
 * Small fish with four looks: one child is shown at random when enabled, and all four are hidden
 * on disable. It never escapes the hook, hangs 0.8 below it while reeled in, and vanishes on its
 * first shark contact. Landing it adds a weight that depends on the chosen look.
 */
using UnityEngine;

public class FishController_Small : FishController
{

    [SerializeField]
    private GameObject[] fishType;
    private int index;

    protected override void OnEnable()
    {
        base.OnEnable();
        index = Random.Range(0, 4);
        if (index == 0)
        {
            fishType[0].SetActive(true);
        }
        else if (index == 1)
        {
            fishType[1].SetActive(true);
        }
        else if (index == 2)
        {
            fishType[2].SetActive(true);
        }
        else if (index == 3)
        {
            fishType[3].SetActive(true);
        }
    }

    void OnDisable()
    {
        // Hiding every look here means the next OnEnable shows only the newly chosen one.
        fishType[0].SetActive(false);
        fishType[1].SetActive(false);
        fishType[2].SetActive(false);
        fishType[3].SetActive(false);
    }

    protected override void Update()
    {

        base.Update();
        if (MonoSingleton<GameManager>.GetInstance().isInIsland && !isFishHook)
        {
            gameObject.SetActive(false);
        }

    }

    protected override void IsHookFish()
    {
        base.IsHookFish();
        FishHook_Small();
    }

    


    protected override void HookRock()
    {
        base.HookRock();
        MonoSingleton<GameManager>.GetInstance().playerController.getFishWight +=
        MonoSingleton<GameManager>.GetInstance().playerController.smalFishWight;
        // The weight is smalFishWight plus a second term of smalFishWight minus 1, 3, 2 or 4 by
        // look. With smalFishWight 5 and index 1 the catch grows by 5 + 2 = 7.
        if (index == 0)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.getFishWight +=
            MonoSingleton<GameManager>.GetInstance().playerController.smalFishWight - 1;
        }
        else if (index == 1)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.getFishWight +=
            MonoSingleton<GameManager>.GetInstance().playerController.smalFishWight - 3;
        }
        else if (index == 2)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.getFishWight +=
            MonoSingleton<GameManager>.GetInstance().playerController.smalFishWight - 2;
        }
        else if (index == 3)
        {
            MonoSingleton<GameManager>.GetInstance().playerController.getFishWight +=
            MonoSingleton<GameManager>.GetInstance().playerController.smalFishWight - 4;
        }

        gameObject.SetActive(false);
        PersistentSingleton<AudioManager>.Instance.PlayMusicByName_ModulateSFX("钓到小鱼");


    }

    // 小鱼上钩时鱼的动作
    private void FishHook_Small()
    {
        Vector2 position = new Vector2(hookPosition.position.x, hookPosition.position.y - 0.8f);
        transform.position = position;
        // Reel speed while carrying a small fish is 2.5 while lowering and 7.5 otherwise, faster
        // than for the big fish.
        if (hookController.isLoweraHook)
        {
            hookController.recoverSpeed = 2.5f;
        }
        else if (!hookController.isLoweraHook)
        {
            hookController.recoverSpeed = 7.5f;
        }
        for (int i = 0; i < skeletonAnimation.Length; i++)
        {
            // The fish animations run at ten times speed for as long as it is held.
            skeletonAnimation[i].timeScale = 10f;
        }


    }

    /// <summary>
    /// Any shark contact removes a small fish at once, unlike the two-count rule for big fish.
    /// </summary>
    protected override void TriggerSharkLogic()
    {
        base.TriggerSharkLogic();
        gameObject.SetActive(false);
    }
}
