using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The cache of downloaded and placeholder textures, by name.
/// </summary>
public class NewMenuData
{
    public static readonly NewMenuData Instance = new NewMenuData();

    public Dictionary<string, Texture> m_objTextureWeather = new Dictionary<string, Texture>();

    public bool ExsitTexture(string name)
    {
        return m_objTextureWeather.ContainsKey(name);
    }

    public void AddTexture(string name, Texture texture)
    {
        m_objTextureWeather[name] = texture;
    }
}
