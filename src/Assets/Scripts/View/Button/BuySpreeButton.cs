/*
 * Sets the spree price label once in Start, and ShowSpree opens the spreeType dialog.
 */
using UnityEngine;

public class BuySpreeButton : MonoBehaviour {
	
	public DialogType spreeType;
	public SpreeData spreeData;
	public UILabel payCountLabel;

	void Start () {
		// A buy cost of 0 is shown as "0.10"; any other value v is shown as v followed by ".00",
		// so 6 becomes "6.00".
		if(spreeData.buyCost.value == 0) {
			payCountLabel.text = "0.10";
		} else {
			payCountLabel.text = spreeData.buyCost.value + ".00";
		}
	}
	
	public void ShowSpree () {
		DialogRootController.instance.ShowDialog (spreeType);
	}
}
