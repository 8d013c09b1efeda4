/*
 * Plays the 3-2-1-GO countdown by watching GameData.selectedLevel.CountDownTime each frame and
 * reacting only when it changes. A value of 3 pops in the "3" sprite. Each later value stretches
 * and fades the current digit, and the iTween completion callback (TwoIn, OneIn, GoIn) brings in
 * the next one. After GO, a chain of an iTween callback and Invoke timers ends in FinishCountDown,
 * which resets the menu stack and shows the play menu. InitCountDown runs on Start and OnEnable,
 * so the board can be replayed from a clean state.
 */
using UnityEngine;

public class CountDownBoard : MonoBehaviour {
	public GameObject countDownOne;
	
	public GameObject countDownTwo;
	
	public GameObject countDownThree;
	
	public GameObject countDownGO;

	public MenuRootController menuController;
	
	/// <summary>
	/// -1 is never a countdown value, so the first frame with a selected level always counts as a
	/// change.
	/// </summary>
	private int m_countDownTime = -1;
	// Use this for initialization
	void Start () {
		InitCountDown();
	}
	
	void OnEnable(){
		InitCountDown();
	}
	
	// Update is called once per frame
	void Update () {
		if (GameData.selectedLevel == null){
			return;
		}
		if(m_countDownTime != GameData.selectedLevel.CountDownTime)
		{
			m_countDownTime = GameData.selectedLevel.CountDownTime;
			// Values other than 3 to 0 are only recorded and trigger nothing.
			switch (m_countDownTime) {
			case 3:
				// Stops every running iTween in the scene before the first digit appears.
				iTween.Stop();
				countDownThree.SetActive(true);
				// ignoretimescale keeps the animation running even when the game's time scale is
				// zero.
				iTween.ShakeScale(countDownThree, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "ignoretimescale", true));
            	SoundManager.instance.PlayCountDown();
				break;
				
			case 2:
				// Stretches the digit to 10x width while fading it out over 0.2 s; TwoIn runs on
				// this object when the scale finishes.
				iTween.ScaleTo(countDownThree, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "time", 0.2f, "oncomplete", "TwoIn", "oncompletetarget", this.gameObject, "ignoretimescale", true));
				TweenAlpha.Begin(countDownThree, 0.2f, 0);
				break;
				
			case 1:
				iTween.ScaleTo(countDownTwo, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "time", 0.2f, "oncomplete", "OneIn", "oncompletetarget", this.gameObject, "ignoretimescale", true));
				TweenAlpha.Begin(countDownTwo, 0.2f, 0);
				break;
				
			case 0:
				iTween.ScaleTo(countDownOne, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "time", 0.2f, "oncomplete", "GoIn", "oncompletetarget", this.gameObject, "ignoretimescale", true));
				TweenAlpha.Begin(countDownOne, 0.2f, 0);
				break;

			default:
				break;
			}
		}
	}

	public void TwoIn(){
		countDownThree.SetActive(false);
		countDownTwo.SetActive(true);
		iTween.ShakeScale(countDownTwo, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "ignoretimescale", true));
		SoundManager.instance.PlayCountDown();
	}

	public void OneIn(){
		countDownTwo.SetActive(false);
		countDownOne.SetActive(true);
		iTween.ShakeScale(countDownOne, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "ignoretimescale", true));
		SoundManager.instance.PlayCountDown();
	}
	
	public void GoIn(){
		countDownOne.SetActive (false);
		countDownGO.SetActive(true);
		iTween.ShakeScale(countDownGO, iTween.Hash("x", 4f, "y", 4f, "time", 0.2f, "oncomplete", "GoOut", "oncompletetarget", this.gameObject, "ignoretimescale", true));
		SoundManager.instance.PlayCountDownGO();
	}
	
	public void GoOut(){
		// The scale-out waits 1 s and then takes 0.2 s. HideGo also fires after 1 s and fades for
		// 0.2 s, and FinishCountDown follows 0.2 s later, about 1.2 s after GoOut.
		iTween.ScaleTo(countDownGO, iTween.Hash("x", 10f, "y", 1f, "easetype", "linear", "delay", 1f, "time", 0.2f, "ignoretimescale", true));
		Invoke ("HideGo", 1f);
	}

	public void HideGo(){
		TweenAlpha.Begin (countDownGO, 0.2f, 0);
		Invoke("FinishCountDown", 0.2f);
	}

	public void FinishCountDown()
	{
        SoundManager.instance.PlayGameBackGroundMusic();
		countDownGO.SetActive(false);
		// The stack is cleared first, so the play menu is pushed onto the bottom menu rather than
		// onto the countdown's entry.
		menuController.ClearMenu ();
		// Both the guide scene and button mode lead to BUTTON_PLAY; PLAY is shown only when
		// neither flag is set.
		if (GameData.isInGuideScene)
		{
			menuController.ShowMenu(MenuType.BUTTON_PLAY);	
		}
		else if(GameData.isButtonMode)
		{
			menuController.ShowMenu(MenuType.BUTTON_PLAY);
		}
		else
		{
			menuController.ShowMenu(MenuType.PLAY);	
		}
	}
	
	/// <summary>
	/// Destroys TweenAlpha components left over from an earlier run and resets alpha to 1; without
	/// this, a replay would start with faded digits.
	/// </summary>
	private void InitCountDown(){
		m_countDownTime = -1;
		countDownOne.transform.localScale = Vector3.one;
		if(countDownOne.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy (countDownOne.gameObject.GetComponent<TweenAlpha>());
		}
		countDownOne.GetComponent<UISprite>().alpha = 1;
		countDownOne.SetActive(false);
		
		countDownTwo.transform.localScale = Vector3.one;
		if (countDownTwo.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy (countDownTwo.gameObject.GetComponent<TweenAlpha>());
		}
		countDownTwo.GetComponent<UISprite>().alpha = 1;
		countDownTwo.SetActive(false);
		
		countDownThree.transform.localScale = Vector3.one;
		if (countDownThree.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy (countDownThree.gameObject.GetComponent<TweenAlpha>());
		}
		countDownThree.GetComponent<UISprite>().alpha = 1;
		countDownThree.SetActive(false);
		
		countDownGO.transform.localScale = Vector3.one;
		if (countDownGO.gameObject.GetComponent<TweenAlpha>() != null){
			Destroy (countDownGO.gameObject.GetComponent<TweenAlpha>());
		}
		countDownGO.GetComponent<UISprite>().alpha = 1;
		countDownGO.SetActive(false);

		// Cancelling pending timers stops a countdown that was interrupted by disabling from
		// finishing later.
		if (IsInvoking("HideGo")) {
			CancelInvoke ("HideGo");
		}
		if (IsInvoking ("FinishCountDown")) {
			CancelInvoke ("FinishCountDown");
		}
	}
}
