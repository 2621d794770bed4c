// Stand-in for the game's server: an HttpListener on 127.0.0.1 at a free port that answers the
// Inori.php calls of the Pray windows from the account and pools in server/GetInoriInfo.json,
// and serves the other files of server/ (banners, tab icons).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LitJson;

public class InoriServer
{
    static readonly string s_folder = Path.Combine(AppContext.BaseDirectory, "server");
    readonly HttpListener m_listener = new HttpListener();
    readonly Random m_random = new Random();
    readonly JsonData m_history = new JsonData();
    JsonData m_award = new JsonData();

    public readonly string Url;
    // The account and the pools as GetInoriInfo answers them; a draw changes them.
    public readonly JsonData Info;

    public InoriServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        Info = JsonMapper.ToObject(File.ReadAllText(Path.Combine(s_folder, "GetInoriInfo.json")).Replace("{server}", Url));
        m_history.SetJsonType(JsonType.Array);
        m_award.SetJsonType(JsonType.Array);
        m_listener.Prefixes.Add(Url);
        m_listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            HttpListenerContext context = m_listener.GetContext();
            string path = context.Request.Url.AbsolutePath.TrimStart('/');
            byte[] reply = null;
            if (path == "Inori.php")
            {
                JsonData answer = Answer(context.Request.QueryString["do"], JsonMapper.ToObject(new StreamReader(context.Request.InputStream).ReadToEnd()));
                reply = answer == null ? null : Encoding.UTF8.GetBytes(answer.ToJson());
            }
            else if (File.Exists(Path.Combine(s_folder, path)))
            {
                reply = File.ReadAllBytes(Path.Combine(s_folder, path));
            }
            context.Response.StatusCode = reply == null ? 404 : 200;
            context.Response.OutputStream.Write(reply ?? new byte[0]);
            context.Response.Close();
        }
    }

    JsonData Answer(string action, JsonData body)
    {
        switch (action)
        {
            case "GetInoriInfo":
                return Info;
            case "Inori":
                return Draw(body["Type"].ToString(), (int)body["Batch"]);
            case "GetAwardInfo":
                Info["AwardInfoType"] = "1";
                JsonData award = new JsonData();
                award["Cards"] = m_award;
                return award;
            case "GetInoriHistory":
                return m_history;
        }
        return null;
    }

    // Takes the price as the Pray window shows it and holds 1 or 10 cards of the pool as the
    // pending award. Null (an error status) when the player can't pay.
    JsonData Draw(string type, int batch)
    {
        JsonData pool = null;
        for (int i = 0; i < Info["Inori"].Count; i++)
        {
            pool = Info["Inori"][i]["Type"].ToString() == type ? Info["Inori"][i] : pool;
        }
        string cost = batch == 1 ? "TenTimesBatchCost" : "Cost";
        string status = pool["ChooseStatus"].ToString();
        // ChooseStatus 1 pays stones, 2 coupons, and any other coupons when they cover the price.
        bool coupons = status == "2" || (status != "1" && Number(pool, "UserPropNum") >= Number(pool, "Prop" + cost));
        JsonData wallet = coupons ? pool : Info;
        string balance = coupons ? "UserPropNum" : "InoriStone";
        int price = Number(pool, (coupons ? "Prop" : "Stone") + cost);
        if (Number(wallet, balance) < price)
        {
            return null;
        }
        wallet[balance] = Number(wallet, balance) - price;
        m_award = new JsonData();
        for (int i = 0; i < (batch == 1 ? 10 : 1); i++)
        {
            m_award.Add(pool["Cards"][m_random.Next(pool["Cards"].Count)]);
        }
        JsonData draw = new JsonData();
        draw["Type"] = type;
        draw["Cards"] = m_award;
        m_history.Add(draw);
        Info["AwardInfoType"] = "2";
        return draw;
    }

    static int Number(JsonData data, string key)
    {
        return int.Parse(data[key].ToString());
    }
}
