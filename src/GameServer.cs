using System;
using LitJson;
using UnityEngine.Networking;

/// <summary>
/// Posts requests to the game's server and hands the parsed JSON answer back.
/// </summary>
public class GameServer
{
    public static readonly GameServer Instance = new GameServer();

    // The server's address, ending in "/"; the host sets it before the first request.
    public string m_strServerUrl;

    public class Response
    {
        public bool Success;
        public JsonData Data;
    }

    public void Request(string url, JsonData param, Action<Response> callback)
    {
        UnityWebRequest www = UnityWebRequest.Post(m_strServerUrl + url, param == null ? "{}" : param.ToJson(), "application/json");
        www.SendWebRequest().completed += op =>
        {
            Response res = new Response { Success = string.IsNullOrEmpty(www.error) };
            if (res.Success)
            {
                res.Data = JsonMapper.ToObject(www.downloadHandler.text);
            }
            callback(res);
        };
    }
}
