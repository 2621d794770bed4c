/// <summary>
/// The layers that message boxes are put in, above the windows.
/// </summary>
public class UILayer
{
    public enum ZOrder
    {
        Layer_MessageBox,
        Layer_MessageBox_Medium,
    }
}
