/*
 * Forwards a click to PlayExeMessage's shared instance to pause the game.
 */
using UnityEngine;
/// <summary>
/// 暂停按钮
/// </summary>
public class PauseButton : MonoBehaviour {

    public void OnClick()
    {
        PlayExeMessage.instance.PauseGame();
    }
}
