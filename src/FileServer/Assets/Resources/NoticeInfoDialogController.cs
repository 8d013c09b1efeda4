/*
 * Fills the notice dialog when it opens. With a connection, it builds one title button per notice
 * and shows the first notice's text. Without one, it pushes the NoConnection dialog. Disabling it
 * destroys the buttons and resets the static flag, so the next opening rebuilds them.
 */
using UnityEngine;

public class NoticeInfoDialogController : MonoBehaviour
{
	public GameObject TitleGrid;
	public UIWidget TitleContent;
	public UILabel body;
	public UIScrollView ScrollView;

	private static bool hasInitTitle;
	public static bool hasGetNoticeInfo = false;
	
	void OnEnable(){
		if(InterfaceForServer.isNetworkConnected()){
			initTitle();
			ScrollView.ResetPosition();
			
		}else{
			DialogRootController.instance.ShowDialog(DialogType.NoConnection);
		}
	}
	
	private void initTitle(){
		if(NoticeController.instance.noticeDatas.Length <= 0)
		{
			return;
		}
		if(hasInitTitle){
			return;
		}

		body.text = NoticeController.instance.noticeDatas[0].noticeContent;
		NoticeInfoTitleButton.NOWPOS = 0;
		
		for (int i = 0; i < NoticeController.instance.noticeDatas.Length; i++) {
			GameObject prefabsObj = NGUITools.AddChild(TitleGrid,(GameObject)Resources.Load("NoticeInfoTitle"));
			// Each title is made 10 units narrower than the content widget. TitlePos records its
			// index into noticeDatas.
			prefabsObj.GetComponent<UIWidget>().width = TitleContent.GetComponent<UIWidget>().width - 10;
			NoticeInfoTitleButton titleObj = prefabsObj.GetComponent<NoticeInfoTitleButton>();
			titleObj.Title.text = NoticeController.instance.noticeDatas[i].noticeHeader;
			titleObj.TitlePos = i;
		}
		TitleGrid.GetComponent<UIBetterGrid>().SortBasedOnScrollMovement();

		hasInitTitle = true;
		
	}
	
	void OnDisable()
	{
		foreach (Transform child in TitleGrid.transform) {
			Destroy (child.gameObject);
		}
		hasInitTitle = false;
	}
}
