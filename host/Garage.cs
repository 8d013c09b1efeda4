// The garage: the eleven motors on their carousel and the menus and dialogs that browse, buy, hire,
// upgrade and promote them.
using UnityEngine;
using static Build;

partial class MenuScene
{
    /// <summary>
    /// Kept as a field because GarageMenus wires other controls to this one instance after creating
    /// it: the lock tag and the OtherBuyMotorButton's click both point at it.
    /// </summary>
    BuyMotorButton buyMotor;
    GameObject garageCamera;

    /// <summary>
    /// Builds the 3-D side of the garage under one Garage root and assigns motorShow. GarageMenus,
    /// UnitRows and the level task rows read motorShow afterwards, so this method has to run before
    /// them.
    /// </summary>
    void GarageModels()
    {
        GameObject garage = Obj("Garage", ui);
        // Set before any child is made, because Obj copies the parent's layer only when a child is
        // created. That way every motor, the glow and the camera with its position markers land on
        // GARAGE; changing the layer later would not reach them.
        garage.layer = GARAGE;
        motorShow = garage.AddComponent<MotorShowController>();
        // One slot per motor index. Slot i is filled from the object named after MotorType i, and
        // MotorPoint i in GarageMenus refers back to the same index.
        motorShow.Motors = new GameObject[GameData.motorCount];
        for (int i = 0; i < GameData.motorCount; i++)
        {
            MotorData motor = Add<MotorData>(((MotorType)i).ToString(), garage);
            motorShow.Motors[i] = Inspector.Motor(motor, i).gameObject;
        }
        // Created inactive, with a DestroyEffect whose time is 1; the show controller holds it
        // through updateGlow.
        motorShow.updateGlow = Obj("UpdateGlow", garage, false);
        motorShow.updateGlow.AddComponent<DestroyEffect>().time = 1f;
        var manager = garage.AddComponent<GarageManager>();
        manager.menuController = menuRoot;
        manager.showController = motorShow;

        var camera = Add<MotorCameraController>("GarageCamera", garage);
        garageCamera = camera.gameObject;
        camera.rootController = menuRoot;
        camera.motor = garage;
        // Six empty markers, children of the garage root. Each sits at the parent's origin because
        // Obj parents with worldPositionStays false. The camera's TweenPosition and TweenRotation
        // go on its own object.
        camera.FullPos = Obj("FullPos", garage);
        camera.HalfPos = Obj("HalfPos", garage);
        camera.ShowPos = Obj("ShowPos", garage);
        camera.CompSummeryPos = Obj("CompSummeryPos", garage);
        camera.CompDetailPos = Obj("CompDetailPos", garage);
        camera.CompListPos = Obj("CompListPos", garage);
        camera.tweenPosition = camera.gameObject.AddComponent<TweenPosition>();
        camera.tweenRotation = camera.gameObject.AddComponent<TweenRotation>();
    }

