// Competitions, the nickname, a competition's details and ranking, finished competitions'
// rewards, prize delivery, server gift codes and notices; and the online buttons without network or server.
using System;
using AllInfo;
using Xunit;

/// <summary>
/// Drives the server-backed screens: nickname entry, competition details, ranking and racing,
/// collecting finished-competition rewards, prize delivery, gift codes and notices. It then checks
/// that each online button reports NoConnection with the network off and Timeout with no server or
/// a bad answer.
/// </summary>
public class OnlineTests : GameTest
{
    /// <summary>
    /// The entry test types this nickname with a space in the middle, and both the label and the
    /// server keep it without the space.
    /// </summary>
    const string Nick = "车神小明";

    // A returning player with a nickname on the server, at the competitions' summary.
    Phone Competitions(Action<UserAllDatas> change)
    {
        // The nickname is posted straight to the server before the phone starts, so the
        // competition button opens the summary rather than the nickname dialog.
        Phone.Post(url, "PostNickName", Nick);
        Phone phone = Returning(change);
        phone.Do("tap CompetitionButton", "wait 1");
        return phone;
    }

    // Each tap shows the dialog, which is closed again.
    static void EachShows(Phone phone, string dialog, params string[] taps)
    {
        // For each tap: wait a second, expect the dialog, then close it with its own close button.
        // For example, NoConnection is closed with NoConnectionCloseButton.
        foreach (string tap in taps)
        {
            Assert.Contains("dialog: " + dialog, phone.Do("tap " + tap, "wait 1", "show"));
            phone.Do("tap " + dialog + "CloseButton");
        }
    }

    [Fact]
    public void TheFirstVisitAsksANicknameThenListsTheServersCompetitions()
    {
        Phone phone = Returning(save => { });
        // The menu counts the server's 2 competitions before any are opened.
        Assert.Contains("label CompetitionNumberLabel: 2", phone.Do("show"));
        Assert.Contains("dialog: NickNameInput", phone.Do("tap CompetitionButton", "wait 1", "show"));
        string summary = phone.Do("type NickNameInput 车神 小明", "tap NickNameOKButton", "wait 1", "show");
        Assert.Contains("menu: COMPETITIONSUMMARY", summary);
        Assert.Contains("label Nickname: " + Nick, summary);
        Assert.Contains("label CompetitionSummary/Name: 城市风云赛", summary);
        Assert.Contains("label CompetitionSummary/LeftTime: 2 天 23 小时", summary);
        // Phone.Post asks the server directly, and the "result" field of its answer holds the
        // stored nickname.
        Assert.Equal(Nick, (string)Phone.Post(url, "GetNickName")["result"]);
        phone.Dispose();
    }

    [Fact]
    public void ANicknameTooShortTooLongOrBannedIsRefusedAndATakenOneShowsItsLabel()
    {
        Phone phone = Returning(save => { });
        phone.Do("tap CompetitionButton", "wait 1");
        // A one-character name is too short and a nine-character one too long; both give
        // NickNameError. A banned word gives NickNameLimited instead.
        Assert.Contains("label NickNameError", phone.Do("type NickNameInput 王", "tap NickNameOKButton", "show"));
        Assert.Contains("label NickNameError", phone.Do("type NickNameInput 一二三四五六七八九", "tap NickNameOKButton", "show"));
        Assert.Contains("label NickNameLimited", phone.Do("type NickNameInput 傻逼车手", "tap NickNameOKButton", "show"));
        // None of the refused names reached the server.
        Assert.Equal("no nickname", (string)Phone.Post(url, "GetNickName")["message"]);
        // A name the server already holds keeps the dialog open and shows NickNameExist.
        string taken = phone.Do("type NickNameInput 飞车王", "tap NickNameOKButton", "wait 1", "show");
        Assert.Contains("dialog: NickNameInput", taken);
        Assert.Contains("label NickNameExist", taken);
        phone.Dispose();
    }

