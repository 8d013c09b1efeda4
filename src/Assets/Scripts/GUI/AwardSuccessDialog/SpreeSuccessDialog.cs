/*
 * Fills a success dialog each time it is enabled, using the static spreeData and isHansel set
 * beforehand. It picks a claim or purchase title, shows the bundle items in the containers, and
 * shows an unlock tip line or hides it.
 */
using UnityEngine;

public class SpreeSuccessDialog : MonoBehaviour {
	
	public static bool isHansel;
	
	public SpreeContainer[] containers;
	public GameObject tips;
	public UILabel tipsLabel;
	public UILabel titleLabel;
	public static SpreeData spreeData = null;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable() {
		
		if(spreeData != null)
		{
			if(isHansel)
			{
				// isHansel is reset here, so the next opening shows the purchase title unless it
				// is set again.
				isHansel = false;
				titleLabel.text = "领取成功";
			}else{
				titleLabel.text = "购买成功";
			}
			spreeData.UpdateShow(spreeData.items, containers);
			// isBig is checked before isFirst, so the all-chapters tip wins when both are set.
			if(spreeData.isBig)
			{
				tips.SetActive(true);
				tipsLabel.text = "成功解锁所有章节！";
			}else if(spreeData.isFirst)
			{
				tips.SetActive(true);
				tipsLabel.text = "成功解锁第二、三章节!";
			}else
			{
				tips.SetActive(false);
			}
		}
	}
}
