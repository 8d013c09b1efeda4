/*
 * Fills three labels with the selected level's name and with a type title and description chosen
 * by its level type, refreshing on Start and on every enable. It does nothing until play has
 * started and a level is selected.
 */
using UnityEngine;

public class CurrentLevelInfo : MonoBehaviour {
	public UILabel nameLabel;
	public UILabel typeLabel;
	public UILabel infoLabel;
	public GameObject[] taskInfos;

	void Start () {
		UpdateLevelInfo ();
	}
	
	void OnEnable () {
		UpdateLevelInfo ();
	}
	
	void UpdateLevelInfo(){

		if (!GameData.isStartToPlay || GameData.selectedLevel == null)
			return;

		// When isLoadComp is set, every object in taskInfos is hidden before the labels are
		// filled.
		if (GameData.isLoadComp) {
				foreach(GameObject tmpObj in taskInfos){
					tmpObj.SetActive (false);
				}
		}

		nameLabel.text = GameData.selectedLevel.levelName;
		string type;
		string typeDes;
		switch (GameData.selectedLevel.levelType) {
		case LevelType.Classic:
			type = "经典竞速";
			typeDes = "以最快速度甩开对手到达终点！";
			break;
		case LevelType.Knockout:
			type = "生存模式";
			typeDes = "倒计时结束前击败所有对手获得第一名！";
			break;
		case LevelType.Fence:
			type = "障碍模式";
			typeDes = "以最短的时间躲避赛道上的所有障碍到达终点！";
			break;
		case LevelType.Guide:
			type = "教程模式";
			typeDes = "精髓玩法学习！";
			break;
		case LevelType.Competition:
			type = "全新赛事";
			typeDes = "以最好的排名获取属于你的奖励！";
			break;
		// Any other level type puts the same placeholder text in both labels.
		default:
			type = "错误";
			typeDes = "错误";
			break;
		}
		typeLabel.text = type;
		infoLabel.text = typeDes;
	}
}
