// The first-time guide: the GuideTip dialog, whose button starts the tutorial level, a hint for each step
// of the menu guide, and on the race's guide board a hint for each step of the tutorial race.
using UnityEngine;
using static Build;

partial class MenuScene
{
    void Guide()
    {
        GameObject tip = Dialog(DialogType.GuideTip);
        Label("GuideTipLabel", tip, "欢迎！先来一场新手教学，学会比赛的操作");
        var start = Add<StartGuideButton>("GuideTipOKButton", tip);
        start.gameObject.AddComponent<UIButton>();
        start.rootController = menuRoot;
        start.motorController = motorShow;
        start.weaponController = menuRoot.weaponController;
        start.guideLevel = Add<LevelData>("GuideLevel", ui);
        start.guideLevel.isNeedUpdate = false;
        start.guideLevel.levelType = LevelType.Guide;
        start.guideLevel.levelName = "新手教学";
        start.guideLevel.levelMap = "Button_Level_Bridge_1";
        start.guideLevel.levelScene = "Level_Bridge";
        start.guideLevel.lapCount = 1;
        start.guideLevel.playerCount = new[] { 4, 4, 4 };
        start.guideLevel.tasks = new[] { new LevelTask(), new LevelTask() };
        start.guideLevel.aiInfos = new LevelAIInfo[0];

        GuideExeMessage guide = menuRoot.guideExeMessage;
        guide.hints = new GameObject[System.Enum.GetValues(typeof(GuideType)).Length];
        GameObject hints = Obj("GuideHints", ui);
        for (int i = 0; i < Inspector.guideSteps.Length; i++)
        {
            GuideType step = Inspector.guideSteps[i];
            GameObject hint = Obj("Guide" + step, step < GuideType.UPDATE_MOTOR ? guideBoard : hints, false);
            Label("GuideHintLabel", hint, Inspector.guideHints[i]);
            // the race's steps that name a control are closed by it
            if (step >= GuideType.UPDATE_MOTOR || step == GuideType.START || step == GuideType.JUMP || step == GuideType.FINISH)
                Button("Guide" + step + "OK", hint, On(guide, "CloseGuide"));
            guide.hints[(int)step] = hint;
        }
    }
}
