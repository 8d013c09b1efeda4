/*
 * Forwards a click to PlayExeMessage's shared instance to resume the game.
 */
using UnityEngine;
/// <summary>
/// 恢复游戏按钮
/// </summary>
public class ResumeButton :MonoBehaviour{

    public void OnClick()
    {
        PlayExeMessage.instance.ResumeGame();
    }
}
