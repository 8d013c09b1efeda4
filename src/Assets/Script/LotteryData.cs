/*
 * Holds one lottery prize's settings in inspector-set fields.
 */
using UnityEngine;

public class LotteryData : MonoBehaviour
{
		public int lotteryIndex;
		public LotteryType type;
		public string lotteryName;
		public int lotteryCount;
		public int probabilities;
}
