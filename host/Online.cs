// The online part: the competitions (summary, a competition's details and rewards, its ranking, the
// motor chosen for it), the nickname, finished competitions' rewards, prize delivery, server gift codes,
// notices and the dialogs of a missing network or server; and the prefabs their scripts load by name.
using UnityEngine;
using static Build;

partial class MenuScene
{
    void Online()
    {
        // The competition and notice buttons sit on MAIN; each count label is a child of its
        // number sprite, so hiding the sprite hides the count.
        GameObject main = Menu(MenuType.MAIN);
        var competition = Add<CompetitionButton>("CompetitionButton", main);
        competition.rootController = menuRoot;
        competition.sideLight = Sprite("CompetitionLight", competition.gameObject, "Button_Light").gameObject;
        competition.Number = Sprite("CompetitionNumber", competition.gameObject, "Number_BG").gameObject;
        competition.newCompNumLabel = Label("CompetitionNumberLabel", competition.Number);
        competition.gameObject.AddComponent<UIButton>();
        var notice = Add<ShowNoticeInfoButton>("ShowNoticeInfoButton", main);
        notice.Number = Sprite("NoticeNumber", notice.gameObject, "Number_BG").gameObject;
        notice.NewNoticeInfoNum = Label("NoticeNumberLabel", notice.Number);
        notice.gameObject.AddComponent<UIButton>();

        // The nickname dialog's three message labels are stored on the OK button as GameObjects,
        // not as labels.
        GameObject nick = Dialog(DialogType.NickNameInput);
        var nickOK = Add<NickNameOKButton>("NickNameOKButton", nick);
        nickOK.nickName = TextInput("NickNameInput", nick);
        nickOK.errorLabel = Label("NickNameError", nick, "昵称需为2-8个字").gameObject;
        nickOK.existNickNameLabel = Label("NickNameExist", nick, "该昵称已被使用").gameObject;
        nickOK.limitedLabel = Label("NickNameLimited", nick, "昵称含有敏感词").gameObject;
        nickOK.gameObject.AddComponent<UIButton>();
        // Closing goes through the dialog root, as for the other dialogs here.
        Button("NickNameCloseButton", nick, On(dialogRoot, "CloseDialog"));

        GameObject summary = Menu(MenuType.COMPETITIONSUMMARY);
        var summaryController = summary.AddComponent<CompetitionSummaryController>();
        // The summary keeps its grid as a GameObject.
        summaryController.Grid = Add<UIBetterGrid>("SummaryGrid", summary).gameObject;
        summaryController.Nickname = Label("Nickname", summary);
        Add<ExchangeCompetitionRewardButton>("ExchangeCompetitionRewardButton", summary).gameObject.AddComponent<UIButton>();
        Add<GetRewardButton>("GetRewardButton", summary).gameObject.AddComponent<UIButton>();

        // CompetitionDetails fills the COMPETITIONDETAILS menu; the ranking menu is built after
        // it.
        CompetitionDetails();
        GameObject ranking = Menu(MenuType.COMPETITIONLIST);
        var list = ranking.AddComponent<CompetitionListController>();
        list.competitionName = Label("CompetitionName", ranking);
        list.myRank = Label("MyRank", ranking);
        list.bestRecord = Label("BestRecord", ranking);
        list.scrollView = Add<UIScrollView>("RankingView", ranking);
        // The ranking grid sits in a content widget inside the scroll view; the content's tag lets
        // Unity's tag lookups find it.
        GameObject content = Add<UIWidget>("RankingContent", list.scrollView.gameObject).gameObject;
        content.tag = "CompetitionListContent";
        list.grid = Add<UIBetterGrid>("RankingGrid", content).gameObject;

        OnlineDialogs();
    }

    void CompetitionDetails()
    {
        // Two labels are named CompetitionName: one on the details panel for the head controller,
        // one under LeftPart for the left part.
        GameObject details = Menu(MenuType.COMPETITIONDETAILS);
        var head = details.AddComponent<CompetitionDitailsController>();
        head.competitionName = Label("CompetitionName", details);
        head.competitionImage = Sprite("CompetitionImage", details);

        var left = Add<CompetitionDetailLeftPartController>("LeftPart", details);
        left.competitionName = Label("CompetitionName", left.gameObject);
        left.leftTime = Label("LeftTime", left.gameObject);
        // The left part splits into Top, Center and Bottom widgets, each holding one piece: the
        // rank, the competition reward and the rank reward.
        left.top = Add<UIWidget>("Top", left.gameObject).gameObject;
        left.myRank = Label("MyRank", left.top);
        left.center = Add<UIWidget>("Center", left.gameObject).gameObject;
        left.competitionReward = Add<UIWidget>("CompetitionReward", left.center).gameObject;
        left.bottom = Add<UIWidget>("Bottom", left.gameObject).gameObject;
        left.rankReward = Add<UIWidget>("RankReward", left.bottom).gameObject;

        var rewards = Add<CompetitionRewardScrollViewController>("RewardView", details);
        // Both reward grids sit under RewardView: finishGrid for the finish rewards, fatherGrid
        // for the top rewards.
        rewards.finishGrid = Add<UIBetterGrid>("FinishRewards", rewards.gameObject).gameObject;
        rewards.fatherGrid = Add<UIBetterGrid>("TopRewards", rewards.gameObject).gameObject;

        // Both detail buttons get the menu root and a UIButton.
        var showList = Add<ShowCompetitionListButton>("ShowCompetitionListButton", details);
        showList.rootController = menuRoot;
        showList.gameObject.AddComponent<UIButton>();
        var start = Add<StartCompetitionButton>("StartCompetitionButton", details);
        start.rootController = menuRoot;
        start.gameObject.AddComponent<UIButton>();
    }

