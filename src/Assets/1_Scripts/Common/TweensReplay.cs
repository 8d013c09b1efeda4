/*
 * On every enable, collects all UITweener components on this object, replacing the inspector
 * array, then rewinds each one and plays it forward.
 */
using UnityEngine;
public class TweensReplay : MonoBehaviour
{
	public UITweener[] tweeners;
    private void Start()
    {
    }
    private void OnEnable()
    {
        this.tweeners = base.gameObject.GetComponents<UITweener>();
        for (int i = 0; i < this.tweeners.Length; i++)
        {
            this.tweeners[i].ResetToBeginning();
            this.tweeners[i].PlayForward();
        }
    }
}
