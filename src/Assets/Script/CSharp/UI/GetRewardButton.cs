/*
 * Asks the server for the competition reward when clicked. It shows the no-connection dialog when
 * offline and the timeout dialog when the callback reports failure.
 */
using UnityEngine;

public class GetRewardButton :MonoBehaviour {

    void OnClick()
    {
        if (!InterfaceForServer.isNetworkConnected())
        {
            DialogRootController.instance.ShowDialog(DialogType.NoConnection);
            return;
        }
        InterfaceForServer.GetCompetitionReward(true, (ondone) => {
            if (!ondone)
            {
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
            }
        });
    }
}
