/*
 * Holds the backgrounds, icon, requirement labels and reward label for one reward prefab.
 */
using UnityEngine;

public class RewardItemPrefab : MonoBehaviour
{
	public UISprite[] background;
	public UISprite rewardIcon;
	public UILabel basicRequirement;
	public UILabel basicRequirementText;
	public UILabel reward;
	public UILabel detailRequirement;
}
