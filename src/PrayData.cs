using LitJson;
using UnityEngine;

/// <summary>
/// The Pray window's state: the selected pool (1-based), the last GetInoriInfo answer and the
/// player's saved choice to decompose the cards drawn.
/// </summary>
public class PrayData
{
    public const string DecomposeKey = "PrayDecompose";

    public int PrayType;
    public JsonData PrayAllData;
    public int PoolPriority;
    public bool Decompose;

    public void UserDefaultDecompose()
    {
        Decompose = PlayerPrefs.GetInt(DecomposeKey) == 1;
    }
}
