/*
 * Result screen shown at the end of a competition race. Each time it is enabled with a selected
 * level, CalculateResult runs first. It rewrites the level's rank, best rank and record time, and
 * totals the coin reward. The screen is then reset, its labels are filled, and the win sequence
 * plays. Last, the result goes to the server in two chained calls: competition info, then
 * CompetitionEnd with the new gold total. A failure in either call opens the Timeout dialog.
 */
using UnityEngine;

public class EndCompInfo : MonoBehaviour {
    public WeaponSelectController weaponController;
	public MotorShowController motorController;
	public AllMissionsController missionController;
    public SeasonShowController seasonController;
	public GameObject successGO;
	public GameObject successLabel;
    public GameObject successBG;
	public GameObject successLight;
    public GameObject successStars;
    public UILabel rankLabel;
    public UILabel timeLabel;
    public UILabel coinCountLabel;
	public GameObject backButton;
	public GameObject restartButton;
	public GameObject[] lights;
	
	private int GetCoinCount;
    private float recordTime;
    private int recordRank;
    private bool[] recordTask;
    private bool isNewRecord;
	
	// Use this for initialization
	void Start () {
        recordTask = new bool[GameData.levelTaskCount];
	}

	void OnEnable()
	{
        // The component can be enabled before any level is chosen. In that case there is nothing
        // to show or send.
        if (GameData.selectedLevel == null)
        {
            return;
        }
		CalculateResult();
		InitAnimation();
		InitLabel();
		UpdateTime(GameData.selectedLevel.OverTime);
		UpdateCoinCount(GetCoinCount);
		ShowSuccessAnimation();
		ShowButton();
        // playerRank has just been set by RecordRank to the best rank so far. A win is therefore
        // reported if the player has ever finished first, not only in this race. CompetitionEnd
        // runs only after the first call succeeds, and it sends the stored gold plus this race's
        // coins.
        InterfaceForServer.PostCompetitionInfo(true, CompetitionController.instance.competitions[CompetitionController.instance.CompIndex].actId, GameData.selectedLevel.OverTime, GameData.selectedMotor.motorIndex, GameData.selectedLevel.playerRank == 1?1:0, delegate(bool ondone1)
        {
            if (ondone1)
                InterfaceForServer.CompetitionEnd(true, GameData.goldCount + GetCoinCount, GameData.diamondCount,
                    GameData.selectedMotor.motorIndex, GameData.selectedWeapon.weaponIndex, delegate (bool ondone2)
                    {
                        if (!ondone2)
                            DialogRootController.instance.ShowDialog(DialogType.Timeout);
                    });
            else
                DialogRootController.instance.ShowDialog(DialogType.Timeout);
        });
	}
	
	/// <summary>
	/// Rank rewards go in first, then a record-time bonus for the level type, then per-event
	/// rewards. Knockout levels count a time record only for the winner (OverRank 1). Example: 200
	/// coins with a coin prop of coinValue 50 gives (int)(200 * 1.5) = 300, and the doubling step
	/// then makes 600.
	/// </summary>
	private void CalculateResult()
	{
		GetCoinCount = 0;
		
		this.RecordRank();
		this.ShowCountLabel();
		switch(GameData.selectedLevel.levelType)
		{
			case LevelType.Classic:
            case LevelType.Fence:
                this.RecordTime();
				break;

            case LevelType.Knockout:
                if (GameData.selectedLevel.OverRank <= 1)
                {
                    this.RecordTime();
                }
                break;
		}
		
		// Coin
		GetCoinCount += GameData.selectedLevel.GetCoinCount;
        MissionDataCollector.CollectCoinGet(GameData.selectedLevel.GetCoinCount);
		
		// Roller
		GetCoinCount += GameData.selectedLevel.RollerCount * GameData.levelDefaultCoinRoller;
        MissionDataCollector.CollectRoller(GameData.selectedLevel.RollerCount);
		
		// Spiral
		GetCoinCount += GameData.selectedLevel.SpiralCount * GameData.levelDefaultCoinSpiral;
        MissionDataCollector.CollectSpiral(GameData.selectedLevel.SpiralCount);
		
		// KnockedCount
		GetCoinCount += GameData.selectedLevel.KnockedCount * GameData.levelDefaultCoinKnocked;
        MissionDataCollector.CollectKnocked(GameData.selectedLevel.KnockedCount);
		
		// Undamage
		GetCoinCount += (GameData.selectedLevel.DamageCount <= 0 ? GameData.levelDefaultCoinNoDamage : 0);
		
		// Prop
		if(GameData.selectedProp.isCoin)
		{
			GetCoinCount = (int)(GetCoinCount * (1.0f + GameData.selectedProp.coinValue / 100f));
		}
        // The doubling comes after the prop multiplier, so it also doubles the prop bonus.
        GetCoinCount = GetCoinCount * 2;
		
		GameAnalytics.CoinBonusAnaytics(GetCoinCount, CostType.Gold, Umeng.GA.BonusSource.Level);
	}
	
