/*
 * Redeems typed gift codes against code lists loaded from text resources named "0" to "22". Start
 * builds a dictionary that maps each file name to its lines, with spaces removed and each line cut
 * to 8 characters. Exchange cleans the input the same way, finds the file and line it matches, and
 * grants the reward tied to that file. Files 0 and 22 share one saved one-time flag; every other
 * code is redeemable once per file and line through its own saved bool. No match or a repeat use
 * shows errorLabel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExchangeInputDialog : MonoBehaviour
{

    public DialogRootController dialogController;

	public GameObject errorLabel;

	public UIInput exchangeInput;

    public SpreeData spree360;

	/// <summary>
	/// Keyed by the file index as a string; each value holds that file's cleaned lines in file
	/// order.
	/// </summary>
	private Dictionary<string, string[]> codeDics;

	private string inputText;
	
	private bool checkSuccess;

	private string[] exchangeCodes;

	private int fileIndex;

	private int numberIndex;

	private bool hasExchanged;
	
	public BuyDiamondButton[] buyDiamond;
    
    public SpreeData[] buySpree;

	public MotorData[] buyMotor;

	public BuyBlessSpreeButton buyBlessSpree;

	// Use this for initialization
	void Start ()
	{
		codeDics = new Dictionary<string, string[]>();
		for (int i = 0; i <= 22; i++) {
			TextAsset textAsset = Resources.Load(i.ToString(), typeof(TextAsset)) as TextAsset;
			if(textAsset != null){
				// Splits on '\n' only. Replace removes spaces but not '\r', and only lines longer
				// than 8 characters lose it in the cut; e.g. "AB CD EF GH\r" becomes "ABCDEFGH\r"
				// and then "ABCDEFGH".
				exchangeCodes = textAsset.text.Split('\n');
				for(int j = 0; j < exchangeCodes.Length; j++){
					exchangeCodes[j] = exchangeCodes[j].Replace(" ", string.Empty);
					if(exchangeCodes[j].Length > 8){
						exchangeCodes[j] = exchangeCodes[j].Substring(0 , 8);
					}
				}
                
                // Files that fail to load are never added, so Exchange skips them.
                codeDics.Add(i.ToString(), exchangeCodes);
			}
		}
	}

	void OnEnable(){
		errorLabel.SetActive (false);
	}
	
	public void Exchange ()
	{
		// Spaces are removed from the input so it matches the stored form of the codes.
		inputText = exchangeInput.label.text;
		inputText = inputText.Replace (" ", string.Empty);
		checkSuccess = false;
		fileIndex = 0;
		numberIndex = 0;
		if (!inputText.Equals(string.Empty))
		{
			// The break only leaves the inner loop, so later files are still scanned. If a code
			// appears in several files, the last matching file wins. TryGetValue sets
			// exchangeCodes to null for a missing file, and the null check skips it.
			for (int i = 0; i <= 22; i++) {	
                codeDics.TryGetValue(i.ToString(),out exchangeCodes);
                if (exchangeCodes != null)
				for(int j = 0; j < exchangeCodes.Length; j++){
					if (inputText.Equals(exchangeCodes[j])){
						checkSuccess = true;
						fileIndex = i;
						numberIndex = j;
						break;
					}
				}
			}
	    }
		
		if (checkSuccess){
			errorLabel.SetActive (false);
            // Files 0 and 22 grant the same spree and share the saved "hasExchanged360Spree" flag,
            // so only one code from either file is ever honoured.
            if (fileIndex == 0 || fileIndex == 22){
                if (!GameData.hasExchanged360Spree) {
                    dialogController.CloseDialog();
                    GameData.hasExchanged360Spree = true;
                    CommonUtil.SetDataBool("hasExchanged360Spree", GameData.hasExchanged360Spree);
                    SpreeSuccessDialog.isHansel = true;
                    spree360.CostSuccess();
                }else{
                    errorLabel.SetActive(true);
                }
                
			}else{
				hasExchanged = CommonUtil.GetDataBool("Spree" + fileIndex + "Index" + numberIndex, false);
				if(hasExchanged){
					errorLabel.SetActive (true);
				}else{
					CommonUtil.SetDataBool("Spree" + fileIndex + "Index" + numberIndex, true);
					switch (fileIndex) {
					case 1:	
						dialogController.CloseDialog();
                        BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“30元钻石”补偿礼包！";
						// Files 1–6 map to buyDiamond[0] through buyDiamond[5]; e.g. file 4 uses
						// buyDiamond[3].
						buyDiamond [fileIndex - 1].CostSuccess ();				
						break;
						
					case 2:	
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“20元钻石”补偿礼包！";
						buyDiamond [fileIndex - 1].CostSuccess ();						
						break;
						
					case 3:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“10元钻石”补偿礼包！";
						buyDiamond [fileIndex - 1].CostSuccess ();				
						break;
						
					case 4:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“6元钻石”补偿礼包！";
						buyDiamond [fileIndex - 1].CostSuccess ();				
						break;
						
					case 5:	
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“4元钻石”补偿礼包！";
						buyDiamond [fileIndex - 1].CostSuccess ();				
						break;
						
					case 6:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“2元钻石”补偿礼包！";
						buyDiamond [fileIndex - 1].CostSuccess ();				
						break;
						
					case 7:		
						dialogController.CloseDialog();
						SpreeSuccessDialog.isHansel = true;
						// Files 7–12 map to buySpree[0] through buySpree[5] through fileIndex - 7.
						buySpree [fileIndex - 7].CostSuccess ();				
						break;
						
					case 8:		
						dialogController.CloseDialog();
						SpreeSuccessDialog.isHansel = true;
						buySpree [fileIndex - 7].CostSuccess ();				
						break;
						
					case 9:		
						dialogController.CloseDialog();
						SpreeSuccessDialog.isHansel = true;
						buySpree [fileIndex - 7].CostSuccess ();				
						break;
						
					case 10:		
						dialogController.CloseDialog();
						SpreeSuccessDialog.isHansel = true;
						buySpree [fileIndex - 7].CostSuccess ();				
						break;
						
					case 11:		
						dialogController.CloseDialog();
						SpreeSuccessDialog.isHansel = true;
						buySpree [fileIndex - 7].CostSuccess ();				
						break;
						
					case 12:		
						dialogController.CloseDialog();
						SpreeSuccessDialog.isHansel = true;
						buySpree [fileIndex - 7].CostSuccess ();				
						break;
						
					case 13:		
						errorLabel.SetActive (true);
						break;
						
					case 14:		
						errorLabel.SetActive (true);
						break;
						
					case 15:		
						errorLabel.SetActive (true);
						break;
						
					case 16:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“宝马幻影”促销补偿礼包！";
						// Files 16–20 map to buyMotor[0] through buyMotor[4] and call PromoSuccess
						// rather than CostSuccess.
						buyMotor [fileIndex - 16].PromoSuccess ();				
						break;
						
					case 17:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“法拉利V4”促销补偿礼包！";
						buyMotor [fileIndex - 16].PromoSuccess ();				
						break;
						
					case 18:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“哈雷火龙”促销补偿礼包！";
						buyMotor [fileIndex - 16].PromoSuccess ();				
						break;
						
					case 19:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“本田瑞影”促销补偿礼包！";
						buyMotor [fileIndex - 16].PromoSuccess ();				
						break;
						
					case 20:		
						dialogController.CloseDialog();
						BuySuccessDialog.instance.isHansel = true;
						BuySuccessDialog.instance.showInfo = "成功领取“创战纪”促销补偿礼包！";
						buyMotor [fileIndex - 16].PromoSuccess ();				
						break;

					case 21:		
						// Unlike the other rewards, this case leaves the dialog open and sets no
						// success-dialog fields.
						buyBlessSpree.CostSuccess ();				
						break;
						
					default:		
						errorLabel.SetActive (true);
						break;
					}
				}
			}
			
		}else{
			// Reached when the input is empty after removing spaces or matches no loaded line.
			errorLabel.SetActive(true);
		}
	}
}
