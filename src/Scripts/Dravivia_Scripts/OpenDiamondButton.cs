/*
 * Opens the diamond page of the store on click. It keeps itself disabled while the store is the
 * current menu and enabled in every other menu.
 */
using UnityEngine;

public class OpenDiamondButton : MonoBehaviour {
    public MenuRootController rootController;
    public StoreBoardController storeController;

    private UIButton uiButton;
    // Use this for initialization
    void Start() {
        uiButton = GetComponent<UIButton>();
    }

    // Update is called once per frame
    void Update() {
        if (rootController.currentType() == MenuType.STORE) {
            if (uiButton.isEnabled) {
                uiButton.isEnabled = false;
            }
        } else if (!uiButton.isEnabled) {
            uiButton.isEnabled = true;
        }
    }

    void OnClick() {
        storeController.ShowDiamond();
    }
}
