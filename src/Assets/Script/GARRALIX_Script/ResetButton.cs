using UnityEngine;

public class ResetButton : MonoBehaviour {

    public ResetButton()
    {
    }

    public void OnClick()
    {
        PlayExeMessage.instance.ResetGame();
    }
}
