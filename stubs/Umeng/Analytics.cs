// Stand-in for the Umeng analytics SDK (Umeng.Analytics and Umeng.GA): nothing is sent anywhere; each
// call is recorded in `Analytics.records` as "Method arg1 arg2 ..." for a test to read.
using System.Collections.Generic;

namespace Umeng
{
    public class Analytics
    {
        public static readonly List<string> records = new List<string>();

        protected static void Record(string method, params object[] args)
        {
            records.Add(args.Length == 0 ? method : method + " " + string.Join(" ", args));
        }

        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) { Record("StartWithAppKeyAndChannelId", appKey, channelId); }
        public static void SetLogEnabled(bool value) { Record("SetLogEnabled", value); }
        public static void Event(string eventId) { Record("Event", eventId); }
        public static void PageBegin(string pageName) { Record("PageBegin", pageName); }
        public static void PageEnd(string pageName) { Record("PageEnd", pageName); }
        public static void FeedBackStart() { Record("FeedBackStart"); }
        public static void SetUpdateOnlyWifi(bool value) { Record("SetUpdateOnlyWifi", value); }
        public static void SetUpdateCheckConfig(bool value) { Record("SetUpdateCheckConfig", value); }
        public static void ForceUpdate() { Record("ForceUpdate"); }
        public static void PushEnable() { Record("PushEnable"); }
        public static void onResume() { Record("onResume"); }
        public static void onPause() { Record("onPause"); }
        public static void onKillProcess() { Record("onKillProcess"); }
    }

    public class GA : Analytics
    {
        public enum BonusSource
        {
            Level = 1,
            Login,
            Spree,
            Task
        }

        public enum PaySource
        {
            移动 = 5
        }

        public static void Bonus(double coin, BonusSource source) { Record("Bonus", coin, source); }
        public static void Bonus(string item, int amount, double price, BonusSource source) { Record("Bonus", item, amount, price, source); }
        public static void Buy(string item, int amount, double price) { Record("Buy", item, amount, price); }
        public static void Use(string item, int amount, double price) { Record("Use", item, amount, price); }
        public static void Pay(double cash, PaySource source, string item, int amount, double price) { Record("Pay", cash, source, item, amount, price); }
        public static void StartLevel(string level) { Record("StartLevel", level); }
        public static void FinishLevel(string level) { Record("FinishLevel", level); }
        public static void FailLevel(string level) { Record("FailLevel", level); }
    }
}
