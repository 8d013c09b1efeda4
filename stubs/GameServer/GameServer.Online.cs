// Stand-in for the game's web server, its online part: competitions, nicknames, rankings, competition
// rewards, the prize delivery details (phone and address), gift codes and notices. Not rebuilt: it lets
// the scripts run. The competitions (each ends "days" after the server starts; a negative count has
// ended), other players' results ("rivals"), the gift codes (a count per reward type, as the client's
// exchangeRewardsArray) and the notices come from ServerData.json beside the server. What a player posts
// is kept in memory in an online record: nickname, phone, address, the codes used, and per competition
// the best time, its motor, whether first, and whether the reward was taken. Rewards taken (GetAward, a
// gift code) are added to the player's save too, as the client adds them to its own data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

public partial class GameServer
{
    JObject serverData;
    readonly Dictionary<string, JObject> online = new Dictionary<string, JObject>();

    void LoadServerData()
    {
        string folder = Path.GetDirectoryName(typeof(GameServer).Assembly.Location);
        serverData = JObject.Parse(File.ReadAllText(Path.Combine(folder, "ServerData.json")));
        long now = new DateTimeOffset(Clock()).ToUnixTimeSeconds();
        foreach (JObject competition in serverData["competitions"])
            competition["finishTime"] = now + (long)competition["days"] * 86400;
        JArray rivals = (JArray)serverData["rivals"];
        for (int i = 0; i < rivals.Count; i++)
            online["rival " + i] = (JObject)rivals[i];
    }

    // The answer to an online action; null for another action.
    JObject Online(string action, JArray p, string player, JObject save)
    {
        JObject record;
        if (!online.TryGetValue(player, out record))
            online[player] = record = new JObject { ["results"] = new JObject(), ["codes"] = new JArray() };
        switch (action)
        {
            case "GetCompetitionInfo":
                var running = new JArray(serverData["competitions"].Where(c => !Ended(c)));
                return running.Count > 0 ? Message("hasCompetition", running) : Message("no competition");
            case "GetNickName":
                return record["nickname"] != null ? Message("hasNickName", record["nickname"]) : Message("no nickname");
            case "PostNickName":
                if (online.Any(o => o.Key != player && (string)o.Value["nickname"] == (string)p[0]))
                    return Message("existNickName");
                record["nickname"] = p[0];
                return Message("ok");
            case "PostCompetitionInfo":
                // actId, time, motorIndex, isFirst: the best time and its motor are kept; first once is first.
                var result = (JObject)Result(record, p[0]);
                if (result == null)
                    record["results"][(string)p[0]] = result = new JObject { ["isFirst"] = 0 };
                if (result["recordTime"] == null || (float)p[1] < (float)result["recordTime"])
                    Set(result, "recordTime", p[1], "motorId", p[2]);
                result["isFirst"] = Math.Max((int)result["isFirst"], (int)p[3]);
                return Message("ok");
            case "GetCompetitionRank":
                var ranking = new JArray();
                foreach (var o in Ranking(p[0]))
                {
                    JToken r = Result(o.Value, p[0]);
                    ranking.Add(new JObject { ["nickName"] = o.Value["nickname"], ["motorId"] = r["motorId"], ["ranking"] = ranking.Count + 1, ["recordTime"] = r["recordTime"] });
                }
                return ranking.Count > 0 ? Message("hasPlayersRanking", ranking) : Message("no ranking");
            case "GetPlayerRanking":
                // [rank, best time, isFirst]
                JToken mine = Result(record, p[0]);
                if (mine == null)
                    return Message("no ranking");
                return Message("hasMyRanking", new JArray(Rank(p[0], player), mine["recordTime"], mine["isFirst"]));
            case "GetCompetitionReward":
                var rewards = new JArray(serverData["competitions"].Where(c => Owed(c, record)).SelectMany(c => Rewards(c, player)));
                return rewards.Count > 0 ? Message("hasReward", rewards) : Message("no reward");
            case "GetAward":
                // The client's CalculatedRewardInfo: actId, then a count per reward type (the server gives its own).
                JToken competition = serverData["competitions"].FirstOrDefault(c => (int)c["actId"] == (int)p[0]);
                if (competition == null || !Owed(competition, record))
                    return Message("no reward");
                Result(record, p[0])["awarded"] = true;
                foreach (JObject reward in Rewards(competition, player))
                    Give(save, (int)reward["awardtype"], (int)reward["awardcount"]);
                return Message("ok");
            case "GetTelAndAddress":
                return Message("ok", new JObject { ["nickname"] = record["nickname"], ["phone"] = record["phone"], ["address"] = record["address"] });
            case "PostTelAndAddress":
                Set(record, "phone", p[0], "address", p[1]);
                return Message("ok");
            case "PostExchangeCode":
                JToken counts = serverData["codes"][(string)p[0]];
                if (counts == null || record["codes"].Any(c => (string)c == (string)p[0]))
                    return Message("no exchange code");
                ((JArray)record["codes"]).Add(p[0]);
                for (int i = 0; i < counts.Count(); i++)
                    Give(save, i, (int)counts[i]);
                return Message("hasExchangeCode", counts);
            case "GetNoticeInfo":
                JArray notices = (JArray)serverData["notices"];
                return notices.Count > 0 ? Message("has notice", notices) : Message("no notice");
        }
        return null;
    }

