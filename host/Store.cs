// The store: its four tabs (diamonds, gold, gift packs, motors), the buttons that open it, the gift-pack
// dialogs, the purchase dialogs and the gift-code input.
using System.Collections.Generic;
using UnityEngine;
using static Build;

partial class MenuScene
{
    void Store()
    {
        GameObject storePanel = Menu(MenuType.STORE);
        GameObject main = Menu(MenuType.MAIN);
        // StoreButton and the three gift-pack buttons go on the MAIN menu. The gold and diamond
        // openers go on the top board, each given menuRoot and the store.
        var storeButton = Add<StoreButton>("StoreButton", main);
        storeButton.storeController = store;
        storeButton.sideLight = Sprite("StoreLight", storeButton.gameObject, "Button_Light").gameObject;
        storeButton.gameObject.AddComponent<UIButton>();
        Add<FirstSpreeButton>("FirstSpreeButton", main).gameObject.AddComponent<UIButton>();
        Add<BigSpreeButton>("BigSpreeButton", main).gameObject.AddComponent<UIButton>();
        Add<ValueSpreeButton>("ValueSpreeButton", main).gameObject.AddComponent<UIButton>();
        GameObject top = topBoard.gameObject;
        var openGold = Add<OpenGoldButton>("OpenGoldButton", top);
        openGold.rootController = menuRoot;
        openGold.storeController = store;
        openGold.gameObject.AddComponent<UIButton>();
        var openDiamond = Add<OpenDiamondButton>("OpenDiamondButton", top);
        openDiamond.rootController = menuRoot;
        openDiamond.storeController = store;
        openDiamond.gameObject.AddComponent<UIButton>();

        var diamondRows = new List<BuyDiamondButton>();
        GameObject diamonds = Obj("DiamondRows", storePanel);
        // Inspector.diamondPays, diamondPayCodes and diamondGifts are read in parallel by i, so
        // the latter two must be at least as long as the first. For a pay of 6 the row would be
        // named Diamond6Yuan.
        for (int i = 0; i < Inspector.diamondPays.Length; i++)
        {
            var row = Add<BuyDiamondButton>("Diamond" + Inspector.diamondPays[i] + "Yuan", diamonds);
            row.payCost = Cost(CostType.Yuan, Inspector.diamondPays[i], Inspector.diamondPayCodes[i]);
            // A gift of 0 turns the handsel cost into CostType.None with amount 0, so only rows
            // with a positive gift carry a diamond bonus.
            row.handselCost = Cost(Inspector.diamondGifts[i] > 0 ? CostType.Diamond : CostType.None, Inspector.diamondGifts[i]);
            row.buyCountLabel = Label("BuyCount", row.gameObject);
            row.handselCountLabel = Label("HandselCount", row.gameObject);
            row.payCountLabel = Label("PayCount", row.gameObject);
            // Every row gets a hot tag sprite, but only row 0 is marked hot.
            row.hotTag = Sprite("HotTag", row.gameObject, "Tag_Hot").gameObject;
            row.isHot = i == 0;
            row.gameObject.AddComponent<UIButton>();
            // Rows whose pay code is 5 or 4 get an extra label reading "gift motor". The other
            // rows leave tips unset.
            if (row.payCost.payCode == "5" || row.payCost.payCode == "4")
                row.tips = Label("GiftTips", row.gameObject, "送赛车").gameObject;
            diamondRows.Add(row);
        }
        // Find picks the code 5 row and then the code 4 row, so both codes must be among
        // diamondPayCodes: a missing one gives null, and .gameObject then throws. Yuan6 gets the
        // second entry, the code 4 row.
        giveMotorButton.Yuan = new[] { diamondRows.Find(r => r.payCost.payCode == "5").gameObject, diamondRows.Find(r => r.payCost.payCode == "4").gameObject };
        dialogRoot.Yuan6 = giveMotorButton.Yuan[1];

        GameObject gold = Obj("GoldRows", storePanel);
        for (int i = 0; i < Inspector.goldPays.Length; i++)
        {
            var row = Add<BuyGoldButton>("Gold" + Inspector.goldPays[i] + "Diamond", gold);
            // Gold rows cost diamonds and give gold. Unlike diamond rows, their UIButton also
            // carries a BuyGold delegate, so a tap sends the OnClick message and then calls
            // BuyGold, as UICamera.Tap does both.
            row.payCost = Cost(CostType.Diamond, Inspector.goldPays[i]);
            row.handselCost = Cost(Inspector.goldGifts[i] > 0 ? CostType.Gold : CostType.None, Inspector.goldGifts[i]);
            row.buyCountLabel = Label("BuyCount", row.gameObject);
            row.handselCountLabel = Label("HandselCount", row.gameObject);
            row.payCountLabel = Label("PayCount", row.gameObject);
            row.gameObject.AddComponent<UIButton>().onClick.Add(On(row, "BuyGold"));
        }

        GameObject motors = Obj("MotorPromoRows", storePanel);
        foreach (int index in Inspector.promoMotors)
        {
            var row = Add<BuyMotorPromoButton>("MotorPromo" + index, motors);
            // index is a position in motorShow.Motors, which is display order, not a
            // MotorData.motorIndex. An index past the end of the array throws.
            row.motorData = motorShow.Motors[index].GetComponent<MotorData>();
            row.uiButton = row.gameObject.AddComponent<UIButton>();
            row.priceLabel = Label("Price", row.gameObject);
            row.icon = Sprite("YuanIcon", row.gameObject, "Icon_Yuan").gameObject;
            row.tip = Label("Owned", row.gameObject, "已拥有").gameObject;
        }

        GameObject spreeRows = Obj("SpreeRows", storePanel);
        var spreeDatas = new SpreeData[Inspector.sprees.Length];
        for (int i = 0; i < spreeDatas.Length; i++)
        {
            // Spree builds the pack's dialog and its SpreeData first. The row only points at that
            // data and calls ShowSpree on a tap.
            spreeDatas[i] = Spree(i);
            var row = Add<BuySpreeButton>(Inspector.sprees[i] + "Row", spreeRows);
            row.spreeType = Inspector.sprees[i];
            row.spreeData = spreeDatas[i];
            row.payCountLabel = Label("PayCount", row.gameObject);
            row.gameObject.AddComponent<UIButton>().onClick.Add(On(row, "ShowSpree"));
        }

        GameObject spreeSuccess = Dialog(DialogType.SpreeSuccess);
        var successDialog = spreeSuccess.AddComponent<SpreeSuccessDialog>();
        successDialog.titleLabel = Label("SpreeSuccessTitle", spreeSuccess);
        successDialog.tips = Obj("SpreeSuccessTips", spreeSuccess);
        successDialog.tipsLabel = Label("SpreeSuccessTipsLabel", successDialog.tips);
        // The success dialog gets four item containers, whatever the gift packs hold.
        successDialog.containers = Containers(spreeSuccess, 4);
        Button("SpreeSuccessCloseButton", spreeSuccess, On(dialogRoot, "CloseDialog"));

        GameObject bless = Obj("BlessSpreeReward", Dialog(DialogType.BlessSpree));
        var blessButton = bless.AddComponent<BuyBlessSpreeButton>();
        // Index 6 needs at least seven sprees. The bless reward takes that pack's buyCost.
        blessButton.payCost = spreeDatas[6].buyCost;

        GameObject exchange = Dialog(DialogType.ExchangeInput);
        var input = exchange.AddComponent<ExchangeInputDialog>();
        input.dialogController = dialogRoot;
        input.errorLabel = Label("ExchangeError", exchange, "兑换码无效").gameObject;
        input.exchangeInput = Add<UIInput>("ExchangeCodeInput", exchange);
        input.exchangeInput.label = Label("ExchangeCode", input.exchangeInput.gameObject);
        // The exchange dialog is linked to gift pack 2 as spree360, to the first six packs, to
        // every diamond row, and to the motors at the display positions listed in
        // Inspector.exchangeMotors.
        input.spree360 = spreeDatas[2];
        input.buyDiamond = diamondRows.ToArray();
        input.buySpree = System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4, 5 }, i => spreeDatas[i]);
        input.buyMotor = System.Array.ConvertAll(Inspector.exchangeMotors, i => motorShow.Motors[i].GetComponent<MotorData>());
        input.buyBlessSpree = blessButton;
        Button("ExchangeOKButton", exchange, On(input, "Exchange"));
        Button("ExchangeCloseButton", exchange, On(dialogRoot, "CloseDialog"));
        var exchangeButton = Add<ExchangeButton>("ExchangeButton", storePanel);
        exchangeButton.dialogController = dialogRoot;
        exchangeButton.gameObject.AddComponent<UIButton>();
    }

    // A gift-pack dialog with its items, price and buy and close buttons.
    SpreeData Spree(int index)
    {
        // Every Inspector spree array is read at the same index. spreeItems[index] and
        // spreeCounts[index] are read in parallel by item, so each counts row must be at least as
        // long as its items row.
        DialogType type = Inspector.sprees[index];
        GameObject dialog = Dialog(type);
        var spree = Add<SpreeData>(type + "Data", dialog);
        spree.buyCost = Cost(CostType.Yuan, Inspector.spreeCosts[index], Inspector.spreeCodes[index]);
        spree.originCost = Inspector.spreeOrigins[index];
        spree.nowCountLabel = Label("NowPrice", spree.gameObject);
        spree.originCountLabel = Label("OriginPrice", spree.gameObject);
        spree.isFirst = type == DialogType.FirstSpree;
        spree.isBig = type == DialogType.BigSpree;
        SpreeType[] types = Inspector.spreeItems[index];
        spree.items = new SpreeItem[types.Length];
        for (int i = 0; i < types.Length; i++)
            spree.items[i] = new SpreeItem { type = types[i], count = Inspector.spreeCounts[index][i] };
        // There is one container per item, named from Item1 upward, so a pack with three items
        // gets Item1 to Item3.
        spree.containers = Containers(spree.gameObject, types.Length);
        Button(type + "BuyButton", dialog, On(spree, "CostSpree"));
        // BigSpree's close button carries two delegates, CloseDialog and then TimeToBuyYuan6,
        // which EventDelegate.Execute runs in that order. Other packs only close.
        if (type == DialogType.BigSpree)
            Button(type + "CloseButton", dialog, On(dialogRoot, "CloseDialog"), On(dialogRoot, "TimeToBuyYuan6"));
        else
            Button(type + "CloseButton", dialog, On(dialogRoot, "CloseDialog"));
        return spree;
    }

    /// <summary>
    /// Each ItemN object holds an Icon sprite, a Count label and a Tag_Handsel sprite, and the last
    /// is kept as a GameObject.
    /// </summary>
    static SpreeContainer[] Containers(GameObject parent, int count)
    {
        var containers = new SpreeContainer[count];
        for (int i = 0; i < count; i++)
        {
            GameObject item = Obj("Item" + (i + 1), parent);
            containers[i] = new SpreeContainer
            {
                iconSprite = Sprite("Icon", item),
                countLabel = Label("Count", item),
                handselTag = Sprite("HandselTag", item, "Tag_Handsel").gameObject
            };
        }
        return containers;
    }
}
