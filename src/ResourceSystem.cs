/*
 * Passes asset loads straight to Unity's Resources.Load.
 */
using UnityEngine;

public static class ResourceSystem
{
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(path);
    }
}
