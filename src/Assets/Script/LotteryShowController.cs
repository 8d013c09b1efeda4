/*
 * Fills the name and count labels from its LotteryData once, in Start.
 */
using UnityEngine;

public class LotteryShowController : MonoBehaviour
{

		public LotteryData lotteryData;
		
		public UILabel nameLabel;
		public UILabel countLabel;

		void Start ()
		{
				nameLabel.text = lotteryData.lotteryName;
				// A count of zero or less shows fixed text. Money and Weapon show the count with a
				// suffix, and every other type shows an "x" prefix, so 3 becomes "x3".
				if (lotteryData.lotteryCount <= 0) {
						countLabel.text = "永久";
				} else if (lotteryData.type == LotteryType.Money || lotteryData.type == LotteryType.Weapon) {
						countLabel.text = lotteryData.lotteryCount + "次";
				} else {
						countLabel.text = "x" + lotteryData.lotteryCount;
				}
		}
}
