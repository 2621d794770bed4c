/// <summary>
/// The store window; m_labPage names the page on show.
/// </summary>
public class UIStoreNew : UIWindow
{
    public UILabel m_labPage;

    // Turns to the star-diamond page.
    public void OnClickJinnzhuan()
    {
        m_labPage.text = LanguageSystem.Instance.IDTable.GetUIString("Award_88");
    }
}
