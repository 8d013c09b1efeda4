/*
 * On each enable, shows the purchase-success text or a custom message. It also grants motor 3 or 4
 * with a tip when that motor's flag is set and the motor is still locked. Flags are cleared as
 * they are used, but the motor flags are cleared only on the granting branch.
 */
using UnityEngine;

public class BuySuccessDialog : MonoBehaviour
{
	public static BuySuccessDialog instance;
	
	public GameObject tips;
	
	public UILabel tipsLabel;
	
	public bool isMotor3;
	
	public bool isMotor4;
    
    public bool isHansel;
    
    public UILabel showLabel;
    
    public string showInfo;


	// Use this for initialization
	void Start ()
	{
	}
	
	public void Init()
	{
		instance = this;
	}
	
	void OnEnable ()
	{	
		if (isMotor3 && GameData.motorDatas[3].isLock) {
			tips.SetActive (true);
			tipsLabel.text = "获赠赛车“铃木隼”";
			isMotor3 = false;
			isMotor4 = false;
			UnLockMotor (3);
		} else if (isMotor4 && GameData.motorDatas[4].isLock){
			tips.SetActive (true);
			tipsLabel.text = "获赠赛车“雅马哈”";
			isMotor3 = false;
			isMotor4 = false;
			UnLockMotor (4);
		} else {
			tips.SetActive (false);
		}
        
        if (isHansel) {
            isHansel = false;
            showLabel.text = showInfo;
        } else {
            showLabel.text = "购买成功！";
        }
	}
	
	private void UnLockMotor(int index)
	{
		// Unlocking goes through the server gold-unlock call with the current gold count and no
		// callback.
		InterfaceForServer.GoldUnlockMotor (GameData.goldCount, index, false, null);
	}
}
