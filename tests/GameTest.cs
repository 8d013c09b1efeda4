// What the tests through the host share: a server stand-in of their own, a phone's prefs file, and a
// returning player's save put on the server.
using System;
using System.Globalization;
using System.IO;
using AllInfo;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

public class GameTest : IDisposable
{
    protected readonly GameServer server = new GameServer();
    protected readonly string url;
    /// <summary>
    /// Each test instance gets its own prefs file, so tests never share what a phone has stored;
    /// Restart reuses it to keep settings across a new start.
    /// </summary>
    protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public GameTest()
    {
        url = server.Start();
    }

    public void Dispose()
    {
        server.Stop();
        File.Delete(prefs);
    }

    // A returning player's save on the server: past the first-time guide, with the given changes.
    protected void ServerSave(Action<UserAllDatas> change)
    {
        // The save is built from a reset engine and the local defaults, then filed under the
        // phone's Imsi and Imei as username and password.
        EngineDriver.Reset();
        UserAllInfo.allInfo = new UserAllDatas();
        Client.ClientLogin.LoadLocalData();
        UserAllInfo.allInfo.username = Phone.Imsi;
        UserAllInfo.allInfo.pwd = Phone.Imei;
        // Both flags off skip the tutorial race and the menu guide; GuideTests starts a new player
        // without this save instead.
        UserAllInfo.allInfo.SettingDatas.isFirstIntoGame = false;
        UserAllInfo.allInfo.SettingDatas.isNeedMenuGuide = false;
        change(UserAllInfo.allInfo);
        Phone.Post(url, "PostAllInfo", JsonConvert.SerializeObject(UserAllInfo.allInfo));
    }

    protected JToken Saved(string key)
    {
        return Phone.Post(url, "GetAllInfo")["result"][key];
    }

    // A returning player's start, signed in today already: the server's notices and the offers (the big
    // spree and a motor promotion) show on entry.
    protected Phone Entering(Action<UserAllDatas> change)
    {
        // The server's clock, not the machine's, so a test that sets server.Clock gets matching
        // dates.
        DateTime today = server.Clock();
        ServerSave(save =>
        {
            save.getrewardyear = today.Year;
            // Week numbers start on Monday; the day counts Monday 1 to Saturday 6 and Sunday 7, so
            // a Sunday gives 7, not the 0 of DayOfWeek.
            save.getrewardweekofyear = new GregorianCalendar().GetWeekOfYear(today, CalendarWeekRule.FirstDay, DayOfWeek.Monday);
            save.getrewarddayofweek = today.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)today.DayOfWeek;
            change(save);
        });
        var phone = new Phone(url, prefs);
        // One second lets entry finish so that the notices and offers are on screen.
        phone.Do("wait 1");
        return phone;
    }

    // The same past the notices, and past the offers unless asked.
    protected Phone Returning(Action<UserAllDatas> change, bool pastOffers = true)
    {
        Phone phone = Entering(change);
        phone.Do("tap CloseNoticeInfoButton");
        if (pastOffers)
            phone.Do("tap MotorPromoCloseButton", "tap BigSpreeCloseButton");
        return phone;
    }

    // A new start of the game on the same phone, past the notice and the offers shown on entry.
    protected Phone Restart(Phone phone)
    {
        // The old phone goes first, so the new one reads the prefs file the old one left.
        phone.Dispose();
        phone = new Phone(url, prefs);
        phone.Do("wait 1", "tap CloseNoticeInfoButton", "tap MotorPromoCloseButton", "tap BigSpreeCloseButton");
        return phone;
    }
}
