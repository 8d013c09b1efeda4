/*
 * Fills the level-detail panel with the level type, an instruction line, the best recorded time
 * and up to three stars based on the player's rank. Update runs every frame, but each part
 * compares against a cached copy (level indices, type, record time, rank) and touches the labels
 * only when that copy differs. In competition mode the data comes from CompetitionController, and
 * the stars and rank label are hidden.
 */
using UnityEngine;

public class RecordInfo : MonoBehaviour
{
		public SeasonShowController showController;

		public UILabel typeLabel;
		public UILabel infoLabel;
		public UILabel starsInfoLabel;
		public UILabel recordTimeLabel;
		public GameObject[] stars;
		public GameObject starBG;
		
		private LevelType levelType;
		private LevelData levelData;
		/// <summary>
		/// Cleared in OnDisable so the next enable reloads level data even if the selected indices
		/// are unchanged.
		/// </summary>
		private bool isUpdated = false;
		/// <summary>
		/// Cached copies that are compared each frame; a mismatch triggers the matching label
		/// refresh.
		/// </summary>
		private float recordTime = -0.1f;
		private int playRank = -1;
		private int seasionIndex = -1;
		private int levelIndex = -1;

		void Start ()
		{
				Update ();
		}

		void OnEnable ()
		{
				Update ();		
				// Competition levels have no stars, so all star widgets and the rank label are
				// hidden whenever the panel opens in that mode.
				if (GameData.isLoadComp) {
						starsInfoLabel.gameObject.SetActive (false);
						foreach (GameObject star in stars) {
								star.gameObject.SetActive (false);
						}
						starBG.SetActive (false);
				}
		}

		void OnDisable ()
		{
				isUpdated = false;
		}
	
		void Update ()
		{
				UpdateLevelData ();
				UpdateType ();
				UpdateRecordTime ();
				if (!GameData.isLoadComp) {
						UpdateStarsInfo ();
				}
		}

		void UpdateLevelData ()
		{
				// Reloads when the selected season or level changes, or after a re-enable.
				if (levelIndex != showController.levelIndex || seasionIndex != showController.seasonIndex || !isUpdated) {
						levelIndex = showController.levelIndex;
						seasionIndex = showController.seasonIndex;
						if (GameData.isLoadComp) {
								levelData = CompetitionController.instance.SelectCompLevelData (CompetitionController.instance.CompIndex);
						} else {
								levelData = showController.SelectedLevel ();
								UpdateStarsInfoLabel ();
								// Resetting the cached rank forces UpdateStarsInfo to redraw the
								// stars for the new level.
								playRank = -1;
						}
						isUpdated = true;
				}
		}

		void UpdateType ()
		{
				// Labels are rewritten only when the level type differs from the cached one.
				if (levelType == levelData.levelType) {
						return;
				}
				levelType = levelData.levelType;
				string typeString;
				string instructionString;
				switch (levelData.levelType) {
				case LevelType.Classic:
						typeString = "经典竞速";
						instructionString = "以最快速度甩开对手到达终点！";
						break;
				case LevelType.Knockout:
						typeString = "生存模式";
						instructionString = "倒计时结束前击败所有对手获得第一名！";
						break;
				case LevelType.Fence:
						typeString = "障碍模式";
						instructionString = "以最短的时间躲避赛道上的所有障碍到达终点！";
						break;
				case LevelType.Competition:
						typeString = "全新赛事";
						instructionString = "以最好的排名获取属于你的奖励！";
						break;
				default:
						typeString = "错误";
						instructionString = "错误";
						break;
				}
				typeLabel.text = typeString;
				infoLabel.text = instructionString;
		}

