/*
 * Shows GameData.selectedLevel on a pre-race panel: map sprite, name, driver count, lap count, a
 * mode title and description for each LevelType, and a best-record line. The level is read again
 * on every enable, so the panel follows the latest selection.
 */
using UnityEngine;

public class LoadCompetition : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel numberLabel;
	public UILabel otherLabel;
	public UISprite mapSprite;


	private LevelData levelData;
	public UILabel typeLabel;
	public UILabel infoLabel;
	public UILabel recordTimeLabel;
	void Start () {
	
	}
	
	void OnEnable(){
		levelData = GameData.selectedLevel;
		UpdateCompInfo();
	}

	// Update is called once per frame
	void Update () {
	
	}

	private void UpdateCompInfo(){
		mapSprite.spriteName = levelData.levelMap;
		nameLabel.text = levelData.levelName;
		numberLabel.text = "车手数 [FFFF00]" + levelData.GetPlayerCount() + "[-]";
		otherLabel.text = "圈数 [FFFF00]" + levelData.lapCount + "[-]";

		switch(levelData.levelType){
		case LevelType.Classic:
			typeLabel.text = "经典竞速";
			infoLabel.text = "以最快速度甩开对手到达终点！";
			break;
		case LevelType.Knockout:
			typeLabel.text = "生存模式";
			infoLabel.text = "倒计时结束前击败所有对手获得第一名！";
			break;
		case LevelType.Fence:
			typeLabel.text = "障碍模式";
			infoLabel.text = "以最短的时间躲避赛道上的所有障碍到达终点！";
			break;
		// Any other LevelType puts the same error text in both labels.
		default:
			typeLabel.text = "错误";
			infoLabel.text = "错误";
			break;
		}

		// A record time of exactly zero means none is set, so the record label is hidden.
		if(levelData.recordTime == 0f){
			if(recordTimeLabel.gameObject.activeInHierarchy){
				recordTimeLabel.gameObject.SetActive(false);
			}
		}else{
			if(!recordTimeLabel.gameObject.activeInHierarchy){
				recordTimeLabel.gameObject.SetActive(true);
			}
			// The value shown comes from the competition at CompIndex, not from levelData.
			recordTimeLabel.text = "最佳记录 [FFFF00]" + CompetitionController.instance.competitions[CompetitionController.instance.CompIndex].recordTime + "[-]";
		}
	}
}
