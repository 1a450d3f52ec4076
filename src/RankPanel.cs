/*
 * Shows the saved rank records as one row each, built from a prefab loaded from Resources and
 * placed under a container found in the panel's hierarchy. The back button closes the panel, and
 * the clear button wipes the saved records and destroys their rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPanel : BasePanel
{
    private Transform control_Rank;
    public GameObject rankGrid;

    private void Start()
    {
        // The prefab must sit under a Resources folder at this path, because UpdateRankDatas
        // instantiates it and runs later in this same Start.
        rankGrid = Resources.Load<GameObject>("UI/rankGrid");
        control_Rank = transform.Find("Rank").Find("control_Rank");

        GetControl<UnityEngine.UI.Button>("btn_Back").onClick.AddListener(()=> 
        {
            SingletonBase<UIManager>.GetInstance().HidePanel("RankPanel");
        });
        GetControl<UnityEngine.UI.Button>("btn_Clear").onClick.AddListener(() =>
        {
           
            SingletonBase<SaveManager>.GetInstance().DeleteData();
            // Destroy is deferred to the end of the frame, so childCount stays the same during
            // this loop and every row is reached.
            for (int i = 0; i < control_Rank.childCount; i++)
            {
                Destroy(control_Rank.GetChild(i).gameObject);        
            }
        });

        UpdateRankDatas();

    }
    public void UpdateRankDatas()
    {
        // Adds one row per record in list order, showing the record's name and its game time as
        // text; rows already under the container are kept.
        for (int i = 0; i < SingletonBase<SaveManager>.GetInstance().Datas.Count; i++)
        {
            GameObject grid = Instantiate(rankGrid,  control_Rank);
            grid.transform.Find("Name").GetComponent<Text>().text = SingletonBase<SaveManager>.GetInstance().Datas[i].name;
            grid.transform.Find("Time").GetComponent<Text>().text = SingletonBase<SaveManager>.GetInstance().Datas[i].gameTime.ToString();
        }
    }
    public override void ShowMe()
    {
        base.ShowMe();
    }
}
