// Stand-in for the game's web server (a PHP server the game posts forms to). Not rebuilt: a plain
// HTTP server on 127.0.0.1 that lets the scripts run. It takes the form WebManager posts (A: the
// action, P: its arguments as a JSON array, username, pwd) and answers {"message": ..., "result": ...},
// leaving "result" out where there is nothing to return. It keeps each player's save (UserAllInfo) in
// memory by username and pwd, and applies the change actions to it. The online actions are in
// GameServer.Online.cs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Web;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, JObject> players = new Dictionary<string, JObject>();
    readonly Dictionary<string, Action<JObject, JArray>> changes;

    public string Url { get; private set; }

    // The server's clock ("today" for GetTime); a test may set it.
    public Func<DateTime> Clock = () => DateTime.Now;

    public GameServer()
    {
        LoadServerData();
        changes = new Dictionary<string, Action<JObject, JArray>>
        {
            { "GoldChange", (d, p) => d["gold"] = p[0] },
            { "DiamondChange", (d, p) => d["diamond"] = p[0] },
            { "UpdateTipseeChange", (d, p) => d["SettingDatas"]["isUpdateTipsee"] = p[0] },
            { "FirstIntoGameChange", (d, p) => d["SettingDatas"]["isFirstIntoGame"] = p[0] },
            { "PropCountChange", (d, p) => Item(d, "propDatas", p[0])["propCount"] = p[1] },
            { "PropFree", (d, p) => { Item(d, "propDatas", p[0])["isFree"] = p[1]; Item(d, "propDatas", p[0])["propCount"] = p[2]; } },
            { "WeaponCountChange", (d, p) => Item(d, "weaponDatas", p[0])["weaponCount"] = p[1] },
            { "GoldUnlockMotor", (d, p) => { UnlockMotor(d, p); d["gold"] = p[2]; } },
            { "DiamondUnlockMotor", (d, p) => { UnlockMotor(d, p); d["diamond"] = p[2]; } },
            { "MotorHired", (d, p) => { Set(Item(d, "userMotorDatas", p[0]), "isHired", p[1], "hiredTimes", p[2], "islock", p[3]); d["gold"] = p[4]; } },
            { "MotorUnitLevelUp", (d, p) => { Unit(d, p[0], (int)p[1])["unitGrade"] = p[2]; d["gold"] = p[3]; } },
            { "AllMotorUnitsLevelUp", (d, p) => { for (int i = 0; i < 4; i++) Unit(d, p[0], i)["unitGrade"] = 5; } },
            { "MissionStateChange", (d, p) => Item(d, "missionDatas", p[0])["state"] = p[1] },
            { "MissionChange", (d, p) => Set(Item(d, "missionDatas", p[0]), "missionLevel", p[1], "exeCount", p[2], "state", p[3]) },
            { "SeasonUnlock", (d, p) => Item(d, "seasonDatas", p[0])["isLock"] = p[1] },
            { "GoldBuyProp", (d, p) => { Item(d, "propDatas", p[0])["propCount"] = p[1]; d["gold"] = p[2]; } },
            { "DiamondBuyProp", (d, p) => { Item(d, "propDatas", p[0])["propCount"] = p[1]; d["diamond"] = p[2]; } },
            { "GoldBuyWeapon", (d, p) => { Item(d, "weaponDatas", p[0])["weaponCount"] = p[1]; d["gold"] = p[2]; } },
            { "DiamondBuyWeapon", (d, p) => { Item(d, "weaponDatas", p[0])["weaponCount"] = p[1]; d["diamond"] = p[2]; } },
            { "UnlockSeason", (d, p) => { Item(d, "seasonDatas", p[0])["isLock"] = p[1]; Level(d, p[0], 0)["isLock"] = p[1]; d["diamond"] = p[2]; } },
            { "UnlockCheckpoint", (d, p) => { Set(Level(d, p[0], (int)p[1]), "isLock", p[2], "isNew", true); d["diamond"] = p[3]; } },
            { "DiamondBuyGold", (d, p) => { d["diamond"] = p[0]; d["gold"] = p[1]; } },
            { "CheckpointEnd", CheckpointEnd },
            { "CompetitionEnd", CompetitionEnd },
            { "LoginCountChange", (d, p) => Set(d, "loginCount", p[0], "getrewardyear", p[1], "getrewardweekofyear", p[2], "getrewarddayofweek", p[3]) },
            { "BuyLargeSpree", (d, p) => { Item(d, "weaponDatas", 3)["weaponCount"] = p[0]; Props(d, p, 1, 6, 1, 5); } },
            { "MissileSpree", (d, p) => Props(d, p, 0, 6, 3, 4) },
            { "GoldSpree", (d, p) => { d["gold"] = p[0]; Props(d, p, 1, 2, 1, 3); } },
            { "WeaponSpree", (d, p) => { Weapons(d, p, 0, 3, 1, 2); d["gold"] = p[3]; } },
            { "BlessSpree", (d, p) => { Set(d, "diamond", p[0], "gold", p[1]); Item(d, "weaponDatas", 3)["weaponCount"] = p[2]; Item(d, "propDatas", 6)["propCount"] = p[3]; } },
        };
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 1 && args[0] == "--port" ? int.Parse(args[1]) : 8080;
        var server = new GameServer();
        server.Start(port);
        Console.WriteLine("game server at " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }

    // Starts on 127.0.0.1 (port 0: a free one) and returns the address to give InterfaceForServer.url.
    public string Start(int port = 0)
    {
        if (port == 0)
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        Url = "http://127.0.0.1:" + port + "/";
        listener.Prefixes.Add(Url);
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
        return Url;
    }

    public void Stop()
    {
        listener.Close();
    }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try
            {
                context = listener.GetContext();
            }
            catch (Exception)
            {
                return;
            }
            string form = new StreamReader(context.Request.InputStream).ReadToEnd();
            var fields = HttpUtility.ParseQueryString(form);
            JObject answer;
            lock (players)
                answer = Answer(fields["A"], JArray.Parse(fields["P"] ?? "[]"), fields["username"] + "\n" + fields["pwd"]);
            context.Response.StatusCode = answer == null ? 404 : 200;
            using (var writer = new StreamWriter(context.Response.OutputStream))
                writer.Write(answer == null ? "unknown action" : answer.ToString());
        }
    }

    // The answer to one request; null for an action the server does not know.
    JObject Answer(string action, JArray p, string player)
    {
        JObject data;
        players.TryGetValue(player, out data);
        switch (action)
        {
            case "Login":
                return Message(data == null ? "not exist" : "exist", data == null ? (JToken)string.Empty : data);
            case "PostAllInfo":
                players[player] = JObject.Parse((string)p[0]);
                return Message("ok");
            case "GetAllInfo":
                return data == null ? Message("not exist") : Message("ok", data);
            case "GetTime":
                return Message("ok", Today());
        }
        Action<JObject, JArray> change;
        if (!changes.TryGetValue(action, out change))
            return Online(action, p, player, data);
        if (data == null)
            return Message("not exist");
        change(data, p);
        return Message("ok");
    }

    static JObject Message(string message, JToken result = null)
    {
        var answer = new JObject { ["message"] = message };
        if (result != null)
            answer["result"] = result;
        return answer;
    }

    // Year, week of the year (weeks start on Monday) and day of the week (Monday 1 ... Sunday 7).
    JObject Today()
    {
        DateTime now = Clock();
        int week = new GregorianCalendar().GetWeekOfYear(now, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
        int day = now.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)now.DayOfWeek;
        return new JObject { ["year"] = now.Year, ["week"] = week, ["day"] = day };
    }

    static JObject Item(JObject d, string array, JToken index)
    {
        return (JObject)d[array][(int)index];
    }

    static JObject Level(JObject d, JToken season, int level)
    {
        return (JObject)Item(d, "seasonDatas", season)["checkpointDatas"][level];
    }

    static JObject Unit(JObject d, JToken motor, int unit)
    {
        return (JObject)Item(d, "userMotorDatas", motor)["MotorUnits"][unit];
    }

    static JObject Set(JObject o, params object[] pairs)
    {
        for (int i = 0; i < pairs.Length; i += 2)
            o[(string)pairs[i]] = JToken.FromObject(pairs[i + 1]);
        return o;
    }

    static void UnlockMotor(JObject d, JArray p)
    {
        Set(Item(d, "userMotorDatas", p[0]), "islock", p[1], "isHired", p[1]);
    }

    // Sets the counts of the props named by index from p[first], p[first+1], ...
    static void Props(JObject d, JArray p, int first, params int[] props)
    {
        for (int i = 0; i < props.Length; i++)
            Item(d, "propDatas", props[i])["propCount"] = p[first + i];
    }

    static void Weapons(JObject d, JArray p, int first, params int[] weapons)
    {
        for (int i = 0; i < weapons.Length; i++)
            Item(d, "weaponDatas", weapons[i])["weaponCount"] = p[first + i];
    }

    // seasonindex, checkpointindex, gold, rank, recordtime, task1, task2, props 1-5, motorindex,
    // hiredTimes, weaponindex, weaponCount, motor locked, prop 6, diamond
    static void CheckpointEnd(JObject d, JArray p)
    {
        JObject level = Level(d, p[0], (int)p[1]);
        Set(level, "playerRank", p[3], "recordTime", p[4], "isNew", false);
        level["tasks"][0]["isFinished"] = p[5];
        level["tasks"][1]["isFinished"] = p[6];
        for (int i = 1; i <= 5; i++)
            Item(d, "propDatas", i)["propCount"] = p[6 + i];
        Set(Item(d, "userMotorDatas", p[12]), "hiredTimes", p[13], "isHired", (int)p[13] > 0, "islock", p[16]);
        Item(d, "weaponDatas", p[14])["weaponCount"] = p[15];
        Item(d, "propDatas", 6)["propCount"] = p[17];
        Set(d, "gold", p[2], "diamond", p[18]);
    }

    // gold, props 1-5, motorindex, hiredTimes, weaponindex, weaponCount, motor locked, diamond, prop 6
    static void CompetitionEnd(JObject d, JArray p)
    {
        Props(d, p, 1, 1, 2, 3, 4, 5);
        Set(Item(d, "userMotorDatas", p[6]), "hiredTimes", p[7], "isHired", (int)p[7] > 0, "islock", p[10]);
        Item(d, "weaponDatas", p[8])["weaponCount"] = p[9];
        Item(d, "propDatas", 6)["propCount"] = p[12];
        Set(d, "gold", p[0], "diamond", p[11]);
    }
}
