/// <summary>
/// The currency of a daily reward: Gold (0) or Diamond (1).
/// </summary>
public enum DailyRewardType
{
    Gold,
    Diamond
}
