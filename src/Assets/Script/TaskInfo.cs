/*
 * Shows one objective of the currently selected level, with its text and a star when it is
 * finished. Update compares the cached season and level indices with the SeasonShowController's
 * and rebuilds the text only when either one changes. The star is refreshed every frame. Start and
 * OnEnable call Update directly, so the label is right as soon as the object appears.
 */
using UnityEngine;

public class TaskInfo : MonoBehaviour
{
		public int taskIndex;
		public UILabel taskInfo;
		public GameObject star;
		public MotorShowController motorController;
		public SeasonShowController seasonController;
		public WeaponSelectController weaponController;
		
		private LevelTask levelTask;
		/// <summary>
		/// Starting at -1 makes the first Update see a change for any index other than -1 and load
		/// levelTask.
		/// </summary>
		private int seasionIndex = -1;
		private int levelIndex = -1;

		void Start ()
		{
				Update ();
		}

		void OnEnable ()
		{
				Update ();
		}

		void Update ()
		{
				if (levelIndex != seasonController.levelIndex || seasionIndex != seasonController.seasonIndex) {
						levelIndex = seasonController.levelIndex;
						seasionIndex = seasonController.seasonIndex;
						// taskIndex is 1-based, so taskIndex 1 reads tasks[0].
						levelTask = seasonController.SelectedLevel ().tasks [taskIndex - 1];
						UpdateTaskInfo ();
				}
				UpdateStar ();
		}

		void UpdateTaskInfo ()
		{
				// What exeCount means depends on the type: a repeat count, a motor real index, a
				// time passed to GetFormatTime, or an index into weapons.
				switch (levelTask.type) {
				case TaskType.NoDamage:
						taskInfo.text = "无损坏";
						break;
				case TaskType.Spiral:
						// NGUI's [00FF00]…[-] markup colors only the number green.
						taskInfo.text = "水平螺旋x[00FF00]" + levelTask.exeCount + "[-]";
						break;
				case TaskType.Roller:
						taskInfo.text = "桶滚x[00FF00]" + levelTask.exeCount + "[-]";
						break;
				case TaskType.Knocked:
						taskInfo.text = "击倒对手x[00FF00]" + levelTask.exeCount + "[-]";
						break;
				case TaskType.GetCoin:
						taskInfo.text = "获得金币x[00FF00]" + levelTask.exeCount + "[-]";
						break;
				case TaskType.UseMotor:
						taskInfo.text = "使用赛车 [00FF00]<" + motorController.GetMotorDataByRealIndex (levelTask.exeCount).motorName + ">[-]";
						break;
				case TaskType.LimitTime:
						taskInfo.text = "限时完成 [00FF00]" + CommonUtil.GetFormatTime (levelTask.exeCount) + "[-]";
						break;
				case TaskType.UseWeapon:
						taskInfo.text = "使用武器 [00FF00]<" + weaponController.weapons [levelTask.exeCount].weaponName + ">[-]";
						break;
				default:
						taskInfo.text = "错误";
						break;
				}
		}

		void UpdateStar ()
		{
				// Checking activeInHierarchy first avoids calling SetActive every frame when
				// nothing changed.
				if (levelTask.isFinished) {
						if (!star.activeInHierarchy) {
								star.SetActive (true);
						}
				} else {
						if (star.activeInHierarchy) {
								star.SetActive (false);
						}
				}
		}
}
