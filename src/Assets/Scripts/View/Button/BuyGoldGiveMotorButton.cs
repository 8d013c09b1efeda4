/*
 * Routes a click by the shown motor index: 3 and 4 buy diamonds through the first and second Yuan
 * entries, and any other index opens the promo without the store.
 */
using UnityEngine;

public class BuyGoldGiveMotorButton : MonoBehaviour {
		
	public MotorShowController showController;
	
	public GameObject[] Yuan;
	
	void OnClick () {
		if(showController.showIndex == 3) {
			Yuan[0].GetComponent<BuyDiamondButton>().BuyDiamond ();
		} else if (showController.showIndex == 4) {
			Yuan[1].GetComponent<BuyDiamondButton>().BuyDiamond ();
		} else {
			MotorPromo.instance.ShowPromoWithoutStore (showController.showIndex);
		}	
	}
}
