using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 排行榜数据，创建时从PlayerPrefs读出
/// </summary>
public class SaveManager : SingletonBase<SaveManager>
{
    public List<RankData> Datas = new List<RankData>();

    public SaveManager()
    {
        int count = PlayerPrefs.GetInt("RankCount", 0);
        for (int i = 0; i < count; i++)
        {
            Datas.Add(new RankData(PlayerPrefs.GetString("RankName" + i), PlayerPrefs.GetFloat("RankTime" + i)));
        }
    }

    public void AddData(string name, float gameTime)
    {
        PlayerPrefs.SetString("RankName" + Datas.Count, name);
        PlayerPrefs.SetFloat("RankTime" + Datas.Count, gameTime);
        Datas.Add(new RankData(name, gameTime));
        PlayerPrefs.SetInt("RankCount", Datas.Count);
        PlayerPrefs.Save();
    }

    public void DeleteData()
    {
        for (int i = 0; i < Datas.Count; i++)
        {
            PlayerPrefs.DeleteKey("RankName" + i);
            PlayerPrefs.DeleteKey("RankTime" + i);
        }
        PlayerPrefs.DeleteKey("RankCount");
        PlayerPrefs.Save();
        Datas.Clear();
    }
}
