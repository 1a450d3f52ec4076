using UnityEngine;

/// <summary>
/// 金币存档，存在PlayerPrefs里
/// </summary>
public class ArchiveDataManager : PersistentSingleton<ArchiveDataManager>
{
    public void IncreaseCoinCount(int count)
    {
        // The new total is the stored count plus count; a negative count lowers it. Saving at once
        // keeps the coins if the game stops before PlayerPrefs would save on its own.
        PlayerPrefs.SetInt("CoinCount", GetCurrentCoinCount() + count);
        PlayerPrefs.Save();
    }

    public int GetCurrentCoinCount()
    {
        return PlayerPrefs.GetInt("CoinCount", 0);
    }
}
