using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The prop table, Resources/Config/Prop, by prop id.
/// </summary>
public class PropDataBase
{
    Dictionary<string, PropData> m_props;

    public PropData GetPropDataForID(string id)
    {
        m_props ??= JsonMapper.ToObject<Dictionary<string, PropData>>(ResourceSystem.Load<TextAsset>("Config/Prop").text);
        return m_props[id];
    }
}
