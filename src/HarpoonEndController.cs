using UnityEngine;

/// <summary>
/// 移动端鱼叉的瞄准点：跟着选中的位置走，并把玩家的攻击按键接过来，按一次只扔一次
/// </summary>
public class HarpoonEndController : MonoBehaviour
{
    public bool isMoveHarpoon;
    public bool isAttack;

    [SerializeField] private Transform position1;
    [SerializeField] private Transform position2;

    void Update()
    {
        PlayerController playerController = MonoSingleton<GameManager>.GetInstance().playerController;
        // Position 1 wins when both are set. With neither set, the aim stays where it was.
        if (playerController.harpoonPosition1)
        {
            transform.position = position1.position;
            isMoveHarpoon = true;
        }
        else if (playerController.harpoonPosition2)
        {
            transform.position = position2.position;
            isMoveHarpoon = true;
        }
        // Copied and then cleared, so one press gives one throw.
        isAttack = playerController.isAttack;
        playerController.isAttack = false;
    }
}
