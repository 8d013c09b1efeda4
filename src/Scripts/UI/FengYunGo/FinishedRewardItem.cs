/*
 * Holds the icon sprite and count label for one reward entry.
 */
using UnityEngine;

public class FinishedRewardItem : MonoBehaviour
{
	public UISprite rewardIcon;
	public UILabel reward;
}
