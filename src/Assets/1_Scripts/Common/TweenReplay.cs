/*
 * On every enable, rewinds the assigned tweener to its start, then plays it forward if isStartPlay
 * is set, or otherwise disables it there.
 */
using UnityEngine;
/// <summary>
/// 动画回复
/// </summary>
public class TweenReplay : MonoBehaviour
{
    public UITweener tweener;
    public bool isStartPlay = true;

    void OnEnable()
    {
        this.tweener.ResetToBeginning();
        if (this.isStartPlay)
        {
            this.tweener.PlayForward();
            return;
        }
        this.tweener.enabled = false;
    }
}