		void UpdateStarsInfo ()
		{
				if (playRank != levelData.playerRank) {
						playRank = levelData.playerRank;
						UpdateStars ();
						// Fence levels keep the position-time list built by UpdateStarsInfoLabel.
						// Other levels show only the rank text for ranks 1 to 3 and hide the label
						// otherwise.
						if (levelData.levelType != LevelType.Fence) {
								if (levelData.playerRank <= 0 || levelData.playerRank > 3) {
										if (starsInfoLabel.gameObject.activeInHierarchy) {
												starsInfoLabel.gameObject.SetActive (false);
										}
								} else {
										if (!starsInfoLabel.gameObject.activeInHierarchy) {
												starsInfoLabel.gameObject.SetActive (true);
										}
										starsInfoLabel.text = "第" + CommonUtil.GetChineseNum (levelData.playerRank) + "名";
								}
						}
				}
		}

		public void UpdateStarsInfoLabel ()
		{
				// For Fence levels this lists each position with its time. Other types get empty
				// text, though the label is still activated.
				string count = string.Empty;
				if (levelData.levelType == LevelType.Fence) {
						for (int i = 0; i < levelData.positionTimes.Length; i++) {
								count += "第" + CommonUtil.GetChineseNum (i + 1) + "名 " + CommonUtil.GetFormatTime (levelData.positionTimes [i]) + " ";
						}		
				}
				if (!starsInfoLabel.gameObject.activeInHierarchy) {
						starsInfoLabel.gameObject.SetActive (true);
				}
				starsInfoLabel.text = count;
		}

		void UpdateStars ()
		{
				// Competition mode hides every star and the background.
				if (GameData.isLoadComp) {
						for (int i = 0; i < stars.Length; i++) {
								if (stars [i].activeInHierarchy) {
										stars [i].SetActive (false);
								}
						}
						if (starBG.activeInHierarchy) {
								starBG.SetActive (false);
						}
						return;
				}
				if (!starBG.activeInHierarchy) {
						starBG.SetActive (true);
				}
				// Ranks outside 1 to 3, including zero and negative values, hide all stars.
				if (levelData.playerRank <= 0 || levelData.playerRank > 3) {
						for (int i = 0; i < stars.Length; i++) {
								if (stars [i].activeInHierarchy) {
										stars [i].SetActive (false);
								}
						}
				} else {
						for (int i = 0; i < stars.Length; i++) {
								// Stars fill from the first slot: with three stars, rank 1 shows
								// indices 0 to 2, rank 2 shows 0 to 1, and rank 3 shows only index
								// 0.
								if (i <= stars.Length - levelData.playerRank) {
										if (!stars [i].activeInHierarchy) {
												stars [i].SetActive (true);
										}
								} else {
										if (stars [i].activeInHierarchy) {
												stars [i].SetActive (false);
										}
								}
						}
				}
		}

		void UpdateRecordTime ()
		{

				if (GameData.isLoadComp) {
						// Competition records of zero or less hide the label, while normal records
						// hide it only at exactly 0.
						if (recordTime != CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].recordTime) {
								recordTime = CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].recordTime;
								if (recordTime <= 0) {
										if (recordTimeLabel.gameObject.activeInHierarchy) {
												recordTimeLabel.gameObject.SetActive (false);	
										}
								} else {
										if (!recordTimeLabel.gameObject.activeInHierarchy) {
												recordTimeLabel.gameObject.SetActive (true);	
										}
										// The time is wrapped in the label's colour markup so that
										// only the value is tinted.
										recordTimeLabel.text = "最佳记录 [FFFF00]" + CommonUtil.GetFormatTime (CompetitionController.instance.competitions [GameData.nowCompetitionArrayPostion].recordTime) + "[-]";
								}
						}
				} else {
						if (recordTime != levelData.recordTime) {
								recordTime = levelData.recordTime;
								if (levelData.recordTime == 0) {
										if (recordTimeLabel.gameObject.activeInHierarchy) {
												recordTimeLabel.gameObject.SetActive (false);	
										}
								} else {
										if (!recordTimeLabel.gameObject.activeInHierarchy) {
												recordTimeLabel.gameObject.SetActive (true);	
										}
										recordTimeLabel.text = "最佳记录 [FFFF00]" + CommonUtil.GetFormatTime (levelData.recordTime) + "[-]";
								}
						}
				}
		}
}