    [Fact]
    public void ACompetitionShowsItsDetailsRewardTableAndRanking()
    {
        // A 100-second result is posted for competition 1. It later shows as the player's best
        // record, 01:40.000, at rank 2.
        Phone.Post(url, "PostCompetitionInfo", 1, 100f, 2, 0);
        // Motor 9 is unlocked in the save before the competitions open.
        Phone phone = Competitions(save => save.userMotorDatas[9].islock = false);
        string details = phone.Do("tap CompetitionSummary#1", "wait 1", "show");
        Assert.Contains("menu: COMPETITIONDETAILS", details);
        Assert.Contains("label LeftTime: 比赛剩余 6 天 23 小时", details);
        Assert.Contains("label Top/MyRank: 2", details);
        Assert.Contains("label CompetitionReward/RewardItem/RequirementText: 02:00.000", details);
        Assert.Contains("label RankReward/RewardItem/Detail: 以前 3 名的成绩获得资格！", details);
        Assert.Contains("label FinishRewards/Reward: 导弹道具 2 个", details);
        Assert.Contains("label TopReward/Top: Top 3\nlabel Rewards/Reward: 金币 3000", details);

        string ranking = phone.Do("tap ShowCompetitionListButton", "wait 1", "show");
        Assert.Contains("label COMPETITIONLIST/MyRank: 第 2 名", ranking);
        Assert.Contains("label BestRecord: 01:40.000", ranking);
        // The leader's 01:38.500 beats the player's 100 seconds, which puts the player second.
        Assert.Contains("label Pos: 1\nlabel CompetitionListItem/Name: 飞车王\nlabel Motor: A级宝马幻影\nlabel Time: 01:38.500", ranking);
        Assert.Contains("label Pos: 2\nlabel CompetitionListItem/Name: " + Nick, ranking);

        Assert.Contains("menu: COMPETITIONSELECTMOTOR", phone.Do("tap BackButton", "tap StartCompetitionButton", "show"));
        // isLoadComp is set once the competition's motor choice opens.
        Assert.True((bool)phone.Get("GameData", "isLoadComp"));

        // race in it: END_COMP shows the result and posts it
        phone.Do("tap StartButton", "tap StartButton");
        Assert.Contains("label CurrentName: 城市风云赛", phone.Do("wait 6", "tap PauseButton", "show"));
        // 80 seconds after resuming, the race has ended on END_COMP.
        string end = phone.Do("tap ResumeButton", "wait 80", "show");
        Assert.Contains("menu: END_COMP", end);
        dynamic level = phone.Get("GameData", "selectedLevel");
        // The expected time and rank are built with the game's own CommonUtil formatters, so only
        // the values are compared.
        Assert.Contains("label CompTime: " + phone.Call("CommonUtil", "GetFormatTime", (float)level.OverTime), end);
        Assert.Contains("label CompRank: 第" + phone.Call("CommonUtil", "GetChineseNum", (int)level.OverRank) + "名", end);
        // The server's ranking for competition 1 has the race time at result[1], equal to OverTime
        // to two decimals.
        Assert.Equal((float)level.OverTime, (float)Phone.Post(url, "GetPlayerRanking", 1)["result"][1], 2);
        Assert.Contains("menu: MAIN", phone.Do("tap CompBackButton", "wait 1", "show"));

        // the race's coins are kept on the phone after a restart
        int gold = (int)phone.Get("GameData", "goldCount");
        phone = Restart(phone);
        Assert.Equal(gold, (int)phone.Get("GameData", "goldCount"));
        phone.Dispose();
    }

