/// <summary>
/// A card table row, filled by LitJson from Config/Card by CardDataBase.
/// </summary>
public class CardData
{
    public string Name;
}
