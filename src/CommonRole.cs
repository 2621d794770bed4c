using UnityEngine;

/// <summary>
/// The rules box: rule text id from the language table.
/// </summary>
public class CommonRole : MonoBehaviour
{
    public UILabel m_labRole;

    public void init(int id)
    {
        m_labRole.text = LanguageSystem.Instance.IDTable.GetUIString("CommonRole_" + id);
    }
}
