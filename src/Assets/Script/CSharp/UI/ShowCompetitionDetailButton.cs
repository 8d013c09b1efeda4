/*
 * Opens the details menu for the competition at CompetitionArrayPos, after setting that position
 * in both GameData and CompetitionController so the menu shows it. The click also stores the
 * competition's actId under a per-position readComp key in PlayerPrefs and asks CompetitionButton
 * to recount new competitions.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShowCompetitionDetailButton : MonoBehaviour {
    public UILabel competitionName;
    public UISprite competitionImage;
    public UILabel compeitionLeftTime;
    private int competitionArrayPos;
    public int CompetitionArrayPos
    {
        get { return competitionArrayPos; }
        set { competitionArrayPos = value; }
    }
    private MenuRootController rootController;

    void Start()
    {
        // The root controller is found by tag in Start, so an object tagged MenuRoot with a
        // MenuRootController must exist before any click.
        rootController = GameObject.FindGameObjectWithTag("MenuRoot").GetComponent<MenuRootController>();
    }

    void OnClick()
    {
        SoundManager.instance.PlayButtonClickEffect();
        GameData.nowCompetitionArrayPostion = CompetitionArrayPos;
        CompetitionController.instance.CompIndex = CompetitionArrayPos;
        rootController.ShowMenu(MenuType.COMPETITIONDETAILS);
        PlayerPrefs.SetInt("readComp" + CompetitionArrayPos, CompetitionController.instance.competitions[competitionArrayPos].actId);
        PlayerPrefs.Save();
        CompetitionButton.instance.TimeToUpdateNewCompNum();
    }
    private void timeToUpdate() {
        StartCoroutine("toUpdate");
    }
    IEnumerator toUpdate() {
        yield return new WaitForSeconds(0.2f);
        CompetitionButton.instance.TimeToUpdateNewCompNum();
    }
}
