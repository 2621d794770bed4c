using System;
using UnityEngine;

/// <summary>
/// The box that confirms a spend: its text, the icon of what is paid and a check button whose
/// mark, m_confirm, asks to decompose the cards drawn. Confirm calls back 2 and cancel 1; both
/// close the box.
/// </summary>
public class PropConsumeBox : MonoBehaviour
{
    public UILabel m_labTitle;
    public UILabel m_labContent;
    public UILabel m_labConfirm;
    public UITexture m_texPropIcon;
    public GameObject m_objCheckBtn;
    public GameObject m_confirm;
    Action<int> m_callback;

    public void Init(string content, string propId, bool showProp, string title, string confirmText, Action<int> callback)
    {
        m_labContent.text = content;
        m_labTitle.text = title;
        m_labConfirm.text = confirmText;
        m_texPropIcon.gameObject.SetActive(showProp);
        if (showProp)
        {
            Common.LoadPropImg(propId, m_texPropIcon);
        }
        m_objCheckBtn.SetActive(false);
        m_callback = callback;
    }

    // Shows the check button, its mark set to the player's saved choice.
    public void setCheckBtndisplay(bool display)
    {
        m_objCheckBtn.SetActive(display);
        m_confirm.SetActive(display && Singleton<PrayData>.Instance.Decompose);
    }

    void OnClickConfirm()
    {
        Close(2);
    }

    void OnClickCancel()
    {
        Close(1);
    }

    void OnClickCheck()
    {
        m_confirm.SetActive(!m_confirm.activeSelf);
    }

    void Close(int ret)
    {
        Destroy(gameObject);
        m_callback?.Invoke(ret);
    }
}
