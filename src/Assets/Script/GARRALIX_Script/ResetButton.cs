/*
 * Forwards a click to PlayExeMessage's shared instance to reset the game.
 */
using UnityEngine;

public class ResetButton : MonoBehaviour {

    public void OnClick()
    {
        PlayExeMessage.instance.ResetGame();
    }
}
