/*
 * Shows one level's map as its sprite and stays disabled while its season is locked. On click it
 * tells the season show controller which level to display, then opens the level info menu.
 */
using UnityEngine;

public class LevelSelectButton : MonoBehaviour {
    public MenuRootController rootController;
    public SeasonShowController showController;
    public SeasonData seasonData;
    public LevelData leveData;
    public UIButton uiButton;

    void Start()
    {
        GetComponent<UISprite>().spriteName = leveData.levelMap;
        // normalSprite is set as well, so the map sprite is kept when UIButton changes state.
        uiButton.normalSprite = leveData.levelMap;
        Update();
    }

    void OnEnable()
    {
        Update();
    }

    void Update()
    {
        if (seasonData.isLock)
        {
            if (uiButton.isEnabled)
            {
                uiButton.isEnabled = false;
            }
        }
        else if (!uiButton.isEnabled)
        {
            uiButton.isEnabled = true;
        }
    }

	void OnClick(){
	    showController.levelIndex = leveData.levelIndex;
        rootController.ShowMenu(MenuType.LEVEL_INFO);
	}
}
