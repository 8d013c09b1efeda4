/*
 * Scores a finished level and drives its result screen. Each time the panel is enabled, it first
 * adds up the coins earned from rank, tasks, record time and in-level counts, and saves the new
 * gold, rank, tasks and record time. It then hides every visual, sets the labels and reports the
 * result to the server. Inside the server callback it plays the win or fail animation and shows
 * the buttons. The animation is a chain of iTween oncomplete callbacks: rank stars, then task
 * stars, then the counting labels, which read GetCoinCount and isNewRecord as left by
 * CalculateResult.
 */
using UnityEngine;

public class OverResultInfo : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened instance.
	/// </summary>
	public static OverResultInfo instance;
	public WeaponSelectController weaponController;
	public MotorShowController motorController;
	public AllMissionsController missionController;
	public SeasonShowController seasonController;
	public GameObject successGO;
	public GameObject successLabel;
	public GameObject successBG;
	public GameObject successLight;
	public GameObject successStars;
	public GameObject failGO;
	public GameObject failLabel;
	public UILabel rankLabel; 
	public GameObject[] rankStars;
	public UILabel[] taskLabels;
	public GameObject[] taskStars;
	public UILabel timeLabel;
	public UILabel coinCountLabel;
	public GameObject backButton;
	public GameObject restartButton;
	public GameObject nextButton;
	public GameObject[] lights;
	public GameObject bestRecord;
	/// <summary>
	/// Coins earned by this result. CalculateResult resets it and builds it up, and ShowCountLabel
	/// animates the label up to it.
	/// </summary>
	int GetCoinCount;
	float recordTime;
	int recordRank;
	bool[] recordTask;
	/// <summary>
	/// Set only by RecordTime when this run beats the stored time. UpdateTime reads it to pop the
	/// best-record badge.
	/// </summary>
	bool isNewRecord;
	
	void Awake(){
		instance = this;
	}
	// Use this for initialization
	void Start () {
		// One slot per level task, sized from GameData.levelTaskCount.
		recordTask = new bool[GameData.levelTaskCount];
	}
	
	/// <summary>
	/// CalculateResult must run first: RecordRank may set OverRank (Fence levels), InitLabel
	/// displays it, and CheckpointEnd sends the updated playerRank, recordTime and task flags.
	/// </summary>
	void OnEnable(){

		CalculateResult ();
		InitAnimation ();
		InitLabel ();
		
		// Reads tasks[0] and tasks[1], so the level needs at least two tasks. The callback's bool
		// is not checked; animations and buttons appear only once the callback is invoked.
		InterfaceForServer.CheckpointEnd(GameData.selectedLevel.seasonIndex,GameData.selectedLevel.levelIndex,GameData.goldCount,GameData.diamondCount,GameData.selectedLevel.playerRank,GameData.selectedLevel.recordTime,GameData.selectedMotor.motorIndex,GameData.selectedWeapon.weaponIndex,GameData.selectedLevel.tasks[0].isFinished,GameData.selectedLevel.tasks[1].isFinished,delegate(bool ondone){
			// Any rank above 3 counts as a fail, including the rank 4 that RecordRank gives Fence
			// levels past the third time threshold.
			if(GameData.selectedLevel.OverRank>3){
				ShowFailAnimation();		
			}else{
				ShowSuccessAnimation();	
			}

			if(GameData.motorDatas[GameData.motorShowIndex].isLock){
				motorController.ShowLastUnLock();
			}
			missionController.UpdateAllMissions();
			ShowButton();
		});


	}
	
	/// <summary>
	/// Order of steps: rank, task and record-time bonuses come first, then the per-level counts and
	/// the no-damage bonus, then the coin prop multiplier, then doubling. Example: a sum of 100
	/// with coinValue 20 gives (int)(100 × 1.2) = 120, which is doubled to 240 and added to the
	/// saved gold.
	/// </summary>
	void CalculateResult(){
		GetCoinCount = 0;
		isNewRecord = false;
		RecordRank();
		RecordTask();
		// Knockout saves a time only when OverRank is 1 or lower. Classic, Fence and Competition
		// always do, and other types never do.
		switch (GameData.selectedLevel.levelType) {
		case LevelType.Classic:
			RecordTime ();
			break;
		case LevelType.Knockout:
			if(GameData.selectedLevel.OverRank <= 1){
				RecordTime();
			}
			break;
		case LevelType.Fence:
			RecordTime ();
			break;
		case LevelType.Competition:
			RecordTime ();
			break;
		default:
			break;
		}
		GetCoinCount += GameData.selectedLevel.GetCoinCount;
		MissionDataCollector.CollectCoinGet (GameData.selectedLevel.GetCoinCount);
		
		GetCoinCount += GameData.selectedLevel.RollerCount * GameData.levelDefaultCoinRoller;
		MissionDataCollector.CollectRoller (GameData.selectedLevel.RollerCount);
		
		GetCoinCount += GameData.selectedLevel.SpiralCount * GameData.levelDefaultCoinSpiral;
		MissionDataCollector.CollectSpiral (GameData.selectedLevel.SpiralCount);
		
		GetCoinCount += GameData.selectedLevel.KnockedCount * GameData.levelDefaultCoinKnocked;
		MissionDataCollector.CollectKnocked (GameData.selectedLevel.KnockedCount);
		
		// Flat bonus only when the run took no damage at all.
		GetCoinCount += (GameData.selectedLevel.DamageCount <= 0) ? GameData.levelDefaultCoinNoDamage : 0;
		if (GameData.selectedProp.isCoin) {
			// coinValue is a percentage. The product is truncated to int before the doubling
			// below.
			GetCoinCount = (int)(GetCoinCount * (1 + GameData.selectedProp.coinValue / 100f));
		}
		GetCoinCount = GetCoinCount * 2;
		GameData.goldCount += GetCoinCount;
		CommonUtil.SetDataInt ("GoldCount", GameData.goldCount);
		GameAnalytics.CoinBonusAnaytics (GetCoinCount, CostType.Gold, Umeng.GA.BonusSource.Level);
	}
	/// <summary>
	/// For Fence levels, the rank comes from OverTime against ascending thresholds, e.g.
	/// positionTimes {30, 40, 50} and OverTime 42 give rank 3. A lower rank is better, and
	/// playerRank 0 means no rank has been stored yet.
	/// </summary>
	void RecordRank(){
		if (GameData.selectedLevel.levelType == LevelType.Fence) {
			if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes [0]) {
				GameData.selectedLevel.OverRank = 1;
			} else if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes [1]) {
				GameData.selectedLevel.OverRank = 2;
			} else if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes [2]) {
				GameData.selectedLevel.OverRank = 3;
			} else {
				GameData.selectedLevel.OverRank = 4;
			}
		}
		
		switch (GameData.selectedLevel.OverRank) {
		case 1:
			GetCoinCount += GameData.levelDefaultCoinRankFirst;
			break;
		case 2:
			GetCoinCount += GameData.levelDefaultCoinRankSecond;
			break;
		case 3:
			GetCoinCount += GameData.levelDefaultCoinRankThird;
			break;
		default:
			break;
		}
		// Runs only when this rank beats the stored best, or when none exists. A first result
		// above 3 is still stored (e.g. 4) with no coins.
		if (GameData.selectedLevel.playerRank == 0 || GameData.selectedLevel.playerRank > GameData.selectedLevel.OverRank) {
			if (GameData.selectedLevel.OverRank <= 3 && GameData.selectedLevel.OverRank > 0) {
				if (GameData.selectedLevel.playerRank == 0) {
					// On a first placement, rank r pays startValue × (4 − r). Improving later pays
					// startValue × (old − new). Example with startValue 10: first rank 2 pays 20,
					// and a later rank 1 pays 10, so reaching first place totals 30 either way.
					GetCoinCount += GameData.selectedLevel.startValue * (4 - GameData.selectedLevel.OverRank);
				} else {
					GetCoinCount += GameData.selectedLevel.startValue * (GameData.selectedLevel.playerRank - GameData.selectedLevel.OverRank);
				}
			}
			
			GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;
			CommonUtil.SetDataInt ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "Rank", GameData.selectedLevel.playerRank);
			// Counted only when the stored best becomes 1, so each level adds at most one pass to
			// the mission data.
			if (GameData.selectedLevel.playerRank == 1) {
				MissionDataCollector.CollectPassLevel (1);
			}
		}
	}
	/// <summary>
	/// Tasks already flagged as finished are skipped, so each task pays startValue only once. Newly
	/// met tasks are flagged and saved under a per-season, per-level, per-task key.
	/// </summary>
	void RecordTask(){
		for (int i = 0; i < GameData.selectedLevel.tasks.Length; i++) {
			if (GameData.selectedLevel.tasks [i].isFinished)
				continue;
			if (isTaskFinish (GameData.selectedLevel.tasks [i])) {
				GetCoinCount += GameData.selectedLevel.startValue;
				GameData.selectedLevel.tasks[i].isFinished = true;
				CommonUtil.SetDataBool ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "Task" + i, true);
			}
		}
	}
	
	void RecordTime(){
		// The saved record is loaded into selectedLevel.recordTime on every call, even when it is
		// not beaten. A missing key reads as 0, meaning no record.
		GameData.selectedLevel.recordTime = CommonUtil.GetDataFloat ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "RecordTime", 0f);
		// A smaller time is better, and a stored 0 always counts as beaten.
		if (GameData.selectedLevel.recordTime == 0 || GameData.selectedLevel.recordTime > GameData.selectedLevel.OverTime) {
			isNewRecord = true;
			GetCoinCount += GameData.levelDefaultCoinRecordTime;
			recordTime = GameData.selectedLevel.recordTime = GameData.selectedLevel.OverTime;
			CommonUtil.SetDataFloat ("Season" + GameData.selectedLevel.seasonIndex + "Level" + GameData.selectedLevel.levelIndex + "RecordTime", GameData.selectedLevel.OverTime);
		}
	}
	
	/// <summary>
	/// The panel is reused between runs, so this stops all tweens (including the looping lights)
	/// and hides everything before the chain starts again.
	/// </summary>
	void InitAnimation(){
		iTween.Stop ();
		successGO.SetActive (false);
		successLabel.SetActive (false);
		successLight.SetActive (false);
		successBG.SetActive (false);
		successStars.SetActive (false);
		failGO.SetActive (false);
		failLabel.SetActive (false);
		for (int i = 0; i < rankStars.Length; i++) {
			rankStars [i].SetActive (false);
		}
		for (int i = 0; i < taskStars.Length; i++) {
			taskStars [i].SetActive (false);
		}
		
		backButton.SetActive (false);
		restartButton.SetActive (false);
		nextButton.SetActive (false);
		
		for (int i = 0; i < lights.Length; i++) {
			lights [i].SetActive (false);
		}
		bestRecord.SetActive (false);
	}
	
	void InitLabel(){
		rankLabel.text = "第"+ CommonUtil.GetChineseNum(GameData.selectedLevel.OverRank) +"名";
		// In isLoadComp mode the task labels are left as they are, and ShowTaskStarOne likewise
		// skips the task stars.
		if (!GameData.isLoadComp) {
			InitTaskLabel ();
			
		}
		
		
		// Both labels start at zero and are counted up by ShowCountLabel.
		timeLabel.text = CommonUtil.GetFormatTime (0);
		coinCountLabel.text = "0";
	}
	
	void InitTaskLabel(){
		
		// Walks taskLabels but indexes tasks, so tasks needs at least as many entries as
		// taskLabels. UseWeapon indexes weaponController.weapons directly by exeCount. The
		// [00FF00]…[-] pairs are NGUI colour markup.
		for (int i = 0; i < taskLabels.Length; i++) {
			switch (GameData.selectedLevel.tasks[i].type) {
			case TaskType.NoDamage:
				taskLabels[i].text = "无损坏";
				break;
			case TaskType.Spiral:
				taskLabels[i].text = "水平螺旋x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount+"[-]";
				break;
			case TaskType.Roller:
				taskLabels[i].text = "桶滚x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount+"[-]";
				break;
			case TaskType.Knocked:
				taskLabels[i].text = "击倒对手x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount+"[-]";
				break;
			case TaskType.GetCoin:
				taskLabels[i].text = "获得金币x[00FF00]" + GameData.selectedLevel.tasks[i].exeCount+"[-]";
				break;
			case TaskType.UseMotor:
				taskLabels[i].text = "使用赛车 [00FF00]<"+ motorController.GetMotorDataByRealIndex(GameData.selectedLevel.tasks[i].exeCount).motorName +">[-]";
				break;
			case TaskType.LimitTime:
				taskLabels[i].text = "限时完成 [00FF00]"+ CommonUtil.GetFormatTime (GameData.selectedLevel.tasks [i].exeCount)+"[-]";
				break;
			case TaskType.UseWeapon:			
				taskLabels[i].text = "使用武器 [00FF00]<"+ weaponController.weapons[GameData.selectedLevel.tasks[i].exeCount].weaponName +">[-]";
				break;
			default:
				taskLabels[i].text = "错误";
				break;
			}
		}
	}
	
	void ShowSuccessAnimation(){
		iTween.Stop ();
		SoundManager.instance.PlayGameWin();
		SoundManager.instance.PlayGameWinVoices();
		successGO.SetActive (true);
		successLabel.SetActive (true);
		// When the punch ends, iTween calls ShowRankStarOne on this object, which starts the star
		// chain. "ignoretimescale" keeps the chain running even if Time.timeScale is zero.
		iTween.PunchScale (successLabel, iTween.Hash ("x", 5.0F, "y", 5.0F, "time", 1.0F, "oncomplete", "ShowRankStarOne", "oncompletetarget", gameObject, "ignoretimescale", true));
		GameAnalytics.LevelAnalytics(GameData.selectedLevel.seasonIndex, GameData.selectedLevel.levelIndex, true, false);
		
		// Cancels any pending call so that re-enabling quickly cannot run ShowSuccessBG twice.
		if(IsInvoking("ShowSuccessBG"))
			CancelInvoke("ShowSuccessBG");
		Invoke ("ShowSuccessBG", 0.5F);
		// Only the success path starts the background and light effects.
		GameData.selectedLevel.isFail = false;
	}
	
	void ShowFailAnimation(){
		iTween.Stop ();
		SoundManager.instance.PlayGameFail();
		SoundManager.instance.PlayGameFailVoices();
		failGO.SetActive (true);
		failLabel.SetActive (true);
		iTween.PunchScale (failLabel, iTween.Hash ("x", 5.0F, "y", 5.0F, "time", 1.0F, "oncomplete", "ShowRankStarOne", "oncompletetarget", gameObject, "ignoretimescale", true));
		GameAnalytics.LevelAnalytics(GameData.selectedLevel.seasonIndex, GameData.selectedLevel.levelIndex, true, true);
		GameData.selectedLevel.isFail = true;
	}
	
	public void ShowSuccessBG(){
		successBG.SetActive (true);
		iTween.PunchScale (successBG, iTween.Hash ("x", 2.0F, "y", 2.0F, "time", 0.5F,  "ignoretimescale", true));
		ShowSuccessLight ();
	}
	public void ShowSuccessLight(){
		successLight.SetActive (true);
		iTween.PunchScale (successLight, iTween.Hash ("x", 0.1F, "y", 0.1F, "time", 0.5F,  "ignoretimescale", true));
		successStars.SetActive (true);
	}
	
	/// <summary>
	/// Each rank step shows one more star while the rank allows it, otherwise it jumps to the task
	/// stars. Trace for OverRank 2: star one, then in ShowRankStarTwo 2 &gt; 2 is false so star
	/// two, then in ShowRankStarThree 2 &gt; 1 so it goes to ShowTaskStarOne. Rank 1 gets three
	/// stars and rank 3 gets one.
	/// </summary>
	public void ShowRankStarOne(){
		if (GameData.selectedLevel.OverRank > 3) {
			ShowTaskStarOne ();
		} else {
			rankStars[0].SetActive(true);
			rankStars[0].transform.localScale = Vector3.one;
			iTween.ShakeScale(rankStars[0], iTween.Hash("x", 2.0F, "y", 2.0F, "time", 0.2F, "oncomplete", "ShowRankStarTwo", "oncompletetarget", gameObject,  "ignoretimescale", true));
		}
	}
	public void ShowRankStarTwo(){
		if (GameData.selectedLevel.OverRank > 2) {
			ShowTaskStarOne ();
		} else {
			rankStars[1].SetActive(true);
			rankStars[1].transform.localScale = Vector3.one;
			iTween.ShakeScale(rankStars[1], iTween.Hash("x", 2.0F, "y", 2.0F, "time", 0.2F, "oncomplete", "ShowRankStarThree", "oncompletetarget", gameObject,  "ignoretimescale", true));
		}
	}
	public void ShowRankStarThree(){
		if (GameData.selectedLevel.OverRank > 1) {
			ShowTaskStarOne ();
		} else {
			rankStars[2].SetActive(true);
			rankStars[2].transform.localScale = Vector3.one;
			iTween.ShakeScale(rankStars[2], iTween.Hash("x", 2.0F, "y", 2.0F, "time", 0.2F, "oncomplete", "ShowTaskStarOne", "oncompletetarget", gameObject,  "ignoretimescale", true));
		}
	}
	
	/// <summary>
	/// Stars are judged by isTaskFinish on this run's counts, not by the saved isFinished flag, so
	/// a task completed earlier but not this run shows no star.
	/// </summary>
	public void ShowTaskStarOne(){
		if(GameData.isLoadComp){
			ShowCountLabel();
			return;
		}
		
		if (!isTaskFinish (GameData.selectedLevel.tasks [0])) {
			ShowTaskStarTwo();
		} else {
			taskStars[0].SetActive(true);
			taskStars[0].transform.localScale = Vector3.one;
			iTween.ShakeScale(taskStars[0], iTween.Hash("x", 2.0F, "y", 2.0F, "time", 0.2F, "oncomplete", "ShowTaskStarTwo", "oncompletetarget", gameObject,  "ignoretimescale", true));
		}
	}
	public void ShowTaskStarTwo(){
		if(GameData.isLoadComp)
			return;
		
		if (!isTaskFinish (GameData.selectedLevel.tasks [1])) {
			ShowCountLabel();
		} else {
			taskStars[1].SetActive(true);
			taskStars[1].transform.localScale = Vector3.one;
			iTween.ShakeScale(taskStars[1], iTween.Hash("x", 2.0F, "y", 2.0F, "time", 0.2F, "oncomplete", "ShowCountLabel", "oncompletetarget", gameObject,  "ignoretimescale", true));
		}
	}
	
	
	/// <summary>
	/// Time counts from 0 to OverTime. The coin counter starts 0.3 s later and counts up to
	/// GetCoinCount.
	/// </summary>
	public void ShowCountLabel(){
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0.0F, "to", GameData.selectedLevel.OverTime, "onupdate", "UpdateTime",  "ignoretimescale", true));
		iTween.ValueTo (gameObject, iTween.Hash ("from", 0, "to", GetCoinCount, "onupdate", "UpdateCoinCount", "delay", 0.3F, "ignoretimescale", true));
	}
	
	public void UpdateTime(float time){
		timeLabel.text = CommonUtil.GetFormatTime (time);
		// The badge pops once the time counter reaches the run's time, and only if RecordTime
		// flagged a new record.
		if (time >= GameData.selectedLevel.OverTime && isNewRecord) {
			bestRecord.SetActive(true);
			bestRecord.transform.localScale = Vector3.one;
			iTween.PunchScale (bestRecord, iTween.Hash ("x", 4.0F, "y", 5.0F, "time", 0.5F, "ignoretimescale", true));
		}
	}
	public void UpdateCoinCount(int count){
		coinCountLabel.text = count+"";
	}
	
	/// <summary>
	/// The two lights loop across the panel in opposite directions from ±1200. Next is shown only
	/// when seasonController reports a following level.
	/// </summary>
	public void ShowButton(){
		lights [0].SetActive (true);
		lights [0].transform.localPosition = new Vector3 (1200, lights [0].transform.localPosition.y, 0);
		iTween.MoveTo (lights [0], iTween.Hash ("x", -1200.0F, "time", 2.0F, "islocal", true, "looptype", "loop",  "ignoretimescale", true));
		
		lights [1].SetActive (true);
		lights [1].transform.localPosition = new Vector3 (-1200, lights [1].transform.localPosition.y, 0);
		iTween.MoveTo (lights [1], iTween.Hash ("x", 1200.0F, "time", 2.0F, "islocal", true, "looptype", "loop",  "ignoretimescale", true));
		
		backButton.SetActive (true);
		restartButton.SetActive (true);
		nextButton.SetActive (seasonController.hasNextLevel ());
	}
	
	/// <summary>
	/// Returns true when this run's stats meet the task. For NoDamage, exeCount is the damage
	/// allowed. For LimitTime, it is a maximum OverTime. For UseMotor and UseWeapon, it is the
	/// required index. Unknown types return false.
	/// </summary>
	bool isTaskFinish(LevelTask task){
		bool isFinished = false;
		switch (task.type) {
		case TaskType.NoDamage:
			isFinished = (GameData.selectedLevel.DamageCount <= task.exeCount);
			break;
		case TaskType.Spiral:
			isFinished = (GameData.selectedLevel.SpiralCount >= task.exeCount);
			break;
		case TaskType.Roller:
			isFinished = (GameData.selectedLevel.RollerCount >= task.exeCount);
			break;
		case TaskType.Knocked:
			isFinished = (GameData.selectedLevel.KnockedCount >= task.exeCount);
			break;
		case TaskType.GetCoin:
			isFinished = (GameData.selectedLevel.GetCoinCount >= task.exeCount);
			break;
		case TaskType.UseMotor:
			isFinished = (GameData.selectedMotor.motorIndex == task.exeCount);
			break;
		case TaskType.LimitTime:
			isFinished = (GameData.selectedLevel.OverTime <= task.exeCount);
			break;
		case TaskType.UseWeapon:
			isFinished = (GameData.selectedWeapon.weaponIndex == task.exeCount);
			break;
		default:
			break;
		}
		return isFinished;
	}
}