    [Fact]
    public void AFinishedCompetitionsRewardIsCollectedOnce()
    {
        // Competition 3's result is posted, and the summary then lists it as finished.
        Phone.Post(url, "PostCompetitionInfo", 3, 100.5f, 2, 1);
        Phone phone = Competitions(save => { save.gold = 1000; save.diamond = 10; });
        Assert.Contains("label CompetitionFinishSummary/Name: 大桥争霸赛", phone.Do("show"));
        string reward = phone.Do("tap CompetitionFinishSummary", "wait 1", "show");
        Assert.Contains("dialog: GetReward", reward);
        // The reward is 2800 gold and 10 diamonds, shown one after the other with the gem icon
        // between them.
        Assert.Contains("label Reward: 金币 2800\nsprite FinishedReward/Icon: Icon_Gem\nlabel Reward: 钻石 10", reward);
        Assert.Contains("label HaveGet: 已领取", reward);
        dynamic props = phone.Get("GameData", "propDatas");
        // After the reward, the prop counts at indexes 6 and 3 read 3 and 2.
        Assert.Equal(3, (int)props[6].propCount);
        Assert.Equal(2, (int)props[3].propCount);

        phone.Do("tap GetRewardCloseButton", "tap CompetitionFinishSummary", "wait 1");
        // 1000 + 2800 = 3800 gold and 10 + 10 = 20 diamonds, so the second tap added nothing.
        Assert.Equal(3800, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(20, (int)phone.Get("GameData", "diamondCount"));
        // Once collected, the competition no longer appears in the list.
        Assert.DoesNotContain("大桥争霸赛", phone.Do("tap BackButton", "tap CompetitionButton", "wait 1", "show"));
        // The server answers a repeated GetAward with "no reward".
        Assert.Equal("no reward", (string)Phone.Post(url, "GetAward", 3, 2800, 10)["message"]);
        Assert.Equal(3800, (int)Saved("gold"));
        phone.Dispose();
    }

    [Fact]
    public void PrizeDeliveryChecksThePhoneAndAddressThenPostsThem()
    {
        Phone phone = Competitions(save => { });
        string form = phone.Do("tap ExchangeCompetitionRewardButton", "wait 1", "show");
        Assert.Contains("dialog: ExchangeCompetitionReward", form);
        Assert.Contains("label PrizeNickNameLabel: " + Nick, form);
        // A five-digit phone number is refused.
        Assert.Contains("label PrizeTelError", phone.Do("type PrizeTel 12345", "tap ExchangeRewardInputOKButton", "show"));
        // A number with an area code and a dash passes, while the very short address is refused.
        string address = phone.Do("type PrizeTel 010-12345678", "type PrizeAddress 北京", "tap ExchangeRewardInputOKButton", "show");
        Assert.DoesNotContain("label PrizeTelError", address);
        Assert.Contains("label PrizeAddressError", address);

        phone.Do("type PrizeTel 13800138000", "type PrizeAddress 北京市海淀区中关村大街一号", "tap ExchangeRewardInputOKButton", "wait 1");
        // After a valid post, no dialog is left open.
        Assert.Contains("dialog: None", phone.Do("show"));
        // The server keeps the number and address exactly as typed.
        var posted = Phone.Post(url, "GetTelAndAddress")["result"];
        Assert.Equal("13800138000", (string)posted["phone"]);
        Assert.Equal("北京市海淀区中关村大街一号", (string)posted["address"]);
        phone.Dispose();
    }

    [Fact]
    public void AServerGiftCodeShowsItsRewardsAndAddsThemOnce()
    {
        // 100 gold and 30 diamonds. The code adds 2000 and 20, giving 2100 and 50.
        Phone phone = Returning(save => { save.gold = 100; save.diamond = 30; });
        // The shop opens with two promotion dialogs, which are closed before the exchange button
        // is tapped.
        phone.Do("tap OpenGoldButton", "tap MotorPromoCloseButton", "tap BigSpreeCloseButton", "tap ExchangeButton");
        string wrong = phone.Do("type ExchangeCodeInput NOSUCHCODE", "tap ExchangeInputOKButton", "wait 1", "show");
        Assert.Contains("label ExchangeError: 兑换码无效", wrong);
        // The code is typed with a space and is still accepted.
        string reward = phone.Do("type ExchangeCodeInput FENGYUN 2024", "tap ExchangeInputOKButton", "wait 1", "show");
        Assert.Contains("dialog: ExchangeReward", reward);
        Assert.Contains("label Reward: 金币 2000", reward);
        Assert.Contains("label Reward: 钻石 20", reward);
        Assert.Equal(2100, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(50, (int)phone.Get("GameData", "diamondCount"));
        Assert.Equal(2100, (int)Saved("gold"));

        // The same code without the space is refused this second time, and gold stays at 2100.
        phone.Do("tap ExchangeRewardCloseButton", "tap ExchangeButton", "type ExchangeCodeInput FENGYUN2024", "tap ExchangeInputOKButton", "wait 1");
        Assert.Equal(2100, (int)phone.Get("GameData", "goldCount"));

        // kept on the phone after a restart, and on the server after the next change
        phone = Restart(phone);
        // Gold50Diamond spends all 50 diamonds for 2200 gold: 2100 + 2200 = 4300, leaving 0
        // diamonds. The save then matches, gift gold included.
        phone.Do("tap OpenGoldButton", "tap MotorPromoCloseButton", "tap BigSpreeCloseButton", "tap Gold50Diamond", "wait 1");
        Assert.Equal(4300, (int)phone.Get("GameData", "goldCount"));
        Assert.Equal(0, (int)phone.Get("GameData", "diamondCount"));
        Assert.Equal(4300, (int)Saved("gold"));
        Assert.Equal(0, (int)Saved("diamond"));
        phone.Dispose();
    }

    [Fact]
    public void NoticesShowOnEntryAndFromTheirButtonSwitchTitlesAndCountTheUnread()
    {
        Phone phone = Entering(save => { });
        string entry = phone.Do("show");
        Assert.Contains("dialog: NoticeInfo", entry);
        Assert.Contains("label NoticeBody: 城市风云赛、雪地障碍赛火热进行中，前三名可得丰厚奖励！", entry);
        // Two notices are unread. Reading the second leaves 1, and selecting the third removes the
        // counter.
        Assert.Contains("label NoticeNumberLabel: 2", entry);
        string second = phone.Do("tap NoticeInfoTitle#2", "show");
        Assert.Contains("label NoticeBody: 在商店兑换码中输入FENGYUN2024，领取2000金币和20钻石。", second);
        // The selected title is followed directly by its SelectedBG sprite.
        Assert.Contains("label Title: 兑换码福利\nsprite SelectedBG", second);
        Assert.Contains("label NoticeNumberLabel: 1", second);

        phone.Do("tap CloseNoticeInfoButton", "tap MotorPromoCloseButton", "tap BigSpreeCloseButton");
        string again = phone.Do("tap ShowNoticeInfoButton", "wait 1", "show");
        // Reopening from the button selects the first title again.
        Assert.Contains("label Title: 风云赛开赛\nsprite SelectedBG", again);
        Assert.Contains("label NoticeBody: 城市风云赛", again);
        Assert.DoesNotContain("NoticeNumber", phone.Do("tap NoticeInfoTitle#3", "show"));
        phone.Dispose();
    }

    [Fact]
    public void WithTheNetworkOffEachOnlineButtonShowsNoConnection()
    {
        // A finished competition is posted so that its summary and reward buttons exist to be
        // tapped while offline.
        Phone.Post(url, "PostCompetitionInfo", 3, 100.5f, 2, 1);
        Phone phone = Returning(save => { });
        // The network goes off only after the name is typed, so only the OK request fails.
        phone.Do("tap CompetitionButton", "wait 1", "type NickNameInput " + Nick, "net off");
        EachShows(phone, "NoConnection", "NickNameOKButton");
        // The network comes back to save the nickname and open the delivery form, then goes off
        // again before the form is sent.
        phone.Do("net on", "tap NickNameOKButton", "wait 1", "tap ExchangeCompetitionRewardButton", "wait 1");
        phone.Do("type PrizeTel 13800138000", "type PrizeAddress 北京市海淀区中关村大街一号", "net off");
        EachShows(phone, "NoConnection", "ExchangeRewardInputOKButton");
        phone.Do("tap PrizeCloseButton");
        // Each competition-screen button that needs the server shows NoConnection in turn.
        EachShows(phone, "NoConnection", "ExchangeCompetitionRewardButton", "GetRewardButton", "CompetitionFinishSummary",
            "CompetitionSummary#1", "ShowCompetitionListButton", "BackButton");
        phone.Do("tap BackButton");
        // Back on the main menu, the competition and notice buttons fail the same way.
        EachShows(phone, "NoConnection", "CompetitionButton", "ShowNoticeInfoButton");
        phone.Do("tap OpenGoldButton", "tap MotorPromoCloseButton", "tap BigSpreeCloseButton", "tap ExchangeButton", "type ExchangeCodeInput FENGYUN2024");
        EachShows(phone, "NoConnection", "ExchangeInputOKButton");
        phone.Dispose();
    }

    [Fact]
    public void WithTheServerDownTheOnlineButtonsShowTimeout()
    {
        Phone phone = Returning(save => { });
        phone.Do("tap CompetitionButton", "wait 1", "type NickNameInput " + Nick);
        // Once the server is stopped nothing answers, so requests end in Timeout rather than
        // NoConnection.
        server.Stop();
        EachShows(phone, "Timeout", "NickNameOKButton");
        // This closes the nickname dialog that the failed OK left open.
        phone.Do("tap NickNameCloseButton");
        EachShows(phone, "Timeout", "CompetitionButton", "ShowNoticeInfoButton");

        // an error page in the server's place is no answer either, and the next request still goes
        var page = new System.Net.HttpListener();
        // A listener on the server's url now answers every request with an HTML error body.
        page.Prefixes.Add(url);
        page.Start();
        System.Threading.Tasks.Task.Run(() =>
        {
            // GetContext blocks until the next request. Once page.Close stops the listener, the
            // call throws and the task ends.
            for (System.Net.HttpListenerContext c; (c = page.GetContext()) != null; c.Response.Close())
                c.Response.OutputStream.Write(System.Text.Encoding.UTF8.GetBytes("<html>502 Bad Gateway</html>"));
        });
        // The HTML body is no valid answer, so each button still shows Timeout, and each request
        // is still sent.
        EachShows(phone, "Timeout", "CompetitionButton", "ShowNoticeInfoButton");
        page.Close();
        phone.Dispose();
    }
}