    /// <summary>
    /// Builds the garage's 2-D controls and relies on GarageModels having run, since almost every
    /// component here takes motorShow; it ends by calling UnitRows.
    /// </summary>
    void GarageMenus()
    {
        var garageButton = Add<GarageButton>("GarageButton", Menu(MenuType.MAIN));
        garageButton.rootController = menuRoot;
        garageButton.gameObject.AddComponent<UIButton>();

        GameObject garage = Menu(MenuType.GARAGE);
        var view = Shared("MotorViewButton", MenuType.GARAGE, MenuType.COMPETITIONSELECTMOTOR).AddComponent<MotorViewButton>();
        view.rootController = menuRoot;
        view.showController = motorShow;

        // One MotorInfo object listed for four menu types. HiredTimes is created as its child
        // below, so it is part of that same shared object.
        GameObject info = Shared("MotorInfo", MenuType.GARAGE, MenuType.MOTOR_UPDATE, MenuType.MOTOR_VIEW, MenuType.COMPETITIONSELECTMOTOR);
        var top = info.AddComponent<TopMotorInfoController>();
        top.showController = motorShow;
        top.iconSprite = Sprite("GradeIcon", info);
        top.nameLabel = Label("MotorName", info);
        top.changeEffect = Obj("ChangeEffect", info, false);
        top.changeEffect.AddComponent<DestroyEffect>().time = 0.5f;

        var hired = Add<HiredTimes>("HiredTimes", info);
        hired.showController = motorShow;
        hired.hiredBG = Sprite("HiredBG", hired.gameObject, "Hired_BG").gameObject;
        hired.hiredLabel = Label("HiredLabel", hired.gameObject);

        var points = Add<MotorIndexPoints>("MotorPoints", garage);
        points.showController = motorShow;
        // SelectedPoints[i] is the Selected sprite of MotorPoint i, so the array index matches
        // motorIndex and Motors[i]; for motor 3 that is the sprite under MotorPoint3.
        points.SelectedPoints = new GameObject[GameData.motorCount];
        for (int i = 0; i < GameData.motorCount; i++)
        {
            var point = Add<MotorPoint>("MotorPoint" + i, points.gameObject);
            point.showController = motorShow;
            point.motorIndex = i;
            point.unLockPoint = Sprite("Unlocked", point.gameObject, "Point_Unlock").gameObject;
            point.lockPoint = Sprite("Locked", point.gameObject, "Point_Lock").gameObject;
            points.SelectedPoints[i] = Sprite("Selected", point.gameObject, "Point_Selected").gameObject;
        }

        // The main buy button: its UIButton calls BuyMotor on the BuyMotorButton on the same
        // object. Cost and handsel each get their own four hidden icons from Icons, one per
        // CostType in order.
        GameObject buy = Obj("BuyMotorButton", garage);
        buyMotor = buy.AddComponent<BuyMotorButton>();
        buyMotor.menuController = menuRoot;
        buyMotor.dialogController = dialogRoot;
        buyMotor.showController = motorShow;
        buyMotor.storeController = store;
        buyMotor.uiButton = buy.AddComponent<UIButton>();
        buyMotor.uiButton.onClick.Add(On(buyMotor, "BuyMotor"));
        buyMotor.costLabel = Label("CostLabel", buy);
        buyMotor.costIcons = Icons("CostIcon", buy);
        buyMotor.handselTag = Obj("HandselTag", buy);
        buyMotor.handselLabel = Label("HandselLabel", buyMotor.handselTag);
        buyMotor.handselIcons = Icons("HandselIcon", buyMotor.handselTag);
        buyMotor.sideLight = Sprite("BuyLight", buy, "Button_Light").gameObject;
        buyMotor.tips = Obj("Tips", buy);
        buyMotor.tipsLabel = Label("TipsLabel", buyMotor.tips);
        buyMotor.tipsDownLabel = Label("TipsDownLabel", buyMotor.tips);
        // The promo dialog's controller is given this button, and GarageDialogs later wires the
        // promo's buy button to that controller's ToBuyMotor. So menuRoot.motorPromo has to exist
        // before this line.
        menuRoot.motorPromo.buyMotor = buyMotor;

        var lockTag = Add<MotorLockTag>("MotorLockTag", garage);
        lockTag.showController = motorShow;
        lockTag.buyMotorButton = buyMotor;
        buyMotor.motorLockTag = lockTag;
        lockTag.lockGO = Obj("MotorLock", lockTag.gameObject);
        lockTag.lockIcon = Sprite("MotorLockIcon", lockTag.lockGO, "Icon_Lock").gameObject;
        lockTag.lockIconBG = Sprite("MotorLockIconBG", lockTag.lockGO, "Icon_Lock_BG").gameObject;
        lockTag.lockLightBG = Sprite("MotorLockLight", lockTag.lockGO, "Icon_Lock_Light").gameObject;
        lockTag.lockLightBG.AddComponent<TweenAlpha>();
        lockTag.lockLightBG.AddComponent<TweenScale>();
        lockTag.lockLightBG.AddComponent<TweensReplay>();

        GameObject other = Obj("OtherBuyMotorButton", garage);
        var otherBuy = other.AddComponent<OtherBuyMotorButton>();
        otherBuy.rootController = dialogRoot;
        otherBuy.showController = motorShow;
        otherBuy.uiButton = other.AddComponent<UIButton>();
        // Calls buyMotor.BuyMotor rather than a method of its own, so both buy buttons run the
        // same purchase code; this needs buyMotor created above.
        otherBuy.uiButton.onClick.Add(On(buyMotor, "BuyMotor"));
        otherBuy.costLabel = Label("CostLabel", other);
        otherBuy.costIcons = Icons("CostIcon", other);
        otherBuy.handselTag = Obj("HandselTag", other);
        otherBuy.handselLabel = Label("HandselLabel", otherBuy.handselTag);
        otherBuy.handselIcons = Icons("HandselIcon", otherBuy.handselTag);
        otherBuy.sideLight = Sprite("BuyLight", other, "Button_Light").gameObject;
        otherBuy.tips = Obj("Tips", other);
        otherBuy.tipsLabel = Label("TipsLabel", otherBuy.tips);
        otherBuy.tipsDownLabel = Label("TipsDownLabel", otherBuy.tips);

        GameObject hire = Obj("HireMotorButton", garage);
        var hireButton = hire.AddComponent<HireMotorButton>();
        hireButton.rootController = dialogRoot;
        hireButton.showController = motorShow;
        hireButton.uiButton = hire.AddComponent<UIButton>();
        // Unlike the buy buttons, the hire button calls HireMotor on its own component, and its
        // root controller is the dialog root.
        hireButton.uiButton.onClick.Add(On(hireButton, "HireMotor"));
        hireButton.costIcons = Icons("CostIcon", hire);
        hireButton.costLabel = Label("CostLabel", hire);

        var lottery = Add<LotteryButton>("LotteryButton", garage);
        lottery.rootController = menuRoot;
        lottery.motorController = motorShow;
        lottery.uiButton = lottery.gameObject.AddComponent<UIButton>();
        var otherLottery = Add<OtherLotteryButton>("OtherLotteryButton", garage);
        otherLottery.rootController = menuRoot;
        otherLottery.motorController = motorShow;
        otherLottery.uiButton = otherLottery.gameObject.AddComponent<UIButton>();

        var update = Add<UpdateMotorButton>("UpdateMotorButton", garage);
        update.rootController = menuRoot;
        update.showController = motorShow;
        update.uiButton = update.gameObject.AddComponent<UIButton>();
        var updateMax = Add<UpdateMaxMotorButton>("UpdateMaxMotorButton", garage);
        updateMax.rootController = menuRoot;
        updateMax.showController = motorShow;
        updateMax.uiButton = updateMax.gameObject.AddComponent<UIButton>();

        var give = Add<BuyGoldGiveMotorButton>("BuyGoldGiveMotorButton", garage);
        give.showController = motorShow;
        give.gameObject.AddComponent<UIButton>();
        // Kept in the field below so the button can be reached after GarageMenus returns; the
        // field is null until then.
        giveMotorButton = give;

        // Called last, after the garage's other controls; it also needs motorShow and dialogRoot.
        UnitRows();
    }

