using UnityEngine;
using System;
public class ShowNoticeInfoButton : MonoBehaviour {
	public UILabel NewNoticeInfoNum;
	public GameObject Number;
	 
	//没打开过的有效公告数
	private int newNoticeInfoNum;
	//显示在主菜单界面的红色数字
	private int showNoticeInfoNum;
	
	/// <summary>
	/// 是否进入过游戏
	/// </summary>
	 public static bool isIntoGame = false;

	public static ShowNoticeInfoButton instance;
	
	void Awake()
	{
		instance = this;
	}

	void OnEnable(){
	
		if(isIntoGame){
			
			UpdateNoticeInfo();
		}
	}
	
	void Update(){
		
		if (GameData.isShowMenuGuide){
			if (Number.activeSelf){
				Number.SetActive(false);
			}
		}
		else{
			if(showNoticeInfoNum>0){
				if(!Number.activeSelf){
					Number.SetActive(true);
				}
			}else{
				if(Number.activeSelf){
					Number.SetActive(false);
				}
			}
		}
	}
		
		
	public void UpdateNoticeInfo(){
		

		if(NoticeController.instance.hasNoticeInfo){
			newNoticeInfoNum = showNoticeInfoNum = NoticeController.instance.noticeDatas.Length;
			

		}else{
			newNoticeInfoNum = showNoticeInfoNum = 0;
		}

		for(int i=0;i<newNoticeInfoNum;i++){
			UnityEngine.PlayerPrefs.SetString("allNoticeInfoID"+i,NoticeController.instance.noticeDatas[i].id);
		}
		UnityEngine.PlayerPrefs.Save();

		for(int i=0;i<newNoticeInfoNum;i++){
			if(UnityEngine.PlayerPrefs.GetString("readNoticeInfoID"+i,"no").Equals(UnityEngine.PlayerPrefs.GetString("allNoticeInfoID"+i))){
				showNoticeInfoNum--;
			}
		}

		NewNoticeInfoNum.text = showNoticeInfoNum.ToString();

		if(showNoticeInfoNum==0){
			Number.SetActive(false);
		}else{
			Number.SetActive(true);
		}

	}

	
	 void OnClick(){
		if(!InterfaceForServer.isNetworkConnected()){
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
		}else{
			InterfaceForServer.GetNoticeInfo(true,(bool getNoticeInfo)=>{
				if(getNoticeInfo){
					if(NoticeController.instance.hasNoticeInfo){
						DialogRootController.instance.ShowDialog(DialogType.NoticeInfo);
					}else{
						DialogRootController.instance.ShowDialog(DialogType.NoneOfNoticeInfo);
					}
					
				}else{
					DialogRootController.instance.ShowDialog(DialogType.Timeout);
				}
			});
		}
	}

}
