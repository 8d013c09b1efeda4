/*
 * Polls every frame until GameDataManager finishes loading, then shows the saved motor once and
 * raises isLoadGarageFinished, which MenuUIManager waits on. It deactivates its own GameObject
 * whenever the menu reports START_LOAD.
 */
using UnityEngine;

public class GarageManager : MonoBehaviour {

    public MenuRootController menuController;

    public MotorShowController showController;

    public static bool isLoadGarageFinished;
    bool isStartLoadGarage;

    void Start ()
    {
        isLoadGarageFinished = false;
        isStartLoadGarage = false;
	}

    void Update ()
    {
        if (GameDataManager.isLoadDataFinished && !isStartLoadGarage)
        {
            isStartLoadGarage = true;
            loadGarage();
        }
        if (menuController.currentType() == MenuType.START_LOAD)
            this.gameObject.SetActive(false);

	}

    void loadGarage()
    {
        showController.ShowByIndex(GameData.motorShowIndex);
        isLoadGarageFinished = true;
    }
}