    BuyGoldGiveMotorButton giveMotorButton;

    // The four units: grade pips and labels in MOTOR_UPDATE, bars in the garage and MOTOR_UPDATE.
    void UnitRows()
    {
        // Rows go under the MOTOR_UPDATE menu, while the bars share one UnitBars object listed for
        // three menus. The same loop fills both, one row and one bar per unit.
        GameObject units = Menu(MenuType.MOTOR_UPDATE);
        GameObject bars = Shared("UnitBars", MenuType.GARAGE, MenuType.MOTOR_UPDATE, MenuType.COMPETITIONSELECTMOTOR);
        for (int unit = 0; unit < GameData.motorUnitCount; unit++)
        {
            var type = (MotorUnitType)unit;
            // The row and the bar built below for the same unit are named type + "Unit" and type +
            // "Bar", so they pair by name as well as by type.
            GameObject row = Obj(type + "Unit", units);

            // Button, label and pip bar all sit on this one row object, and each is given the same
            // unit type and motorShow.
            var button = row.AddComponent<UpdateUnitButton>();
            button.type = type;
            button.showController = motorShow;
            button.rootController = dialogRoot;
            button.costLabel = Label("CostLabel", row);
            button.costIcons = Icons("CostIcon", row);
            button.updateButton = Button(type + "UpdateButton", row);
            button.updateButton.onClick.Add(On(button, "UpdateUnit"));
            button.maxTag = Sprite("MaxTag", row, "Tag_Max").gameObject;

            var label = row.AddComponent<UpdateUnitLabel>();
            label.type = type;
            label.showController = motorShow;
            label.beforeLabel = Label("Before", row);
            label.afterLabel = Label("After", row);
            label.arrow = Sprite("Arrow", row, "Arrow").gameObject;

            var pips = row.AddComponent<UpdateUnitProgressBar>();
            pips.type = type;
            pips.showController = motorShow;
            // Fixed at five pips, named Grade1 to Grade5, whatever motorUnitCount is.
            pips.progressIns = new GameObject[5];
            for (int i = 0; i < 5; i++)
                pips.progressIns[i] = Sprite("Grade" + (i + 1), row, "Grade_Pip").gameObject;

            GameObject barRow = Obj(type + "Bar", bars);
            var bar = barRow.AddComponent<MotorUnitProgressBar>();
            bar.type = type;
            bar.showController = motorShow;
            bar.rootController = menuRoot;
            bar.currentBar = Add<UISlider>("Current", barRow);
            bar.updateBar = Add<UISlider>("Update", barRow);
        }

        var all = Add<AllUpdateMotorButton>("AllUpdateMotorButton", units);
        all.rootController = menuRoot;
        all.dialogController = dialogRoot;
        all.showController = motorShow;
        all.uiButton = all.gameObject.AddComponent<UIButton>();
        all.costLabel = Label("CostLabel", all.gameObject);
        all.costIcons = Icons("CostIcon", all.gameObject);
    }

