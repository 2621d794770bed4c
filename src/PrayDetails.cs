using UnityEngine;

/// <summary>
/// The rules box of a pool type.
/// </summary>
public class PrayDetails : MonoBehaviour
{
    public UILabel m_labRules;

    public void Init(int type)
    {
        m_labRules.text = LanguageSystem.Instance.IDTable.GetUIString("Pray_Rules_" + type);
    }
}
