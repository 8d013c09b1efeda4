/*
 * MotorSaveData holds one motor's saved state. MotorData is the scene component for one motor. It
 * holds costs and stats and copies lock, unit grade, hire and handsel state from
 * GameData.motorDatas[motorIndex] every frame. It also loads its model from Resources by its
 * GameObject name, counts the remaining upgrades and their gold cost, and sends unlock and upgrade
 * requests through InterfaceForServer.
 */
using UnityEngine;

public class MotorSaveData
{
	public MotorUnit[] motorUnits;
	public bool isLock;
	public bool isHired;
	public int hiredTimes;
	public bool isHandsel;
}

public class MotorData : MonoBehaviour 
{
	public int motorIndex;
	public MotorType motorType;			// 默认
	public string motorName;
	public int motorGrade;				// 默认
	
	public MotorUnit[] motorUnits;
	
	public bool isLock;					// 默认
	public CostInfo unLockCost;
	
	public bool isHired;
	public CostInfo hiredCost;
	public int hiredTimes;
	
	public CostInfo allUpdateCost;
    public bool isHandsel;
    public CostInfo handselCost;		// 默认
    public CostInfo promoCost;
	
	public bool isShowTip;
	
	// Level Only
	[System.NonSerialized]
	public float CurrentEngineValue;
	[System.NonSerialized]
	public float CurrentBrakeValue;
	[System.NonSerialized]
	public float CurrentNitrogenValue;
	[System.NonSerialized]
	public float CurrentTireValue;
	[System.NonSerialized]
	public float CurrentMissRate;
	
	
	// Use this for initialization
	void Start () {
		
		// The GameObject name must match a prefab path under a Resources folder. The instance is
		// parented with zero local offset and rotation.
		GameObject go = Resources.Load<GameObject>(this.gameObject.name);
		
		GameObject instance = Instantiate(go) as GameObject;
		instance.transform.parent = this.transform;
		instance.transform.localPosition = Vector3.zero;
		instance.transform.localRotation = Quaternion.identity;
		Update();
	}
	
	void OnEnable(){
		Update();
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// GameData.motorDatas[motorIndex].motorUnits must have at least as many entries as
		// motorUnits here.
		isLock = GameData.motorDatas[motorIndex].isLock;
		for(int i=0; i<motorUnits.Length; i++)
		{
			motorUnits[i].unitGrade = GameData.motorDatas[motorIndex].motorUnits[i].unitGrade;
		}
        hiredTimes = GameData.motorDatas[motorIndex].hiredTimes;
		// When no hire uses are left, the hire flag is cleared in GameData and saved under a key
		// such as "Motor3Hired".
		if(hiredTimes <= 0 && GameData.motorDatas[motorIndex].isHired)
		{
			GameData.motorDatas[motorIndex].isHired = false;
			CommonUtil.SetDataBool("Motor" + motorIndex + "Hired", false);
		}
		isHired = GameData.motorDatas[motorIndex].isHired;
        isHandsel= GameData.motorDatas[motorIndex].isHandsel;
	}
	
	public bool isAllUpdate(){
        // For motors unlocked by Lottery, this also sets every unit to its top grade in both this
        // component and GameData. The count below is then 0, so the method returns true for them.
        if (unLockCost.type == CostType.Lottery)
        {
            for (int i = 0; i < motorUnits.Length; i++)
            {
                motorUnits[i].unitGrade = GameData.motorDatas[motorIndex].motorUnits[i].unitGrade = motorUnits[i].unitGradeInfos.Length - 1;
            }
        }
		return this.remainUpdateCount() == 0;
	}
	
	public int remainUpdateCount(){
		int updateCount = 0;
		for(int i=0; i<motorUnits.Length; i++)
		{
			// Grades run from 0 to unitGradeInfos.Length - 1. A unit with 5 grade infos at grade 2
			// has 2 upgrades left.
			updateCount += motorUnits[i].unitGradeInfos.Length - 1 - motorUnits[i].unitGrade;
		}
		return updateCount;
	}
	
	public int remainUpdateGold(){
		int gold = 0;
		for(int i=0; i<motorUnits.Length; i++)
		{
			for(int j=0; j<motorUnits[i].unitGradeInfos.Length; j++)
			{
				// Adds buyCost for each grade above the current one. At grade 2 of 5, the costs at
				// indices 3 and 4 are added.
				if(j > motorUnits[i].unitGrade){
					gold += motorUnits[i].unitGradeInfos[j].buyCost.value;
				}
			}
		}
		return gold;
	}
	
	public void updateAllUnits(){
		InterfaceForServer.AllMotorUnitsLevelUp(motorIndex);
		for(int i=0; i<motorUnits.Length; i++)
		{
			// The reported amount is unitGradeInfos.Length minus the grade in GameData, for
			// example 5 − 2 = 3.
			MissionDataCollector.CollectUpdateMotor(motorUnits[i].unitGradeInfos.Length - GameData.motorDatas[this.motorIndex].motorUnits[i].unitGrade);
		}
	}
	
	public void PromoSuccess(){
        InterfaceForServer.DiamondUnlockMotor(GameData.diamondCount, motorIndex, delegate(bool ondone1)
        {
           // The handsel grant, success dialog and sound all run inside the server callback,
           // whatever bool it passes.
           this.handselCost.GetHandsel();
        DialogRootController.instance.ShowDialog(DialogType.BuySuccess);
        SoundManager.instance.PlayBuySuccess();
        });
	}
}