    void OnlineDialogs()
    {
        // Each reward dialog keeps its grid as a GameObject and closes through the dialog root.
        GameObject getReward = Dialog(DialogType.GetReward);
        getReward.AddComponent<GetRewardDialog>().grid = Add<UIBetterGrid>("GetRewardGrid", getReward).gameObject;
        Button("GetRewardCloseButton", getReward, On(dialogRoot, "CloseDialog"));

        // The prize delivery dialog: three text inputs plus one label per error, each stored as a
        // GameObject; the nickname input also gets a collider, which the OK button keeps.
        GameObject prize = Dialog(DialogType.ExchangeCompetitionReward);
        var send = Add<ExchangeRewardInputOKButton>("ExchangeRewardInputOKButton", prize);
        send.NickName = TextInput("PrizeNickName", prize);
        send.NickNameInputCollider = send.NickName.gameObject.AddComponent<BoxCollider>();
        send.TelNum = TextInput("PrizeTel", prize);
        send.Address = TextInput("PrizeAddress", prize);
        send.TipInfoLabel = Label("PrizeTip", prize, "请填写真实的联系方式，以便寄送奖品").gameObject;
        send.NickNameErrorLabel = Label("PrizeNickNameError", prize, "请先参加比赛").gameObject;
        send.NickNameLimitedLabel = Label("PrizeNickNameLimited", prize, "昵称含有敏感词").gameObject;
        send.TelNumErrorLabel = Label("PrizeTelError", prize, "电话号码格式不正确").gameObject;
        send.AddressErrorLabel = Label("PrizeAddressError", prize, "地址需为10-30个字").gameObject;
        send.gameObject.AddComponent<UIButton>();
        Button("PrizeCloseButton", prize, On(dialogRoot, "CloseDialog"));

        GameObject exchanged = Dialog(DialogType.ExchangeReward);
        exchanged.AddComponent<ExchangeRewardDialog>().grid = Add<UIBetterGrid>("ExchangeRewardGrid", exchanged).gameObject;
        Button("ExchangeRewardCloseButton", exchanged, On(dialogRoot, "CloseDialog"));

        // The server's gift codes are typed into the store's code input.
        var codeInput = Dialog(DialogType.ExchangeInput).GetComponent<ExchangeInputDialog>();
        // GetComponent adds nothing, so the ExchangeInput panel must already carry
        // ExchangeInputDialog when Online runs; Dialog returns the same panel for a type on every
        // call, so this OK button joins the panel an earlier step built.
        var serverCode = Add<ExchangeInputOKButton>("ExchangeInputOKButton", codeInput.gameObject);
        // The OK button reuses the dialog's own input and error label instead of making new ones.
        serverCode.exchangeCode = codeInput.exchangeInput;
        serverCode.errorLabel = codeInput.errorLabel;
        serverCode.gameObject.AddComponent<UIButton>();

        // Notices: titles go in a grid inside a widget, and the body label inside a table under
        // the scroll view; the table and body get tags so tag lookups can find them.
        GameObject notices = Dialog(DialogType.NoticeInfo);
        var noticeDialog = notices.AddComponent<NoticeInfoDialogController>();
        noticeDialog.TitleContent = Add<UIWidget>("NoticeTitles", notices);
        noticeDialog.TitleGrid = Add<UIBetterGrid>("NoticeTitleGrid", noticeDialog.TitleContent.gameObject).gameObject;
        noticeDialog.ScrollView = Add<UIScrollView>("NoticeView", notices);
        GameObject table = Obj("NoticeTable", noticeDialog.ScrollView.gameObject);
        table.tag = "NoticeInfoDialogTable";
        noticeDialog.body = Label("NoticeBody", table);
        noticeDialog.body.tag = "NoticeInfoDialogLabel";
        Add<CloseNoticeInfoButton>("CloseNoticeInfoButton", notices).gameObject.AddComponent<UIButton>();

        // These four dialogs get only a close button, named from the type, so NoConnection gives
        // NoConnectionCloseButton.
        foreach (DialogType type in new[] { DialogType.NoneOfComp, DialogType.NoneOfNoticeInfo, DialogType.NoConnection, DialogType.Timeout })
            Button(type + "CloseButton", Dialog(type), On(dialogRoot, "CloseDialog"));
    }

