/*
 * Opens the mission menu on click. Each time it is enabled, it refreshes all missions and shows a
 * badge counting the completed ones, or hides the badge when none are done.
 */
using UnityEngine;

public class MissionButton : MonoBehaviour {
    public MenuRootController rootController;
    public AllMissionsController missionController = null;

    public GameObject tipTag;
    public UILabel countLabel;
    

	// Use this for initialization
	void Start () {
		
	}
    int doneCount;
    void OnEnable()
    {
        missionController.UpdateAllMissions();
        if (missionController.DoneCount() > 0)
        {
            if (!tipTag.activeInHierarchy)
            {
                tipTag.SetActive(true);
            }
            // doneCount caches the last shown count, so the label is rewritten only when the count
            // changes.
            if (doneCount != missionController.DoneCount())
            {
                doneCount = missionController.DoneCount();
                countLabel.text = doneCount + string.Empty;
            }
        }
        else if(tipTag.activeInHierarchy)
        {
            tipTag.SetActive(false);
        }
    }

	void OnClick () {
        rootController.ShowMenu(MenuType.MISSION);
	}
}
