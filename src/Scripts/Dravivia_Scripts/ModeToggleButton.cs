/*
 * Copies GameData.isButtonMode into a toggle every frame, and flips and saves it on click, except
 * in the guide scene.
 */
using UnityEngine;

public class ModeToggleButton : MonoBehaviour {
    public UIToggle toggle;
    // Update is called once per frame
    void Update() {
        toggle.value = GameData.isButtonMode;
    }

    void OnClick() {
        if (GameData.isInGuideScene) {
            return;
        }
        GameData.isButtonMode = GameData.isButtonMode ? false : true;
        CommonUtil.SetDataBool("isButtonMode", GameData.isButtonMode);
    }
}
