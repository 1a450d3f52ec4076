using System.Linq;
using UnityEngine;

/// <summary>A run that has sailed to the sea; what is given first runs at the title.</summary>
public abstract class Sea : Play
{
    protected Sea(params string[] atTitle)
    {
        Do(atTitle);
        Do("wait 0.1", "click btn_Start", "wait 5");
    }

    protected static GameManager G { get { return GameManager.GetInstance(); } }
    protected static PlayerController P { get { return G.playerController; } }
    protected static HookController H { get { return G.hookController; } }

    /// <summary>Keeps only these fish and sharks in the water.</summary>
    protected static void Only(params GameObject[] keep)
    {
        foreach (GameObject obj in Host.Objects)
            if ((obj.GetComponent<FishController>() is FishController || obj.GetComponent<SharkController>() is SharkController) && !keep.Contains(obj))
                obj.SetActive(false);
    }

    /// <summary>Throws the harpoon and puts the target in its way.</summary>
    protected static void Harpoon(GameObject target)
    {
        Do("mouse right 3 -1", "wait 0.7");
        target.transform.position = Active("Harpoon").transform.position;
        Do("wait 0.04");
    }

    /// <summary>Drops the hook and puts the fish on it on the way down.</summary>
    protected static void Hook(GameObject fish, string drop = "0.2")
    {
        Do("mouse left 0 0", "wait " + drop);
        fish.transform.position = H.transform.position;
        Do("wait 0.04");
    }
}
