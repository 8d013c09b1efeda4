/*
 * Forwards a click to PlayExeMessage's shared instance to restart the game.
 */
using UnityEngine;

/// <summary>
/// 重新开始按钮
/// </summary>
public class RestartButton : MonoBehaviour{

    public void OnClick()
    {
        PlayExeMessage.instance.RestartGame();
    }
}
