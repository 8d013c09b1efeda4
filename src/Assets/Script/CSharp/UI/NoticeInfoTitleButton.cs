/*
 * Each instance is one notice title tab, and the static NOWPOS, shared by all tabs, holds the
 * selected notice index. Clicking a different tab moves NOWPOS, puts that notice's content into
 * the shared body label, resets the scroll view, records the notice id as read in PlayerPrefs and
 * refreshes the notice button. Update on every tab swaps its plain and selected backgrounds to
 * match NOWPOS.
 */
using UnityEngine;

public class NoticeInfoTitleButton : MonoBehaviour {
	public UILabel Title;
	public GameObject BG;
	public GameObject SelectedBG;
	private UILabel Body;
	private UIScrollView ScrollView;
	
	public int TitlePos =-1;
	public static int NOWPOS = 0;
	
	// Use this for initialization
	void Start () {
		Body = GameObject.FindGameObjectWithTag("NoticeInfoDialogLabel").GetComponent<UILabel>();
		ScrollView = GameObject.FindGameObjectWithTag("NoticeInfoDialogTable").GetComponentInParent<UIScrollView>();
        SelectedBG.SetActive(false);
        // Marks the selected notice as read, not this tab's notice, under a per-position key such
        // as readNoticeInfoID0.
        PlayerPrefs.SetString("readNoticeInfoID"+NOWPOS,NoticeController.instance.noticeDatas[NOWPOS].id);
        PlayerPrefs.Save();
	}
	
	// Update is called once per frame
	void Update () {
		if(TitlePos == NOWPOS){
			BG.SetActive(false);
			SelectedBG.SetActive(true);
		}else{
			BG.SetActive(true);
			SelectedBG.SetActive(false);
		}
	}
	
	void OnClick(){
        if (TitlePos != NOWPOS) {
            SoundManager.instance.PlayButtonClickEffect();
            NOWPOS = TitlePos;
            Body.text = NoticeController.instance.noticeDatas[TitlePos].noticeContent;
            ScrollView.ResetPosition();
            PlayerPrefs.SetString("readNoticeInfoID" + NOWPOS, NoticeController.instance.noticeDatas[NOWPOS].id);
            PlayerPrefs.Save();
            ShowNoticeInfoButton.instance.UpdateNoticeInfo();
        }
	}
}
