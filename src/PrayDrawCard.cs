/*
 * Runs a draw in two stages. Init saves the decompose choice to PlayerPrefs, reloads it into
 * PrayData and posts the draw; only a successful draw opens the result window. That window's
 * OnLoad keeps it hidden and fetches the pending award, and OnAwardInfo shows it and lists the
 * drawn cards' names. Close hands control back to the window beneath.
 */
using LitJson;
using UnityEngine;

/// <summary>
/// Sends a draw and, as the script of GUI/Pray/PrayResult, shows the cards drawn.
/// </summary>
public class PrayDrawCard : UIWindow
{
    public UILabel m_labCards;

    // batch is 0 for a single draw and 1 for ten.
    public static void Init(string type, int batch, bool decompose)
    {
        PlayerPrefs.SetInt(PrayData.DecomposeKey, decompose ? 1 : 0);
        Singleton<PrayData>.Instance.UserDefaultDecompose();
        JsonData param = new JsonData();
        param["Type"] = type;
        param["Batch"] = batch;
        param["Decompose"] = decompose;
        GameServer.Instance.Request("Inori.php?do=Inori", param, (GameServer.Response res) =>
        {
            if (res.Success)
            {
                UISystem.Instance.CreateWindow("GUI/Pray/PrayResult");
            }
        });
    }

    protected override void OnLoad(UISystem.Navigation op)
    {
        op.startLoading = true;
        AudioSystem.DisableBGM = true;
        GetComponent<PrayAudio>().init();
        GameServer.Instance.Request("Inori.php?do=GetAwardInfo", null, OnAwardInfo);
    }

    void OnAwardInfo(GameServer.Response res)
    {
        // The window is shown even when the request failed, and the label then keeps its prefab
        // text.
        UISystem.Instance.OnLoadOK(gameObject);
        if (res.Success)
        {
            m_labCards.text = Singleton<CardDataBase>.Instance.GetCardNames(res.Data["Cards"]);
        }
    }

    void OnClickClose()
    {
        UISystem.Instance.Backward(gameObject);
    }
}
