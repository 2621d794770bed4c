public class EndlessPalaceControl
{
    // An info box with a title and a text: the prop confirm box, without an icon.
    public void ShowObjInfo(string title, string text)
    {
        UISystem.Instance.CreateMessageBox("GUI/CommonWindows/PropInfoBox/PropConsumeBoxPrefab", (UIMessageBox box) =>
        {
            string confirm = LanguageSystem.Instance.IDTable.GetUIString("HD_confirm");
            box.GetComponent<PropConsumeBox>().Init(text, "", false, title, confirm, null);
        });
    }
}
