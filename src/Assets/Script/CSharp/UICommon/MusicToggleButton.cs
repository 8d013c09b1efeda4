/*
 * Flips and saves the music pause flag, and the toggle shows on while music is not paused. Menu
 * background music is paused or resumed at once only when not playing; during play the click makes
 * no sound call.
 */
using UnityEngine;

public class MusicToggleButton : MonoBehaviour {
    public UIToggle toggle;
    // Update is called once per frame
    void Update() {
        toggle.value = !GameData.isMusicPaused;
    }

    void OnClick() {
        GameData.isMusicPaused = GameData.isMusicPaused ? false : true;
        CommonUtil.SetDataBool("isMusicPaused", GameData.isMusicPaused);
        if (!GameData.isStartToPlay) {
            if (GameData.isMusicPaused) {
                SoundManager.instance.PauseMenuBackGroundMusic();
            } else {
                SoundManager.instance.ResumeMenuBackGroundMusic();
            }
        }
    }
}
