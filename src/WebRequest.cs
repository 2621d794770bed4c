using System;
using UnityEngine.Networking;

public static class WebRequest
{
    // Downloads a texture and hands the finished request to the callback.
    public static void GetUrl(string url, Action<UnityWebRequest> callback)
    {
        UnityWebRequest www = UnityWebRequestTexture.GetTexture(url);
        www.SendWebRequest().completed += op => callback(www);
    }
}