    /// <summary>
    /// Wires the buttons of three dialogs: the motor promo, the confirm and the diamond shortage.
    /// </summary>
    void GarageDialogs()
    {
        GameObject promo = Dialog(DialogType.MotorPromo);
        var promoDialog = promo.AddComponent<MotorPromoDialog>();
        promoDialog.motorPromoCamera = Obj("MotorPromoCamera", promo);
        promoDialog.gradeIcon = Sprite("GradeIcon", promo);
        promoDialog.nameLabel = Label("MotorName", promo);
        promoDialog.costIcons = Icons("CostIcon", promo);
        promoDialog.costLabel = Label("CostLabel", promo);
        promoDialog.originLabel = Label("OriginLabel", promo);
        promoDialog.nowLabel = Label("NowLabel", promo);
        promoDialog.payCountLabel = Label("PayCountLabel", promo);
        // Both promo buttons target menuRoot.motorPromo, the controller given buyMotor in
        // GarageMenus, so that link is in place only if GarageMenus ran first.
        Button("MotorPromoBuyButton", promo, On(menuRoot.motorPromo, "ToBuyMotor"));
        Button("MotorPromoCloseButton", promo, On(menuRoot.motorPromo, "ClosePromo"));

        GameObject confirm = Dialog(DialogType.Confirm);
        menuRoot.buyQueue.countLabel = Label("ConfirmCount", confirm);
        menuRoot.buyQueue.infoLabel = Label("ConfirmInfo", confirm);
        // CloseDialog is listed before DoDiamondBuy, so the dialog root's CloseDialog is called
        // before the buy queue's DoDiamondBuy.
        Button("ConfirmOKButton", confirm, On(dialogRoot, "CloseDialog"), On(menuRoot.buyQueue, "DoDiamondBuy"));
        Button("ConfirmCancelButton", confirm, On(dialogRoot, "CloseDialog"));

        GameObject deficiency = Dialog(DialogType.DiamondDeficiency);
        // Calls CloseDialog, then ShowDiamond on the store, in that order.
        Button("DiamondDeficiencyBuyButton", deficiency, On(dialogRoot, "CloseDialog"), On(store, "ShowDiamond"));
        Button("DiamondDeficiencyCloseButton", deficiency, On(dialogRoot, "CloseDialog"));

    }
}
