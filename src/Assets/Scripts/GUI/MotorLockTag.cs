/*
 * Shows a lock overlay on the displayed motor while its MotorData is locked, and plays the unlock
 * animation. Update keeps the overlay in line with the lock state and restores the icon's alpha
 * and scale, but does nothing while GameData.isPlayAnimation is true. ShowUnLockAnimation shakes
 * the icon, and iTween then calls AllFadeOut. AllFadeOut fades and scales the pieces, then calls
 * FinishAnimation after 0.5 s to hide the overlay and notify BuyMotorButton.
 */
using UnityEngine;

public class MotorLockTag : MonoBehaviour {
	
	public MotorShowController showController;
	public GameObject lockGO;
	public GameObject lockIcon;
	public GameObject lockIconBG;
	public GameObject lockLightBG;
	
	public BuyMotorButton buyMotorButton;
	
	private MotorData motorData;
	private int showIndex = -1;
	
	// Use this for initialization
	void Start () {
		Update();
	}
	
	void OnEnable(){
		Update();
	}
	
	// Update is called once per frame
	void Update () {
		// Without this guard, the resets below would snap the icon back to full alpha and unit
		// scale in the middle of the animation.
		if(GameData.isPlayAnimation)
		{
			return;
		}
		
		UpdateCurrentMotor();
		if(motorData.isLock){
			if(!lockGO.activeInHierarchy){
				lockGO.SetActive(true);
			}
			
			// These resets undo what AllFadeOut leaves behind (alpha 0, scales 5 and 0.01) when
			// the overlay shows again for a locked motor.
			if(lockIcon.GetComponent<UISprite>().alpha != 1.0f)
			{
				lockIcon.GetComponent<UISprite>().alpha = 1.0f;
			}
			
			if(lockIcon.transform.localScale != Vector3.one)
			{
				lockIcon.transform.localScale = Vector3.one;
			}
			
			if(lockIconBG.transform.localScale != Vector3.one)
			{
				lockIconBG.transform.localScale = Vector3.one;
			}
			
			if(!lockLightBG.GetComponent<TweensReplay>().enabled)
			{
				lockLightBG.GetComponent<TweensReplay>().enabled = true;
			}
		}else{
			if(lockGO.activeInHierarchy){
				lockGO.SetActive(false);
			}
		}
	}
	
	private void UpdateCurrentMotor()
	{
		if(showIndex != showController.showIndex)
		{
			showIndex = showController.showIndex;
			motorData = showController.Motors[showIndex].GetComponent<MotorData>();
			
		}
	}
	
	public void ShowUnLockAnimation()
	{
		if(!lockGO.activeInHierarchy)
		{
			lockGO.SetActive(true);
		}
		
		lockIcon.GetComponent<UISprite>().alpha = 1.0f;
		lockIconBG.GetComponent<UISprite>().alpha = 1.0f;
		lockLightBG.GetComponent<UISprite>().alpha = 1.0f;
		lockLightBG.transform.localScale = Vector3.one;
		
		// The NGUI tweens on these objects are disabled before the iTween shake and scaling take
		// over.
		lockLightBG.GetComponent<TweenAlpha>().enabled = false;
		lockLightBG.GetComponent<TweenScale>().enabled = false;
		lockLightBG.GetComponent<TweensReplay>().enabled = false;
		
		if(lockIcon.GetComponent<TweenAlpha>() != null)
		{
			lockIcon.GetComponent<TweenAlpha>().enabled = false;
		}
		
		// iTween.Stop with no arguments stops every running iTween, not only the ones on this tag.
		iTween.Stop();
		
		// The shake runs for 0.5 s and ignores timeScale. The oncomplete name must match
		// AllFadeOut on this gameObject.
		iTween.ShakeRotation(this.lockIcon, 
				iTween.Hash(
					"z", 90.0f,
					"time", 0.5f,
						"ignoretimescale", true,
						"oncompletetarget", gameObject,
						"oncomplete", "AllFadeOut"));
	}
	
	public void AllFadeOut()
	{
		if(this.lockIcon.GetComponent<TweenAlpha>() != null)
		{
			this.lockIcon.GetComponent<TweenAlpha>().ResetToBeginning();
			this.lockIcon.GetComponent<TweenAlpha>().PlayForward();
		}else{
			// The first run adds a TweenAlpha to 0 over 0.5 s. Later runs find that component and
			// replay it from the start.
			TweenAlpha.Begin(this.lockIcon, 0.5f, 0.0f);
		}
		
		iTween.ScaleTo(this.lockIcon,
				iTween.Hash(
					"x", 5.0f,
					"y", 5.0f,
					"time", 0.5f,
						"ignoretimescale", true));
		iTween.ScaleTo(this.lockIconBG,
				iTween.Hash(
					"x", 0.01f,
					"y", 0.01f,
					"time", 0.5f,
						"ignoretimescale", true));
		iTween.ScaleTo(this.lockLightBG,
				iTween.Hash(
					"x", 0.01f,
					"y", 0.01f,
					"time", 0.5f,
						"ignoretimescale", true));
		
		
		// The 0.5 s delay matches the fade and scale durations, so the overlay hides once they
		// end.
		Invoke("FinishAnimation", 0.5f);
	}
	
	public void FinishAnimation()
	{
		this.lockGO.SetActive(false);
		this.buyMotorButton.EndAnimation();
	}
}
