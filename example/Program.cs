// The start. Unity is the game's host; this program does the host's part and no more: it starts
// the server stand-in, points GameServer at it, opens the Pray window, then reads clicks from
// standard input, one a line: "Component Method [name]". Each is sent to the newest live object
// carrying that component (a name is passed as a GameObject of that name, as an NGUI button passes
// itself), and then the open windows' hidden objects, active labels and textures are printed.
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

class Program
{
    static void Main()
    {
        InoriServer server = new InoriServer();
        GameServer.Instance.m_strServerUrl = server.Url;
        SynchronizationContext.SetSynchronizationContext(new HostContext());
        UISystem.Instance.CreateWindow("GUI/Pray/Pray");
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2)
            {
                continue;
            }
            Console.WriteLine("> " + line);
            Type type = typeof(Pray).Assembly.GetType(words[0]);
            Component target = type == null ? null : Object.FindObjectOfType(type) as Component;
            if (target == null)
            {
                Console.WriteLine("no open " + words[0]);
                continue;
            }
            GameObject button = words.Length > 2 ? new GameObject(words[2]) : null;
            try
            {
                target.gameObject.SendMessage(words[1], button);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(e.InnerException);
            }
            if (button != null)
            {
                Object.Destroy(button);
            }
            Print();
        }
    }

    static void Print()
    {
        foreach (Transform t in Object.FindObjectsOfType<Transform>())
        {
            if (!t.gameObject.activeSelf && Shown(t.parent))
            {
                Console.WriteLine("  " + Path(t) + " (hidden)");
            }
        }
        foreach (UILabel label in Object.FindObjectsOfType<UILabel>())
        {
            if (Shown(label.transform))
            {
                Console.WriteLine("  " + Path(label.transform) + ": " + label.text);
            }
        }
        foreach (UITexture texture in Object.FindObjectsOfType<UITexture>())
        {
            if (Shown(texture.transform) && texture.mainTexture != null)
            {
                Console.WriteLine("  " + Path(texture.transform) + " = " + texture.mainTexture.name);
            }
        }
    }

    static bool Shown(Transform t)
    {
        return t == null || (t.gameObject.activeSelf && Shown(t.parent));
    }

    static string Path(Transform t)
    {
        return t.parent == null ? t.gameObject.name : Path(t.parent) + "/" + t.gameObject.name;
    }

    // Unity logs an exception thrown after an await in a handler and goes on; so does this host.
    class HostContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state)
        {
            try
            {
                d(state);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }
    }
}
