using System;
using System.Linq;
using LitJson;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps its state in statics, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static InoriServer Server;

    // Starts a fresh server stand-in, lets the test change its data, and opens the Pray window.
    public static Pray Open(Action<JsonData> setup = null)
    {
        Server = new InoriServer();
        GameServer.Instance.m_strServerUrl = Server.Url;
        setup?.Invoke(Server.Info);
        GameObject window = null;
        UISystem.Instance.CreateWindow("GUI/Pray/Pray", created => window = created);
        return window.GetComponent<Pray>();
    }

    // What an NGUI button does: sends its message, passing itself when it is named.
    public static void Click(Component target, string method, string button = null)
    {
        target.gameObject.SendMessage(method, button == null ? null : new GameObject(button));
    }

    // The texts of the labels that the click brought up.
    public static string[] Shown(Component target, string method)
    {
        UILabel[] before = Object.FindObjectsOfType<UILabel>();
        Click(target, method);
        return Object.FindObjectsOfType<UILabel>().Except(before).Select(label => label.text).ToArray();
    }

    public static T Newest<T>() where T : Component
    {
        return Object.FindObjectsOfType<T>().Last();
    }
}
