using UnityEngine;

/// <summary>
/// The saved game, kept in PlayerPrefs. A fresh save has 0 coins and quality level 0.
/// </summary>
public class Data
{
    public static readonly Data Instance = new Data();

    const string CoinsKey = "Coins";
    const string QualityKey = "Quality";

    public int GetCoins()
    {
        return PlayerPrefs.GetInt(CoinsKey, 0);
    }

    public void SetCoins(int coins)
    {
        PlayerPrefs.SetInt(CoinsKey, coins);
    }

    public int GetQuailty()
    {
        return PlayerPrefs.GetInt(QualityKey, 0);
    }

    public void SetQuailty(int level)
    {
        PlayerPrefs.SetInt(QualityKey, level);
    }

    public void DeleteData()
    {
        PlayerPrefs.DeleteAll();
    }
}