	/// <summary>
	/// Fence levels have no race position, so OverRank comes from OverTime against the first three
	/// positionTimes thresholds. A time slower than all three gives rank 4. Ranks 1 to 3 each earn
	/// a fixed bonus.
	/// </summary>
	private void RecordRank()
	{
        // fence levle.
        if (GameData.selectedLevel.levelType == LevelType.Fence)
        {
            if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes[0])
            {
                GameData.selectedLevel.OverRank = 1;
            }
            else if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes[1])
            {
                GameData.selectedLevel.OverRank = 2;
            }
            else if (GameData.selectedLevel.OverTime <= GameData.selectedLevel.positionTimes[2])
            {
                GameData.selectedLevel.OverRank = 3;
            }
            else
            {
                GameData.selectedLevel.OverRank = 4;
            }
        }

        switch (GameData.selectedLevel.OverRank)
		{
		case 1:
			GetCoinCount += GameData.levelDefaultCoinRankFirst;
			break;
		case 2:
			GetCoinCount += GameData.levelDefaultCoinRankSecond;
			break;
		case 3:
			GetCoinCount += GameData.levelDefaultCoinRankThird;
			break;
		}

		// playerRank 0 means no earlier finish. The improvement bonus is startValue * (4 -
		// OverRank) on a first finish, or startValue * (old - new) on a better one. Example: old
		// rank 3, new rank 1 and startValue 50 give 100. playerRank keeps the best rank, so
		// pass-level progress counts only the first time rank 1 is reached.
		if(GameData.selectedLevel.playerRank == 0 || GameData.selectedLevel.playerRank > GameData.selectedLevel.OverRank){
			if(GameData.selectedLevel.OverRank <= 3 && GameData.selectedLevel.OverRank > 0){
				if(GameData.selectedLevel.playerRank == 0){
					GetCoinCount += GameData.selectedLevel.startValue * (4 - GameData.selectedLevel.OverRank);
				}else{
					GetCoinCount += GameData.selectedLevel.startValue * (GameData.selectedLevel.playerRank - GameData.selectedLevel.OverRank);
				}
			}
			
			GameData.selectedLevel.playerRank = GameData.selectedLevel.OverRank;
			
			if(GameData.selectedLevel.playerRank == 1)
			{
				MissionDataCollector.CollectPassLevel(1);
			}
		}
	}
	
	private void RecordTime()
	{
        //time
        isNewRecord = false;
        // A recordTime of 0 means no time is stored yet. Otherwise only a strictly faster OverTime
        // replaces it and earns the record bonus.
        if (GameData.selectedLevel.recordTime == 0 || GameData.selectedLevel.recordTime > GameData.selectedLevel.OverTime)
        {
            isNewRecord = true;
            GetCoinCount += GameData.levelDefaultCoinRecordTime;
            this.recordTime = GameData.selectedLevel.recordTime = GameData.selectedLevel.OverTime;
        }

	}
	
	private void InitAnimation()
	{
		// iTween.Stop halts every running tween, including the looping light sweeps from an
		// earlier ShowButton. This lets the sequence replay from a clean state on each enable.
		iTween.Stop();
        successGO.SetActive(false);
        successLabel.SetActive(false);
        successLight.SetActive(false);
        successBG.SetActive(false);
        successStars.SetActive(false);
        backButton.SetActive(false);
        restartButton.SetActive(false);

		for(int i=0; i<lights.Length; i++)
		{
			lights[i].SetActive(false);
		}
	}
	
	private void InitLabel()
	{
        rankLabel.text = "第" + CommonUtil.GetChineseNum(GameData.selectedLevel.OverRank) + "名";
        timeLabel.text = CommonUtil.GetFormatTime(0);
        coinCountLabel.text = "0";
	}
	
	private void ShowSuccessAnimation()
	{
		iTween.Stop();
        SoundManager.instance.PlayGameWin();
        SoundManager.instance.PlayGameWinVoices();
        this.successGO.SetActive(true);
        this.successLabel.SetActive(true);
        GameAnalytics.LevelAnalytics(GameData.selectedLevel.seasonIndex, GameData.selectedLevel.levelIndex, true, false);
        // Cancelling the pending call stops two background reveals from stacking when the screen
        // is re-enabled within half a second.
        if (IsInvoking("ShowSuccessBG"))
        {
            CancelInvoke("ShowSuccessBG");
        }

        Invoke("ShowSuccessBG", 0.5f);

        // Only ranks 1 to 3 count as a pass. Fence rank 4, or any worse rank, marks the level
        // failed.
        if (GameData.selectedLevel.OverRank > 3)
        {
            GameData.selectedLevel.isFail = true;
        }
        else
        {
            GameData.selectedLevel.isFail = false;
        }
	}
	
	public void ShowSuccessBG()
	{
        successBG.SetActive(true);
        iTween.PunchScale(successBG,
            iTween.Hash(
                "x", 2.0f,
                "y", 2.0f,
                "time", 0.5f,
                "ignoretimescale", true));

        ShowSuccessLight();
	}
	
	public void ShowSuccessLight()
	{
        successLight.SetActive(true);
        iTween.PunchScale(successLight,
            iTween.Hash(
                "x", 0.1f,
                "y", 0.1f,
                "time", 0.5f,
                "ignoretimescale", true));
        successStars.SetActive(true);
	}

    public void ShowCountLabel()
    {
        // The tweens call UpdateTime and UpdateCoinCount by name through onupdate. Renaming those
        // methods or changing their parameter types would break these updates.
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", 0.0f,
                "to", GameData.selectedLevel.OverTime,
                "onupdate", "UpdateTime",
                "ignoretimescale", true));
        iTween.ValueTo(gameObject,
            iTween.Hash(
                "from", 0,
                "to", GetCoinCount,
                "onupdate", "UpdateCoinCount",
                "delay", 0.3f,
                "ignoretimescale", true));
    }

    public void UpdateTime(float time)
    {
        timeLabel.text = CommonUtil.GetFormatTime(time);
    }

    public void UpdateCoinCount(int count)
    {
        coinCountLabel.text = count + string.Empty;
    }

    public void ShowButton()
    {
        // lights needs at least two entries. The two sweep across local x from +1200 to -1200 and
        // back in opposite directions, looping every 2 seconds regardless of time scale.
        lights[0].SetActive(true);
        lights[0].transform.localPosition = new Vector3(1200f, lights[0].transform.localPosition.y, 0f);
        iTween.MoveTo(lights[0], iTween.Hash(
            "x", -1200f,
            "time", 2f,
            "islocal", true,
            "looptype", "loop",
            "ignoretimescale", true));

        lights[1].SetActive(true);
        lights[1].transform.localPosition = new Vector3(-1200.0f, lights[1].transform.localPosition.y, 0f);
        iTween.MoveTo(lights[1], iTween.Hash(
            "x", 1200f,
            "time", 2f,
            "islocal", true,
            "looptype", "loop",
            "ignoretimescale", true));

		backButton.SetActive(true);
        restartButton.SetActive(true);
        restartButton.GetComponentInChildren<UILabel>().text = "再次挑战";
	}
	
}
