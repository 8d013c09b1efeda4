using UnityEngine;

public class NextLevelButton :MonoBehaviour{

    public NextLevelButton()
    {
    }

    public void OnClick()
    {
        PlayExeMessage.instance.NextLevel();
    }
}
