/*
 * Opens the card details window for one card and fills it once the window exists. ShowUserCard
 * asks UISystem for the prefab, and the callback runs after the window's OnLoad. It copies the
 * name from the card table and the level, skill id and contract condition from the info into the
 * labels. Each button is shown only for a type other than None.
 */
using UnityEngine;

/// <summary>
/// The card details window: the card's name, level, skill and contract condition, with two
/// buttons that ButtonType.None hides.
/// </summary>
public class CardRuneDetailsWindow : UIWindow
{
    public enum ButtonType
    {
        None,
    }

    public UILabel m_labName;
    public UILabel m_labLevel;
    public UILabel m_labSkill;
    public UILabel m_labContractCondition;
    public GameObject m_objLeftButton;
    public GameObject m_objRightButton;

    public static void ShowUserCard(UserCardInfo info, ButtonType left, ButtonType right)
    {
        UISystem.Instance.CreateWindow("GUI/Card/CardRuneDetailsWindow", window =>
        {
            CardRuneDetailsWindow script = window.GetComponent<CardRuneDetailsWindow>();
            // The card table's dictionary indexer throws when the card id is not in Config/Card.
            script.m_labName.text = Singleton<CardDataBase>.Instance.GetCardForID(info.CardId).Name;
            script.m_labLevel.text = info.Level.ToString();
            script.m_labSkill.text = info.SkillId;
            script.m_labContractCondition.text = info.ContractCondition;
            script.m_objLeftButton.SetActive(left != ButtonType.None);
            script.m_objRightButton.SetActive(right != ButtonType.None);
        });
    }
}
