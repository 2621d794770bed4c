/*
 * Looks up UI strings by id in the current language's table. Each language's JSON is loaded from
 * Resources on its first lookup and kept by language code. The language is read on every call, so
 * changing GameClient's language switches tables at the next lookup.
 */
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The UI strings of the client's language, from Resources/Language/&lt;language&gt;.
/// </summary>
public class LanguageSystem
{
    public static readonly LanguageSystem Instance = new LanguageSystem();

    public readonly StringTable IDTable = new StringTable();

    public class StringTable
    {
        readonly Dictionary<string, JsonData> m_tables = new Dictionary<string, JsonData>();

        public string GetUIString(string id)
        {
            string language = GameClient.Instance.m_strLanguage;
            if (!m_tables.ContainsKey(language))
            {
                m_tables[language] = JsonMapper.ToObject(ResourceSystem.Load<TextAsset>("Language/" + language).text);
            }
            return m_tables[language][id].ToString();
        }
    }
}
