/*
 * Adds a Contains method to JsonData that forwards to ContainsKey.
 */
using LitJson;

public static class JsonDataExtension
{
    public static bool Contains(this JsonData data, string key)
    {
        return data.ContainsKey(key);
    }
}
