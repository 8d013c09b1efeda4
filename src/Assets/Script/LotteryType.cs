/// <summary>
/// Names two lottery kinds, with Money as 0 and Weapon as 1.
/// </summary>
public enum LotteryType
{
	Money,
	Weapon
}
