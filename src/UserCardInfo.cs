/// <summary>
/// A player's card as the card windows show it. Pray builds one for a featured card that the
/// player does not own yet, so only the card, its level, its skill and its contract condition
/// are kept.
/// </summary>
public class UserCardInfo
{
    public string CardId;
    public int Level;
    public string SkillId;
    public string ContractCondition;

    public UserCardInfo(string userCardId, string cardId, int level, bool skillUnlocked, string skillId, int exp, int star,
        int hp, int attack, int defense, string contractCondition, int runeSlots, int breakLevel, string rune1, string rune2,
        string rune3, string rune4, int createTime)
    {
        CardId = cardId;
        Level = level;
        SkillId = skillId;
        ContractCondition = contractCondition;
    }
}
