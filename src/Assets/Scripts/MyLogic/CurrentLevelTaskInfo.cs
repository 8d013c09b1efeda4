/*
 * Shows one task of the selected level, chosen by taskIndex, as a label, and shows or hides
 * finishTag by checking the level's recorded counters against that task's exeCount. Both refreshes
 * run on Start and on every enable. Both skip when play has not started, no level is selected, or
 * isLoadComp is set. exeCount means something different for each task type: a count, a motor
 * index, a time or a weapon index.
 */
using UnityEngine;

public class CurrentLevelTaskInfo : MonoBehaviour {
	public int taskIndex;
	public UILabel taskInfo;
	public GameObject finishTag;
	public MotorShowController motorController;
	bool isFinished;
	// Use this for initialization
	void Start () {
		ShowTaskInfo ();
		UpdateFinishInfo ();
	}
	
	void OnEnable () {
		ShowTaskInfo ();
		UpdateFinishInfo ();
	}
	
	void ShowTaskInfo(){
		
		if (!GameData.isStartToPlay || GameData.selectedLevel == null)
			return;
		if(GameData.isLoadComp)
			return;
		
		// taskIndex is used without a bounds check, so it must be a valid index into the level's
		// tasks.
		switch (GameData.selectedLevel.tasks[taskIndex].type) {
		case TaskType.NoDamage:
			taskInfo.text = "无损坏";
			break;
		case TaskType.Spiral:
			taskInfo.text = "水平螺旋x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount+"[-]";
			break;
		case TaskType.Roller:
			taskInfo.text = "桶滚x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount+"[-]";
			break;
		case TaskType.Knocked:
			taskInfo.text = "击倒对手x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount+"[-]";
			break;
		case TaskType.GetCoin:
			taskInfo.text = "获得金币x[00FF00]" + GameData.selectedLevel.tasks[taskIndex].exeCount+"[-]";
			break;
		case TaskType.UseMotor:
			// Here exeCount is a motor index, not a count. The motor's name comes from
			// motorController, so that field must be assigned for this task type.
			taskInfo.text = "使用赛车 [00FF00]<"+ motorController.GetMotorDataByRealIndex(GameData.selectedLevel.tasks[taskIndex].exeCount).motorName +">[-]";
			break;
		case TaskType.LimitTime:
			// Here exeCount is a time value, formatted by CommonUtil.GetFormatTime.
			taskInfo.text = "限时完成 [00FF00]"+ CommonUtil.GetFormatTime (GameData.selectedLevel.tasks [taskIndex].exeCount)+"[-]";
			break;
		case TaskType.UseWeapon:			
			taskInfo.text = "使用武器";
			break;
		default:
			taskInfo.text = "错误";
			break;
		}
	}
	
	
	void UpdateFinishInfo(){
		if (!GameData.isStartToPlay || GameData.selectedLevel == null)
			return;
		
		if(GameData.isLoadComp)
			return;
		
		switch (GameData.selectedLevel.tasks[taskIndex].type) {
		case TaskType.NoDamage:
			// NoDamage passes while DamageCount stays at or below exeCount, so an exeCount of 0
			// allows no damage. The counter tasks below pass at or above their target: a
			// SpiralCount of 3 meets an exeCount of 2.
			isFinished = (GameData.selectedLevel.DamageCount <= GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		case TaskType.Spiral:
			isFinished = (GameData.selectedLevel.SpiralCount >= GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		case TaskType.Roller:
			isFinished = (GameData.selectedLevel.RollerCount >= GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		case TaskType.Knocked:
			isFinished = (GameData.selectedLevel.KnockedCount >= GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		case TaskType.GetCoin:
			isFinished = (GameData.selectedLevel.GetCoinCount >= GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		case TaskType.UseMotor:
			// This compares against the same index whose name is shown in ShowTaskInfo.
			isFinished = (GameData.selectedMotor.motorIndex == GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		case TaskType.UseWeapon:
			isFinished = (GameData.selectedWeapon.weaponIndex == GameData.selectedLevel.tasks[taskIndex].exeCount);
			break;
		// Task types with no case of their own count as not finished.
		default:
			isFinished = false;
			break;
		}
		
		// activeInHierarchy is also false while a parent is inactive, so SetActive(true) can be
		// called again in that state.
		if (isFinished) {
			if(!finishTag.activeInHierarchy){
				finishTag.SetActive(true);
			}
		} else {
			if(finishTag.activeInHierarchy){
				finishTag.SetActive(false);
			}
		}
	}
}
