/// <summary>
/// Names the two lottery currencies: Coin is 0, Diamond is 1.
/// </summary>
public enum LotteryCostType
{
    Coin,
    Diamond
}
