using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The card table, Resources/Config/Card, by card id.
/// </summary>
public class CardDataBase
{
    Dictionary<string, CardData> m_cards;

    public CardData GetCardForID(string id)
    {
        m_cards ??= JsonMapper.ToObject<Dictionary<string, CardData>>(ResourceSystem.Load<TextAsset>("Config/Card").text);
        return m_cards[id];
    }

    // The names of a JSON list of card ids, for the windows that list drawn cards.
    public string GetCardNames(JsonData cardIds)
    {
        List<string> names = new List<string>();
        for (int i = 0; i < cardIds.Count; i++)
        {
            names.Add(GetCardForID(cardIds[i].ToString()).Name);
        }
        return string.Join(", ", names);
    }
}
