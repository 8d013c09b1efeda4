/*
 * Forwards a click to PlayExeMessage's shared instance to advance the level.
 */
using UnityEngine;

public class NextLevelButton :MonoBehaviour{

    public void OnClick()
    {
        PlayExeMessage.instance.NextLevel();
    }
}
