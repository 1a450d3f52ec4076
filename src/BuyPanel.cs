/*
 * Runs the buy panel. The like button sets MainManager.isBuyed through AddMoney and starts the
 * "isClick" animation, or only shows the hint text once isBuyed is already set. The close button
 * hides the panel by name.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyPanel : BasePanel
{
    public Animator anim;

    // Start is called before the first frame update
    void Start()
    {
        // Any Animator assigned in the inspector is replaced here by the one on this object.
        anim = transform.GetComponent<Animator>();

        // A press with isBuyed already true only shows the hint text. It leaves the animator
        // untouched.
        GetControl<Button>("btn_DianZan").onClick.AddListener(()=>
        {
            if (MonoSingleton<MainManager>.GetInstance().isBuyed)
            {
                GetControl<Text>("txt_提示").enabled = true;
            }
            else
            {
                AddMoney();
                anim.SetBool("isClick", true);
            }
        });

        GetControl<Button>("btn_Close").onClick.AddListener(() =>
        {
            UIManager.GetInstance().HidePanel("BuyPanel");
        });
    }
    /// <summary>
    /// Only sets the flag; no amount is added, and calling it again changes nothing.
    /// </summary>
    public void AddMoney()
    {
        if (!MonoSingleton<MainManager>.GetInstance().isBuyed)
        {
            MonoSingleton<MainManager>.GetInstance().isBuyed = true;
        }
    }
    public override void HideMe()
    {
        base.HideMe();
    }
}
