/*
 * Fills a competition details panel with the name and map sprite of the competition at
 * GameData.nowCompetitionArrayPostion, reading it from CompetitionController.instance each time
 * the panel is enabled.
 */
using UnityEngine;
using System;

public class CompetitionDitailsController : MonoBehaviour {

	public UILabel competitionName;
	public UISprite competitionImage;

	void OnEnable()
	{
		// -1 means no competition is selected, and the labels keep whatever they showed before.
		if (GameData.nowCompetitionArrayPostion == -1)
			return;
		string name;
		string imagePath;

		
		name = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actName;
		imagePath = CommonUtil.GetLevelMapSpriteByMapId (CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actMap);

		competitionName.text = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actName;
		competitionImage.spriteName = CommonUtil.GetLevelMapSpriteByMapId(CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].actMap);;

	}
	
	private string getLeftTime()
	{
		// The span is negative once the end time has passed. Only whole days and hours are shown,
		// so 1 day 5 hours 40 minutes gives 1 and 5.
		TimeSpan tspan = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].EndTime - DateTime.Now;
		
		return "比赛剩余 " + tspan.Days + " 天 " + tspan.Hours + " 小时";
	}
}
