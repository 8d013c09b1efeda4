/*
 * Serializable holder for a 13-element int array, created filled with zeros.
 */
using System;
[Serializable]
public class ExchangeRewardData
{
	public int[] exchangeRewardsArray = new int[13];
}
