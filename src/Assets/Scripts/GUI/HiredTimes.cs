/*
 * Shows a hire background and a remaining-uses label for the motor that the MotorShowController
 * currently shows. It polls every frame and only calls SetActive or sets text when the shown state
 * differs from the data.
 */
using UnityEngine;

public class HiredTimes : MonoBehaviour {
	
	public MotorShowController showController;
	public GameObject hiredBG;
	public UILabel hiredLabel;
	/// <summary>
	/// Last count written to the label, so the text string is rebuilt only when the hire count
	/// changes.
	/// </summary>
	private int hiredTimes;
	
	private MotorData motorData;
	private int showIndex = -1;
	
	// Use this for initialization
	void Start () {
		// Calling Update from Start sets the display before the first frame is drawn.
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		
		UpdateCurrentMotor();
		
		if(motorData.isHired)
		{
			if(!hiredBG.activeInHierarchy)
			{
				hiredBG.SetActive(true);
			}
			
			if(!hiredLabel.gameObject.activeInHierarchy)
			{
				hiredLabel.gameObject.SetActive(true);
			}
			
			if(hiredTimes != motorData.hiredTimes)
			{
				hiredTimes = motorData.hiredTimes;
				hiredLabel.text = "剩余" + motorData.hiredTimes + "次";
			}
		}else{
			if(hiredBG.activeInHierarchy)
			{
				hiredBG.SetActive(false);
			}
			
			if(hiredLabel.gameObject.activeInHierarchy)
			{
				hiredLabel.gameObject.SetActive(false);
			}
		}
	}
	private void UpdateCurrentMotor()
	{
		// MotorData is fetched again only when the shown index changes. The -1 start value differs
		// from any valid index, so the first call loads it.
		if(showIndex != showController.showIndex)
		{
			showIndex = showController.showIndex;
			motorData = showController.Motors[showIndex].GetComponent<MotorData>();
			
		}
	}
}
