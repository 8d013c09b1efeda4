/*
 * Flips and saves the shock setting on click, while Update copies GameData.isShockOpened into the
 * toggle every frame.
 */
using UnityEngine;

public class ShockToggleButton : MonoBehaviour {
    public UIToggle toggle;
    // Update is called once per frame
    void Update() {
        toggle.value = GameData.isShockOpened;
    }

    void OnClick() {
        GameData.isShockOpened = GameData.isShockOpened ? false : true;
        CommonUtil.SetDataBool("isShockOpened", GameData.isShockOpened);
    }
}