    bool Ended(JToken competition)
    {
        return (long)competition["finishTime"] <= new DateTimeOffset(Clock()).ToUnixTimeSeconds();
    }

    // An ended competition the player raced and whose reward was not taken.
    bool Owed(JToken competition, JObject record)
    {
        JToken result = Result(record, competition["actId"]);
        return Ended(competition) && result != null && result["awarded"] == null;
    }

    static JToken Result(JObject record, JToken actId)
    {
        return record["results"][(string)actId];
    }

    // The players who raced a competition, best time first.
    List<KeyValuePair<string, JObject>> Ranking(JToken actId)
    {
        return online.Where(o => Result(o.Value, actId) != null).OrderBy(o => (float)Result(o.Value, actId)["recordTime"]).ToList();
    }

    int Rank(JToken actId, string player)
    {
        return Ranking(actId).FindIndex(o => o.Key == player) + 1;
    }

    // The award rows the player's result meets, as CompetitionFinishReward rows: within a rank, or
    // condition 0 (finished), 1 (first) or 2 (time within timebefore).
    IEnumerable<JObject> Rewards(JToken competition, string player)
    {
        JToken result = Result(online[player], competition["actId"]);
        int rank = Rank(competition["actId"], player);
        foreach (JToken award in competition["award"])
        {
            int ranking = (int)award["ranking"], condition = (int)award["condition"];
            if (ranking > 0 ? rank <= ranking : condition == 0 || condition == 1 && (int)result["isFirst"] > 0
                || condition == 2 && (float)result["recordTime"] <= float.Parse((string)award["timebefore"]))
                yield return new JObject { ["actid"] = competition["actId"], ["awardtype"] = award["awardtype"],
                    ["awardcount"] = award["awardcount"], ["actmap"] = competition["actMap"], ["actname"] = competition["actName"] };
        }
    }

    // Adds a reward of one type to the save, as CommonUtil.setLocalRewardByType: gold, diamond, missile
    // (prop 6), props 1-5, weapons 3, 2, 1, a motor unlocked, the first seasons unlocked.
    static void Give(JObject d, int type, int count)
    {
        if (d == null || count <= 0)
            return;
        if (type <= 1)
            Add(d, type == 0 ? "gold" : "diamond", count);
        else if (type <= 7)
            Add(Item(d, "propDatas", type == 2 ? 6 : type - 2), "propCount", count);
        else if (type <= 10)
            Add(Item(d, "weaponDatas", 11 - type), "weaponCount", count);
        else if (type == 11)
            Item(d, "userMotorDatas", count)["islock"] = false;
        else
            for (int i = 0; i < count; i++)
                Item(d, "seasonDatas", i)["isLock"] = false;
    }

    static void Add(JObject o, string key, int count)
    {
        o[key] = (int)o[key] + count;
    }
}
