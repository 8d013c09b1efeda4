/// <summary>
/// Names the currencies a price can use, plus None for no cost.
/// </summary>
public enum CostType
{
    Gold,
    Diamond,
    Yuan,
    Lottery,
    None
}
