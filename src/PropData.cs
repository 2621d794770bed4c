/// <summary>
/// A prop table row, filled by LitJson from Config/Prop by PropDataBase.
/// </summary>
public class PropData
{
    public string Name;
    public string Description;
}
