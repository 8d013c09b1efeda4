// 七种道具，按 GameData.propDatas 的顺序；其后为随机道具的其他奖品
public enum PropType
{
    /// <summary>
    /// Roll is 0, so each of the first seven values is a GameData.propDatas index.
    /// </summary>
    Roll,
    StartSprint,
    Reserve,
    Shield,
    RevivalSprint,
    Performance,
    Missile,
    Coin,
    Nitrogen,
    Weapon
}