    /// <summary>
    /// Makes an input whose label child is named after it: PrizeTel gets PrizeTelLabel.
    /// </summary>
    static UIInput TextInput(string name, GameObject parent)
    {
        UIInput input = Add<UIInput>(name, parent);
        input.label = Label(name + "Label", input.gameObject);
        return input;
    }
}

static partial class Scenes
{
    // The prefabs the online scripts load with Resources.Load.
    static void OnlinePrefabs()
    {
        // Each call registers a factory under a name; each lambda builds a new object tree every
        // time it runs and returns that tree's root.
        EngineDriver.RegisterPrefab("CompetitionSummary", () =>
        {
            var item = Add<ShowCompetitionDetailButton>("CompetitionSummary");
            item.competitionImage = Sprite("Map", item.gameObject);
            item.competitionName = Label("Name", item.gameObject);
            item.compeitionLeftTime = Label("LeftTime", item.gameObject);
            item.gameObject.AddComponent<UIButton>();
            return item.gameObject;
        });
        EngineDriver.RegisterPrefab("CompetitionFinishSummary", () =>
        {
            var item = Add<GetCompetitionRewardButton>("CompetitionFinishSummary");
            item.competitionImage = Sprite("Map", item.gameObject);
            item.competitionName = Label("Name", item.gameObject);
            item.giftIcon = Sprite("GiftIcon", item.gameObject, "Icon_Gift").gameObject;
            // The gift icon and the received label both start inactive.
            item.giftIcon.SetActive(false);
            item.haveGet = Label("HaveGet", item.gameObject, "已领取").gameObject;
            item.haveGet.SetActive(false);
            item.gameObject.AddComponent<UIButton>();
            return item.gameObject;
        });
        EngineDriver.RegisterPrefab("CompetitionListItem", () =>
        {
            var item = Add<CompetitionListItem>("CompetitionListItem");
            // List items get a UIWidget on their root object.
            item.gameObject.AddComponent<UIWidget>();
            item.pos = Label("Pos", item.gameObject);
            item.name = Label("Name", item.gameObject);
            item.motor = Label("Motor", item.gameObject);
            item.time = Label("Time", item.gameObject);
            item.background = Sprite("Background", item.gameObject, "Ranking_BG");
            return item.gameObject;
        });
        EngineDriver.RegisterPrefab("RewardItemPrefab", () =>
        {
            var item = Add<RewardItemPrefab>("RewardItem");
            item.gameObject.AddComponent<UIWidget>();
            // Two sprites, background first and frame second.
            item.background = new[] { Sprite("Background", item.gameObject, "Reward_BG"), Sprite("Frame", item.gameObject, "Reward_Frame") };
            item.rewardIcon = Sprite("Icon", item.gameObject);
            item.basicRequirement = Label("Requirement", item.gameObject);
            item.basicRequirementText = Label("RequirementText", item.gameObject);
            item.reward = Label("Reward", item.gameObject);
            item.detailRequirement = Label("Detail", item.gameObject);
            return item.gameObject;
        });
        EngineDriver.RegisterPrefab("ChildContent", () =>
        {
            // A top-reward block: a label and a reward grid of its own.
            var item = Add<ChildContent>("TopReward");
            item.top = Label("Top", item.gameObject);
            item.childGrid = Add<UIBetterGrid>("Rewards", item.gameObject).gameObject;
            return item.gameObject;
        });
        // These two prefabs are a bare label named Reward with no parent, so the label is its own
        // root.
        EngineDriver.RegisterPrefab("TopRewardItem", () => Label("Reward", null).gameObject);
        EngineDriver.RegisterPrefab("CompetitionFinishGiftItem", () => Label("Reward", null).gameObject);
        EngineDriver.RegisterPrefab("FinishedRewardItem", () =>
        {
            var item = Add<FinishedRewardItem>("FinishedReward");
            item.rewardIcon = Sprite("Icon", item.gameObject);
            item.reward = Label("Reward", item.gameObject);
            return item.gameObject;
        });
        EngineDriver.RegisterPrefab("NoticeInfoTitle", () =>
        {
            var item = Add<NoticeInfoTitleButton>("NoticeInfoTitle");
            item.gameObject.AddComponent<UIWidget>();
            item.Title = Label("Title", item.gameObject);
            // The plain and selected backgrounds are stored as GameObjects.
            item.BG = Sprite("BG", item.gameObject, "Notice_Title").gameObject;
            item.SelectedBG = Sprite("SelectedBG", item.gameObject, "Notice_Title_Selected").gameObject;
            item.gameObject.AddComponent<UIButton>();
            return item.gameObject;
        });
    }
}
