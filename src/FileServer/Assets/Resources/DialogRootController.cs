/*
 * Keeps a stack of dialog containers over the menu, showing only the top one and hiding the one
 * beneath when a new dialog is pushed. ShowDialog and CloseDialog also switch the NGUI camera's
 * event mask between the dialog and menu layers, and pause or resume play through PlayExeMessage.
 * Show and TimeToShowNoticeInfo decide which dialogs appear on entry, and Update routes Escape to
 * the billing exit.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DialogRootController : MonoBehaviour
{
    public DialogContainer[] Dialogs;
    
    private Stack<DialogContainer> DialogStack;
    
    public UICamera NGUICamera;
    
    public LayerMask MenuLayer;
    
    public LayerMask DialogLayer;
    
    public static DialogRootController instance;
    
    public BuySuccessDialog successDialog;
    
    public GameObject Yuan6;
    
    /// <summary>
    /// Mirrors whether the BuyWait dialog is active, so Escape cannot exit while a purchase is
    /// waiting.
    /// </summary>
    bool isShowBuyWaiting;

    private bool hasInited;
    
    public bool hasShowBigSpreeAndMotor = false;
    public bool isNeedBuy6 = false;
    
    // Use this for initialization
    void Awake()
    {
		instance = this;
        hasInited = false;
		InitDialog();
		isShowBuyWaiting = false;
		// Assigns BuySuccessDialog.instance here rather than waiting for that dialog to be
		// enabled.
		successDialog.Init();
    }

	// Use this for initialization
	void Start()
	{
	}
		
	// Update is called once per frame
	void Update()
	{
		if (MenuUIManager.isLoadUIFinished && Input.GetKeyDown(KeyCode.Escape) && MenuRootController.instance.currentType() != MenuType.START_LOAD && !GameData.isStartToPlay && !GameData.isPlayAnimation && !isShowBuyWaiting
		    && !GameData.isShowMenuGuide)
		{
			BillingManager.instance.ExitGame();
		}

		// Reasserts the dialog mask every frame while a dialog is up, in case other code changed
		// it.
		if (GameData.isShowDialog && NGUICamera.eventReceiverMask != DialogLayer)
		{
			NGUICamera.eventReceiverMask = DialogLayer;
		}
	}
	
	public void Show(bool isFromGame){
		InitDialog ();
        // Order of priority: first entry shows GuideTip, otherwise a pending daily reward,
        // otherwise (on menu entry only) the promo and notice flow.
        if (GameData.isFirstIntoGame)
        {
            ShowDialog(DialogType.GuideTip);
        }
		else if (RewardDate.sharedInstance().isTodayReward() && !GameData.isStartToPlay)
        {
            ShowDialog(DialogType.Reward);
        }
        else
        {
			if(!isFromGame)
			{
				if(!InterfaceForServer.isNetworkConnected())
				{
					instance.ShowDialog(DialogType.BigSpree);
					MotorPromo.instance.ShowPromoWithoutStore(9);
				}
				else
				{
					TimeToShowNoticeInfo();
				}
			}
        }
	}
	
	private void InitDialog()
	{
        // Guarded so that repeated calls from Show don't discard an existing stack.
        if (hasInited)
        {
            return;
        }
		DialogStack = new Stack<DialogContainer>();
		for (int index = 0; index < Dialogs.Length; index++)
		{
			SetDialogActive(Dialogs [index], false);
		}
        hasInited = true;
	}
	
	private void PreDialog()
	{
		if (DialogStack.Count > 0)
		{
			SetDialogActive(DialogStack.Peek(), false);
		}
	}

	public void ShowDialog(DialogType type)
	{
        NGUICamera.eventReceiverMask = DialogLayer;
		// Showing the type already on top does nothing more, though the mask has already been
		// switched.
		if (DialogStack.Count >= 1 && DialogStack.Peek().type == type)
		{
			return;
		}
		for (int index = 0; index < Dialogs.Length; index++)
		{
			if (Dialogs [index].type == type){
                PreDialog();
				SetDialogActive(Dialogs [index], true);
				DialogStack.Push(Dialogs [index]);
			}
		}
		GameData.isShowDialog = true;
		if (GameData.isStartToPlay){
			PlayExeMessage.instance.OnlyPauseGame();
		}
	}
	
	public DialogType CurrentType()
	{
		if (DialogStack.Count > 0){
			return DialogStack.Peek().type;
		}
		else{
			return DialogType.None;
		}
	}

    public LayerMask CurrentMask()
    {
        return NGUICamera.eventReceiverMask;
    }

	public void CloseDialog()
	{
		if (DialogStack.Count > 0)
		{
			SetDialogActive(DialogStack.Peek(), false);
			DialogStack.Pop();
			
			if (DialogStack.Count == 0)
			{
				NGUICamera.eventReceiverMask = MenuLayer;
				// With no dialog left, input goes back to the menu layer, or to the ROAD layer
				// while the waiting dialog is visible.
				if (WaitingDialog.Ins.gameObject.activeInHierarchy){
					NGUICamera.eventReceiverMask = LayerMask.GetMask("ROAD");
				}
				GameData.isShowDialog = false;
				if (GameData.isStartToPlay){
					PlayExeMessage.instance.OnlyResumGame();
				}
			}
			else
			{
				SetDialogActive(DialogStack.Peek(), true);
				GameData.isShowDialog = true;
				// A None container revealed underneath is closed as well, unless today's reward is
				// still pending.
				if (DialogStack.Peek().type == DialogType.None && !RewardDate.sharedInstance().isTodayReward()){
					CloseDialog();
				}
			}
		}
	}

	public void CloseAllDialog(){
		while (DialogStack.Count > 0){
			CloseDialog();
		}
	}
	
	void SetDialogActive(DialogContainer dialog, bool isActive)
	{
		if (dialog.type == DialogType.BuyWait){
			isShowBuyWaiting = isActive;
		}

		for (int index = 0; index < dialog.dialogItems.Length; index++)
		{
			dialog.dialogItems[index].SetActive(isActive);
		}
	}
	
	public void ExitGame(){
		Application.Quit();
	}
	
	//处理打开游戏时公告和其他DIALOG的时间关系
	public void TimeToShowNoticeInfo(){
		if(!hasShowBigSpreeAndMotor)
		{
			// BigSpree is pushed once per controller lifetime. A NoticeInfo dialog shown later
			// lands on top of it, so closing the notice reveals BigSpree.
			instance.ShowDialog(DialogType.BigSpree);
			MotorPromo.instance.ShowPromoWithoutStore(9);
			hasShowBigSpreeAndMotor = true;
		}
		if(!InterfaceForServer.isNetworkConnected())
		{
			return;
		}
		// The callback runs later. The main-menu check is made at that time, so no notice dialog
		// appears if the player has moved on.
		InterfaceForServer.GetNoticeInfo(false, ondone => 
		                                 {
			if(ondone && NoticeController.instance.hasNoticeInfo)
			{     
				// Stores the first notice's id under a fixed key before refreshing the notice
				// button.
				PlayerPrefs.SetString("readNoticeInfoID0",NoticeController.instance.noticeDatas[0].id);
				PlayerPrefs.Save();
				ShowNoticeInfoButton.isIntoGame = true;
				ShowNoticeInfoButton.instance.UpdateNoticeInfo();
				
				if(MenuRootController.instance.currentType() == MenuType.MAIN){
					instance.ShowDialog(DialogType.NoticeInfo);
				}
			}
		});
	}
	
	public void TimeToBuyYuan6()
	{
		// One-shot flag, cleared before the purchase call so that each request triggers only one
		// purchase.
		if(isNeedBuy6){
			isNeedBuy6 = false;
			Yuan6.GetComponent <BuyDiamondButton>().BuyDiamond();
		}
	}

	public void BackToMain(){
		if(MenuRootController.instance.currentType() == MenuType.END_COMP){
			PlayExeMessage.instance.BackMain();
		}else{
			MenuRootController.instance.ClearMenu();
		}
	}
}
