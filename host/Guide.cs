// The first-time guide: the GuideTip dialog and a hint for each step of the menu guide.
using UnityEngine;
using static Build;

partial class MenuScene
{
    void Guide()
    {
        GameObject tip = Dialog(DialogType.GuideTip);
        Label("GuideTipLabel", tip, "欢迎！先去车库改装赛车，再选一件武器吧");
        Button("GuideTipOKButton", tip, On(dialogRoot, "CloseDialog"));

        GuideExeMessage guide = menuRoot.guideExeMessage;
        guide.hints = new GameObject[System.Enum.GetValues(typeof(GuideType)).Length];
        GameObject hints = Obj("GuideHints", ui);
        for (int i = 0; i < Inspector.guideSteps.Length; i++)
        {
            GameObject hint = Obj("Guide" + Inspector.guideSteps[i], hints, false);
            Label("GuideHintLabel", hint, Inspector.guideHints[i]);
            Button("Guide" + Inspector.guideSteps[i] + "OK", hint, On(guide, "CloseGuide"));
            guide.hints[(int)Inspector.guideSteps[i]] = hint;
        }
    }
}
