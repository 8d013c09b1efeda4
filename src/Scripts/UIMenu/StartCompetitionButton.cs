/*
 * On click, enters competition mode, plays the click sound and opens the competition motor
 * selection menu.
 */
using UnityEngine;

public class StartCompetitionButton : MonoBehaviour
{
    public MenuRootController rootController;

    void OnClick()
    {
        GameData.isLoadComp = true;
        SoundManager.instance.PlayButtonClickEffect();
        rootController.ShowMenu(MenuType.COMPETITIONSELECTMOTOR);
    }

}
