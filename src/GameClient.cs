/// <summary>
/// Holds the client's language code, which picks the language table LanguageSystem reads.
/// </summary>
public class GameClient
{
    public static readonly GameClient Instance = new GameClient();

    public string m_strLanguage = "en";
}
